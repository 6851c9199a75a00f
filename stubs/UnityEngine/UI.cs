// Stand-in for the engine's UI components (UnityEngine.UI): only the members the scripts use.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Image : Graphic
	{
		public enum OriginHorizontal { Left, Right }

		public Sprite sprite;
		public float fillAmount = 1f;
		public int fillOrigin;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize;
	}

	public class Outline : Behaviour { }

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}
