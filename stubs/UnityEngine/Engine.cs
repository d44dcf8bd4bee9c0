// Stand-in for the Unity player loop: runs the loaded scene's scripts one frame at a time.
// The host builds levels in code, registers them in `levels`, and calls Step for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static Action<string> output = Console.WriteLine;
		public static bool quit, loading;
		internal static string pendingLevel;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static void Print(string line) => output(line);

		// Builds the named level through the registry (an empty level for an unknown name) and wakes it.
		public static void LoadLevel(string name)
		{
			Print("[level] loading " + name);
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keepOnLoad) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; objects.Remove(go); }
			coroutines.RemoveAll(c => c.owner.destroyed);
			contacts.Clear();
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			var before = new HashSet<GameObject>(objects);
			loading = true;
			try { if (levels.TryGetValue(name, out Action build)) build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go) && go.transform.parent is null) go.AddToScene();
			DestroyPending();
		}

		// Marks a host-built object as a prefab: a template that is not in the scene.
		public static T Prefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (GameObject g in go.Tree()) { g.isPrefab = true; objects.Remove(g); }
			return obj;
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			foreach (GameObject go in objects.ToArray())
				if (go && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
						if (mb && (!enabledOnly || mb.enabled)) yield return mb;
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(object target, string name)
		{
			if (methods.TryGetValue((target.GetType(), name), out MethodInfo found)) return found;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null) return methods[(target.GetType(), name)] = m;
			}
			return methods[(target.GetType(), name)] = null;
		}

		static void Call(MonoBehaviour mb, string name, object arg = null) => Invoke(mb, name, arg);

		// Calls a method by name with the argument, or without where it takes none; an IEnumerator result runs as a coroutine.
		public static bool Invoke(object target, string name, object arg)
		{
			MethodInfo m = Method(target, name);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return true; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Ready(object wait)
		{
			switch (wait)
			{
				case null: return true;
				case float until: return Time.time >= until;
				case WWW www: return www.isDone;
				// Any other yield, such as WaitForEndOfFrame or WaitForFixedUpdate, counts as done
				// at once, so the routine can resume in the same frame it yielded. Unity waits for
				// the named point.
				default: return true;
			}
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator it = co.stack.Peek();
				bool more;
				try { more = it.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = it.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y is WaitForSeconds w ? Time.time + w.seconds : y;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (!co.done && co.waitingFor != null && Ready(co.waitingFor)) { co.waitingFor = null; Advance(co); }
				else if (!co.done && co.waitingFor == null && co.stack.Count > 0 && co.lastFrame != Time.frameCount) Advance(co);
			}
		}

		// One frame of the player loop, dt seconds of real time.
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			foreach (MonoBehaviour mb in Behaviours(true))
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame on the frame's scaled step. Unity runs it on a
				// fixed timestep, zero or more times a frame.
				foreach (MonoBehaviour mb in Behaviours(true)) if (mb.started) Call(mb, "FixedUpdate");
				Physics(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in Behaviours(true)) if (mb.started) Call(mb, "Update");
			RunCoroutines();
			foreach (MonoBehaviour mb in Behaviours(true)) if (mb.started) Call(mb, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours(true).OrderBy(b => GUI.DepthOf(b)).ToList())
				if (mb && mb.enabled) GUI.Draw(mb);
			GUI.EndFrame();
			foreach (GameObject go in objects.ToArray())
				if (go.GetComponent<ParticleAnimator>() is ParticleAnimator pa && pa.Expired()) Object.Destroy(go);
			DestroyPending();
			Input.EndFrame();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
		}

		static void DestroyPending()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				if (obj is GameObject go)
				{
					foreach (GameObject g in go.Tree().ToList())
					{
						g.destroyed = true;
						foreach (Component c in g.components) c.destroyed = true;
						objects.Remove(g);
					}
					go.transform.parentTransform?.children.Remove(go.transform);
				}
				else if (obj is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			toDestroy.Clear();
		}

		static void Physics(float dt)
		{
			foreach (GameObject go in objects.ToArray())
			{
				Rigidbody rb = go.rigidbody;
				if (!go.activeInHierarchy || !rb) continue;
				// Bodies only move by their velocity, with no gravity and no collision response,
				// unlike a Unity Rigidbody.
				if (rb.velocity != Vector3.zero) go.transform.position += rb.velocity * dt;
			}
			var colliders = objects.Where(g => g.activeInHierarchy).Select(g => g.collider).Where(c => c && c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			Rect[] bounds = colliders.Select(c => c.Bounds()).ToArray();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Collider.Overlaps(bounds[i], bounds[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in now)
				Trigger(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
				Trigger(pair, "OnTriggerExit");
			contacts = now;
		}

		static void Trigger((Collider a, Collider b) pair, string message)
		{
			if (!pair.a || !pair.b) return;
			foreach (MonoBehaviour mb in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (mb && pair.b) Invoke(mb, message, pair.b);
			foreach (MonoBehaviour mb in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (mb && pair.a) Invoke(mb, message, pair.a);
		}

		// Points references inside a clone at the clone, as Instantiate does.
		internal static void RemapFields(object target, Dictionary<object, object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.IsInitOnly) continue;
					if (f.Name == "children" || f.Name == "components" || f.Name == "parentTransform") continue;
					f.SetValue(target, Copy(f.GetValue(target), map));
				}
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			if (value is Array array && !(array.GetType().GetElementType().IsPrimitive))
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Array) return ((Array)value).Clone();
			Type type = value.GetType();
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.Namespace == null)
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", All).Invoke(value, null);
				map[value] = copy;
				RemapFields(copy, map);
				return copy;
			}
			return value;
		}
	}
}
