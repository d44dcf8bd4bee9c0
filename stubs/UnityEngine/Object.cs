// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in the loaded scene (Engine.objects) or are prefabs (templates that are not in it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a is null) return !Alive(b);
			if (b is null) return !Alive(a);
			return false;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj) { if (Alive(obj)) Engine.toDestroy.Add(obj); }
		/// <summary>
		/// Marks the root of the object's tree as kept, unlike Unity, which only warns when given
		/// an object that is not a root.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				else found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = source.CloneTree(map);
			foreach (var pair in map.ToArray())
				if (pair.Value is Component c) Engine.RemapFields(c, map);
			clone.transform.parent = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.name = source.name + "(Clone)";
			clone.AddToScene();
			return (Object)map[original];
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, keepOnLoad, isPrefab;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active
		{
			get => activeSelf;
			set { activeSelf = value; }
		}
		/// <summary>
		/// Reads only this object's own flag, unlike Unity, where an inactive parent also makes its
		/// children inactive in the hierarchy.
		/// </summary>
		public bool activeInHierarchy => activeSelf;

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (!Engine.loading && Engine.objects.Contains(this) && c is MonoBehaviour mb) Engine.Awake(mb);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component[] GetComponents() => components.ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Camera camera => GetComponent<Camera>();

		/// <summary>
		/// Compares whole names only, unlike Unity, which also accepts a path through the hierarchy
		/// separated by '/'.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed) received |= Engine.Invoke(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
		}

		internal void AddToScene()
		{
			var tree = Tree().ToList();
			foreach (GameObject go in tree) { go.isPrefab = false; if (!Engine.objects.Contains(go)) Engine.objects.Add(go); }
			foreach (GameObject go in tree)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					Engine.Awake(mb);
		}

		internal GameObject CloneTree(Dictionary<object, object> map)
		{
			var clone = (GameObject)MemberwiseClone();
			map[this] = clone;
			clone.components = new List<Component>();
			clone.keepOnLoad = false;
			foreach (Component c in components)
			{
				var cc = (Component)c.CloneComponent();
				map[c] = cc;
				clone.components.Add(cc);
			}
			clone.transform = (Transform)map[transform];
			clone.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
			{
				GameObject cchild = child.gameObject.CloneTree(map);
				cchild.transform.parentTransform = clone.transform;
				clone.transform.children.Add(cchild.transform);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		internal object CloneComponent()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
			return c;
		}

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Camera camera => gameObject.camera;

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
		internal int lastFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
