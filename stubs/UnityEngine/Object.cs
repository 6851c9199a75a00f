// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): plain objects that draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, dying;
		string own_name;

		public virtual string name { get { return own_name; } set { own_name = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool a_null = a is null || a.destroyed;
			bool b_null = b is null || b.destroyed;
			if (a_null || b_null) { return a_null && b_null; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned in this stub; Unity's Instantiate also clones a
			// component or another asset.
			return (T)(Object)((GameObject)(Object)original).Clone(null, true);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject go = (GameObject)(Object)Instantiate(original);
			go.transform.position = position;
			go.transform.localRotation = rotation;
			return (T)(Object)go;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (!go.activeInHierarchy) { continue; }
				foreach (Component c in go.components)
				{
					if (!c.destroyed && type.IsInstanceOfType(c)) { return c; }
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, part, asset;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			// Every object gets a RectTransform here, while a new GameObject in Unity carries a
			// plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			if (!asset) { Engine.objects.Add(this); }
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		// Returns the active object of that name; makes it where the scene file would hold it;
		// answers null where it exists but is inactive.
		public static GameObject Find(string name)
		{
			List<GameObject> found = Engine.objects.Where(o => !o.part && !o.destroyed && o.name == name).ToList();
			if (found.Count == 0) { return Engine.MakeSceneObject(name); }
			return found.FirstOrDefault(o => o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) { return transform; }
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!asset) { Engine.Call(c, "Awake"); }
			return c;
		}

		internal T Find<T>() where T : Component
		{
			if (typeof(T).IsAssignableFrom(typeof(RectTransform))) { return transform as T; }
			return (T)components.FirstOrDefault(c => !c.destroyed && c is T);
		}

		internal IEnumerable<T> FindAll<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToList();
		}

		// The scene or prefab would carry the component: it is added where the object lacks it.
		public T GetComponent<T>() where T : Component
		{
			return Find<T>() ?? (T)AddComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			Type t = typeof(GameObject).Assembly.GetTypes().First(x => x.Name == type && typeof(Component).IsAssignableFrom(x));
			// A missing component is added here, where Unity answers null.
			return components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c)) ?? AddComponent(t);
		}

		// Calls the method, whatever its access, on each of the object's components.
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToList())
			{
				if (c.destroyed) { continue; }
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1));
					if (m == null) { continue; }
					object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) };
					Engine.Run(() => m.Invoke(c, args));
					break;
				}
			}
		}

		internal GameObject Clone(Transform parent, bool root)
		{
			GameObject copy = new GameObject(root ? name + "(Clone)" : name, false);
			copy.tag = tag;
			copy.part = part;
			copy.active = active;
			copy.transform.CopyFrom(transform);
			if (parent != null) { copy.transform.SetParent(parent, false); }
			foreach (Transform child in transform.children) { child.gameObject.Clone(copy.transform, false); }
			foreach (Component c in components.Where(c => !c.destroyed).ToList())
			{
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				// Awake runs on each copied component even when the copy is inactive; Unity waits
				// until the object becomes active.
				Engine.Call(cc, "Awake");
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here; in Unity, setting enabled also calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get; private set; }

		public Transform root { get { return parent == null ? this : parent.root; } }

		// The parents' positions plus localPosition, with no rotation or scale in between.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parent != null) { parent.children.Remove(this); }
			parent = p;
			if (p != null) { p.children.Add(this); }
			if (worldPositionStays) { position = world; }
		}

		public void SetAsLastSibling()
		{
			if (parent == null) { return; }
			parent.children.Remove(this);
			parent.children.Add(this);
		}

		// Finds an active child the way GameObject.Find does; a child the prefab would hold is
		// made on look-up and reached through its parent only.
		public Transform FindChild(string name)
		{
			List<Transform> found = children.Where(c => !c.destroyed && c.gameObject.name == name).ToList();
			if (found.Count == 0)
			{
				GameObject child = new GameObject(name, gameObject.asset) { part = true };
				child.transform.SetParent(this, false);
				return child.transform;
			}
			// An inactive child gives null here, unlike Unity's Transform.Find, which also returns
			// inactive children.
			return found.FirstOrDefault(c => c.gameObject.activeSelf);
		}

		internal virtual void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localScale = t.localScale;
			localRotation = t.localRotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		internal override void CopyFrom(Transform t)
		{
			base.CopyFrom(t);
			sizeDelta = ((RectTransform)t).sizeDelta;
		}
	}
}
