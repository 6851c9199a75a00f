/*
 * Spawns floating text from a prefab under a canvas and animates it in one of several preset
 * styles. Init must find the canvas named CanvasFW in the current scene before setText is called,
 * since setText parents every new text to it. setText fills in the Text component and optionally
 * turns off its Outline. It then hands motion and scaling to CommonManager helpers or to iTween,
 * according to eTextType.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : SingletonMonoBehaviour<TextManager>
{
	/// <summary>
	/// Selects the animation in setText; TYPE_NONE, TYPE_LEFT_TO_RIGHT and TYPE_MAX add no motion.
	/// </summary>
	public enum eTextType
	{
		TYPE_NONE = 0,
		TYPE_UP,
		TYPE_UP2,
		TYPE_DOWN,
		TYPE_RIGHT_TO_LEFT,
		TYPE_LEFT_TO_RIGHT,					
		TYPE_TOP_TO_CENTER,
		TYPE_LEFT_TO_CENTER,
		TYPE_RIGHT_TO_CENTER,
		TYPE_SCALEUP,
		TYPE_SCALEDOWN,
		TYPE_MAX
	}
	private GameObject text_prefab;
	private GameObject canvas;

    void Awake()
    {

        // A duplicate destroys only its own component and keeps the first instance.
        if (this != SingletonMonoBehaviour<TextManager>.Instance)
        {
            Destroy(this);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
    public void Init()
    {

		// GameObject.Find returns null when no active object has this name, and setText needs a
		// non-null canvas.
		canvas = GameObject.Find ("CanvasFW");
    }

	/// <summary>
	/// テキストを表示
	/// </summary>
	/// <param name="pos">テキストの初期位置.</param>
	/// <param name="jap_text">日本語化するテキスト.</param>
	/// <param name="font_size">フォントサイズ.</param>
	/// <param name="color">フォント色.</param>
	/// <param name="time">移動時間.</param>
	/// <param name="del_time">削除時間.</param>
	/// <param name="out_line">アウトライン表示.</param>
	public void setText(Vector2 pos, string jap_text, int font_size, Color color, float time,float del_time,float delay_time, bool out_line, eTextType type = eTextType.TYPE_UP){

		GameObject text = SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/Text",pos,del_time);

		// With worldPositionStays set to false, the prefab keeps its local placement relative to
		// the canvas rather than its world position.
		text.transform.SetParent (canvas.transform,false);

		Text t = text.GetComponent<Text> ();
		t.text = jap_text;
		t.fontSize = font_size;
		t.color = color;
		// The prefab must carry an Outline component; it is turned off only when out_line is
		// false.
		if (!out_line) {
			text.GetComponent<Outline> ().enabled = false;
		}

		switch (type) {

		case eTextType.TYPE_UP:
			SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text, 0.5f, 1.0f, time, 0.0f);
			SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(text, pos.y+200, delay_time , 0.0f,false);
			// Passes 0.3 and delay_time − 0.3 to MoveToXY; with delay_time 1.0, that second value
			// is 0.7.
			SingletonMonoBehaviour<CommonManager>.Instance.MoveToXY(text, 350, 900, 0.3f, delay_time - 0.3f);
			break;
		case eTextType.TYPE_UP2:
			SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text, 0.5f, 1.0f, time, 0.0f);
			// Shifts the TYPE_UP steps one second later: with delay_time 1.0, the rise gets 2.0
			// and the final move gets 1.7.
			SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(text, pos.y+200, delay_time +1f , 0.0f,false);
			SingletonMonoBehaviour<CommonManager>.Instance.MoveToXY(text, 350, 900, 0.3f,delay_time + 0.7f );
			break;
		case eTextType.TYPE_DOWN:
			// Moves to a local y lower by Screen.height minus 20 over time seconds; on a screen
			// 1920 high, that is y − 1900.
			iTween.MoveTo(text, iTween.Hash("position", new Vector3(text.transform.localPosition.x, text.transform.localPosition.y - Screen.height + 20,0), "isLocal", true, "time",time));
			break;
		case eTextType.TYPE_RIGHT_TO_LEFT:
			// Splits time into thirds: with time 3, MoveFromX gets 1, and MoveToX gets 1 and 2.
			SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(text, 1000.0f, time/3, 0.0f);	
			SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(text, -1000.0f, time/3, time * 2 / 3);
			break;
		case eTextType.TYPE_LEFT_TO_RIGHT:
			break;

		case eTextType.TYPE_TOP_TO_CENTER:	
			SingletonMonoBehaviour<CommonManager>.Instance.MoveFromY(text,  1200.0f,time, delay_time);	
			break;
		
		case eTextType.TYPE_LEFT_TO_CENTER:
			SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(text, -800.0f, time, delay_time);
			break;
		case eTextType.TYPE_RIGHT_TO_CENTER:	
			SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(text, 800.0f, time, delay_time);	
			break;
		case eTextType.TYPE_SCALEUP:
			SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text, 0.0f, 1.0f, time, delay_time);
			break;
		case eTextType.TYPE_SCALEDOWN:
			SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text, 3.0f, 1.0f, time, delay_time);
			break;
		}

	}

}
