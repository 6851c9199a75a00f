// Stand-in for the Unity engine's player loop and scene files: the frame loop (Start, Update,
// coroutines, destruction), the scene table, taps and key presses, and the screen's stand-in
// (Show). The host in example/ and the tests drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene table: the stand-in for the scene files and the only copy of them. Each scene
		// lists its objects with their scripts, in order; the last object holds the scene's GUI script.
		static readonly Dictionary<string, string[][]> scenes = new Dictionary<string, string[][]>
		{
			["title"] = new[]
			{
				new[] { "Manager", "DataBaseManager", "CommonManager", "SoundManager", "TextManager", "ImobileManager",
					"AdmobManager", "RankingManager", "FadeManager", "PrefabPoolManager" },
				new[] { "TitleGUI", "TitleGUI" },
			},
			["play"] = new[] { new[] { "PlayGUI", "PlayGUI" } },
			["result"] = new[] { new[] { "ResultGUI", "ResultGUI" } },
			["collect"] = new[] { new[] { "CollectGUI", "CollectGUI" } },
		};

		// Objects carrying a Collider2D, with their tags: scene/name, or the prefab's path.
		static readonly Dictionary<string, string> tags = new Dictionary<string, string>
		{
			["play/ImageGu"] = "Gu",
			["play/ImageTyoki"] = "Tyoki",
			["play/ImagePa"] = "Pa",
			["title/ImageChara1"] = "Player",
			["title/ImageChara2"] = "Player",
			["result/ImageChara"] = "Player",
			["Prefab/Charactor"] = "Player",
		};

		// Sizes the scene files give: the round's bar starts full.
		static readonly Dictionary<string, Vector2> sizes = new Dictionary<string, Vector2>
		{
			["play/ImageBar"] = new Vector2(760f, 40f),
		};

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static string pending_scene;

		internal static double now;
		internal static string scene;
		internal static GameObject tapped;
		internal static Touch[] touches = new Touch[0];
		static int touch_frames;
		internal static KeyCode? key_down, key_up;

		public static bool Quitted { get; internal set; }

		/// <summary>Starts the game anew on a data folder: an empty world, then the title scene.</summary>
		public static void Start(string data_folder)
		{
			foreach (GameObject go in objects.ToList()) { Kill(go); }
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			pending_scene = null;
			now = 0;
			tapped = null;
			touches = new Touch[0];
			key_down = key_up = null;
			Quitted = false;
			Directory.CreateDirectory(data_folder);
			Application.persistentDataPath = Path.GetFullPath(data_folder);
			Load("title");
		}

		/// <summary>Runs one frame: Start and Update, coroutines, destruction, then a pending scene load.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => !b.destroyed && !b.dying && b.enabled && b.gameObject.activeInHierarchy)) { Call(b, "Update"); }

			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.resume_at > now + 1e-6 || (c.wait != null && !c.wait.done)) { continue; }
				Step(c);
			}

			now += Time.deltaTime;
			foreach (KeyValuePair<Object, double> d in doomed.ToList())
			{
				if (d.Value > now + 1e-6) { continue; }
				doomed.Remove(d);
				Kill(d.Key);
			}
			if (pending_scene != null) { Load(pending_scene); }

			touch_frames++;
			if (touch_frames == 1 && touches.Length > 0) { touches = new[] { new Touch { phase = TouchPhase.Ended, position = touches[0].position } }; }
			else if (touch_frames > 1) { touches = new Touch[0]; tapped = null; }
			key_up = key_down;
			key_down = null;
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) { Frame(); }
		}

		/// <summary>A tap on the named object: one touch at its position, Began, then Ended the next frame.</summary>
		public static void Tap(string name)
		{
			tapped = GameObject.Find(name);
			Vector3 p = tapped == null ? Vector3.zero : tapped.transform.position;
			touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(p.x, p.y) } };
			touch_frames = 0;
		}

		/// <summary>A key press: GetKey is true for the next frame, GetKeyUp on the one after.</summary>
		public static void Key(KeyCode key) { key_down = key; }

		/// <summary>A UI button's onClick: sends the handler to the current scene's GUI script.</summary>
		public static void Click(string handler, object value = null)
		{
			string[] gui = scenes[scene].Last();
			objects.First(o => !o.destroyed && o.name == gui[0] && !o.keep).SendMessage(handler, value);
		}

		/// <summary>The screen's stand-in: the scene's name, then each active object that shows something.</summary>
		public static List<string> Show()
		{
			List<string> lines = new List<string> { "scene " + scene };
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.destroyed).ToList()) { Show(go, lines); }
			return lines;
		}

		// A scene's script holder and the camera show nothing themselves; children are indented.
		static void Show(GameObject go, List<string> lines, string indent = "")
		{
			if (!go.activeInHierarchy) { return; }
			UI.Image image = go.Find<UI.Image>();
			UI.Text text = go.Find<UI.Text>();
			UI.InputField input = go.Find<UI.InputField>();
			bool holder = go.Find<Camera>() != null || (go.transform.parent == null && image == null && text == null &&
				go.components.Any(c => c is MonoBehaviour && c.GetType().Name != "iTween"));
			float alpha = image != null ? image.color.a : text != null ? text.color.a : 1f;
			if (!holder && alpha > 0f)
			{
				Vector3 p = go.transform.position;
				string line = string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.#}, {3:0.#})", indent, go.name, p.x, p.y);
				if (image != null && image.sprite != null) { line += " sprite=" + image.sprite.name; }
				if (text != null && !string.IsNullOrEmpty(text.text)) { line += " text=" + text.text.Replace("\n", "\\n"); }
				if (input != null) { line += " text=" + input.text; }
				if (alpha != 1f) { line += string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", alpha); }
				lines.Add(line);
			}
			foreach (Transform child in go.transform.children.ToList()) { Show(child.gameObject, lines, indent + "  "); }
		}

		internal static void LoadLevel(string name) { pending_scene = name; }

		// Destroys what DontDestroyOnLoad does not keep, then builds the named scene.
		static void Load(string name)
		{
			pending_scene = null;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) { Kill(go); }
			scene = name;
			foreach (string[] entry in scenes[name])
			{
				GameObject go = new GameObject(entry[0]);
				foreach (string script in entry.Skip(1)) { go.AddComponent(Type.GetType(script + ", Assembly-CSharp", true)); }
			}
		}

		internal static GameObject MakeSceneObject(string name)
		{
			GameObject go = new GameObject(name);
			Dress(go, scene + "/" + name);
			if (sizes.TryGetValue(scene + "/" + name, out Vector2 size)) { ((RectTransform)go.transform).sizeDelta = size; }
			return go;
		}

		static void Dress(GameObject go, string key)
		{
			if (!tags.TryGetValue(key, out string tag)) { return; }
			go.tag = tag;
			go.AddComponent<Collider2D>();
		}

		// A blank placeholder named after the path's last part, by folder.
		internal static Object Asset(string path)
		{
			if (assets.TryGetValue(path, out Object found)) { return found; }
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset;
			if (path.StartsWith("Image/")) { asset = new Sprite { name = name }; }
			else if (path.StartsWith("Sound/")) { asset = new AudioClip { name = name }; }
			else
			{
				GameObject go = new GameObject(name, true);
				Dress(go, path);
				asset = go;
			}
			assets[path] = asset;
			return asset;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is null) { return; }
			if (t <= 0f) { obj.dying = true; }
			doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void Kill(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.destroyed) { return; }
			foreach (Transform child in go.transform.children.ToList()) { Kill(child.gameObject); }
			go.destroyed = true;
			go.transform.destroyed = true;
			foreach (Component comp in go.components) { comp.destroyed = true; }
			go.transform.SetParent(null, false);
			objects.Remove(go);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy && !o.dying).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => !b.destroyed && !b.dying && b.enabled).ToList();
		}

		// Calls a life-cycle method, whatever its access; an exception is logged, as the engine does.
		internal static void Call(Component c, string method)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { Run(() => m.Invoke(c, null)); return; }
			}
		}

		internal static void Run(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) { e = e.InnerException; }
				Debug.LogError(e.ToString());
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) { coroutines.Add(c); }
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			Run(() => more = c.routine.MoveNext());
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object y = c.routine.Current;
			c.wait = y as Coroutine;
			c.resume_at = y is WaitForSeconds w ? now + w.seconds : now + Time.deltaTime;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine wait;
		internal double resume_at;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
