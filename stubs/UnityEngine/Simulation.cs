// Stand-in for the Unity player loop: scene, prefabs, life cycle, messages, coroutines, Instantiate and simulated time; the host and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Simulation
	{
		public static string ResourcesPath, PlayerPrefsPath;
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "persistent");
		public static Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public static bool BuildingPrefab, QuitRequested;

		/// <summary>
		/// Each Step advances time by exactly this amount, whereas Unity's frame time varies with
		/// the real frame rate.
		/// </summary>
		internal const float dt = 1f / 30f;
		internal static double time;
		internal static int frameCount;
		internal static bool inFrame;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal struct Pending { public Object obj; public double due; }
		internal static List<Pending> destroys = new List<Pending>();
		internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static List<WWW> requests = new List<WWW>();

		public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Step(); }

		public static void Reset()
		{
			foreach (var g in roots.ToArray()) DestroyNow(g);
			roots.Clear(); prefabs.Clear(); coroutines.Clear(); destroys.Clear(); keysPressed.Clear(); keysDown.Clear(); requests.Clear();
			time = 0; frameCount = 0;
			BuildingPrefab = QuitRequested = inFrame = false;
			PlayerPrefs.Unload();
		}

		public static void Step()
		{
			foreach (var w in requests.ToArray()) w.Wait();
			requests.Clear();
			inFrame = true;
			keysDown = keysPressed; keysPressed = new HashSet<KeyCode>();
			foreach (var b in Live()) if (Ok(b) && !b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per Step here. Unity runs it as many times in a frame
			// as fixed time steps have passed, which may be zero or several.
			foreach (var b in Live()) if (Ok(b) && b.started) Call(b, "FixedUpdate");
			// No LateUpdate follows Update in this loop, while Unity calls LateUpdate on each
			// active, enabled behaviour every frame after Update.
			foreach (var b in Live()) if (Ok(b) && b.started) Call(b, "Update");
			foreach (var c in coroutines.ToArray())
				if (!c.atEnd && !c.done && frameCount >= c.frame && time + 1e-6 >= c.until && Ready(c.wait)) Advance(c);
			foreach (var c in coroutines.ToArray()) if (c.atEnd && !c.done) Advance(c);
			foreach (var p in destroys.ToArray())
				if (p.due <= time + 1e-6) { destroys.Remove(p); DestroyNow(p.obj); }
			keysDown.Clear();
			inFrame = false;
			frameCount++;
			time += dt;
		}

		static bool Ready(object w)
		{
			return w == null || (w is WWW ? ((WWW)w).isDone : !(w is Coroutine) || ((Coroutine)w).done);
		}

		// scene traversal
		internal static List<GameObject> Tree(GameObject root, bool all = true)
		{
			var l = new List<GameObject>();
			AddTree(root, all, l);
			return l;
		}
		static void AddTree(GameObject g, bool all, List<GameObject> l)
		{
			if (!all && !g.activeSelf) return;
			l.Add(g);
			foreach (var c in g.transform.children.ToArray()) AddTree(c.go, all, l);
		}
		internal static List<GameObject> SceneObjects(bool all)
		{
			var l = new List<GameObject>();
			foreach (var r in roots.ToArray()) AddTree(r, all, l);
			return l;
		}
		static bool IsLive(GameObject g) { return g && g.inScene && g.activeInHierarchy; }
		static bool Ok(MonoBehaviour b) { return b && b.enabled && IsLive(b.go); }
		static List<MonoBehaviour> Live()
		{
			var l = new List<MonoBehaviour>();
			foreach (var g in SceneObjects(false))
				foreach (var c in g.comps) if (c is MonoBehaviour && c.awoken) l.Add((MonoBehaviour)c);
			return l;
		}

		// life cycle
		internal static void Sync(GameObject root) { foreach (var g in Tree(root)) foreach (var c in g.comps.ToArray()) SyncComponent(c); }
		internal static void SyncComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if (!c || b == null) return;
			if (IsLive(c.go))
			{
				if (!c.awoken) { c.awoken = true; Call(b, "Awake"); }
				if (c && IsLive(c.go) && b.enabled && !c.enabledCalled) { c.enabledCalled = true; Call(b, "OnEnable"); }
				else if (c && !b.enabled && c.enabledCalled) { c.enabledCalled = false; Call(b, "OnDisable"); }
			}
			else
			{
				if (c.enabledCalled) { c.enabledCalled = false; Call(b, "OnDisable"); }
				StopCoroutines(b);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var go = obj as GameObject;
			if (go != null)
			{
				var tree = Tree(go);
				tree.Reverse();
				// As in Unity, the whole tree stays reachable while its OnDisable and OnDestroy run.
				foreach (var g in tree) foreach (var c in g.comps.ToArray()) Kill(c, false);
				var t = go.transform;
				if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(go);
				foreach (var g in tree) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component) { Kill((Component)obj); ((Component)obj).go.comps.Remove((Component)obj); }
			else obj.dead = true;
		}
		static void Kill(Component c, bool dead = true)
		{
			var b = c as MonoBehaviour;
			if (b != null)
			{
				if (c.enabledCalled) { c.enabledCalled = false; Call(b, "OnDisable"); }
				StopCoroutines(b);
				if (c.awoken) Call(b, "OnDestroy");
			}
			c.dead = dead;
		}

		// messages
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo Method(Type type, string name, int args)
		{
			MethodInfo m;
			var key = (type, name, args);
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == args) { m = x; break; }
			return methods[key] = m;
		}
		internal static bool HasMethod(Type type, string name) { return Method(type, name, 0) != null || Method(type, name, 1) != null; }

		static void Call(MonoBehaviour b, string name) { if (Method(b.GetType(), name, 0) != null) Invoke(b, name, null, false); }

		// Calls a message method with 0 or 1 argument; a returned IEnumerator is started as a coroutine unless asked for.
		internal static object Invoke(MonoBehaviour b, string name, object arg, bool wantEnumerator)
		{
			var m1 = Method(b.GetType(), name, 1);
			var m = Method(b.GetType(), name, 0);
			object[] args = null;
			if (m1 != null && (m == null || (arg != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg))))
			{
				m = m1;
				var pt = m1.GetParameters()[0].ParameterType;
				args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			if (m == null) { Debug.LogError("Method " + name + " not found on " + b.GetType().Name); return null; }
			try
			{
				var r = m.Invoke(b, args);
				if (!wantEnumerator && r is IEnumerator) { StartCoroutine(b, (IEnumerator)r); return null; }
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (!IsLive(b.go))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour b)
		{
			foreach (var c in coroutines.ToArray()) if (c.owner == (object)b) Finish(c);
		}
		static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

		static void Advance(Coroutine c)
		{
			c.wait = null; c.atEnd = false; c.until = 0;
			while (!c.done)
			{
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) Finish(c);
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.frame = inFrame ? frameCount + 1 : frameCount;
				if (y is WaitForSeconds) c.until = time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) { c.atEnd = true; c.frame = frameCount; }
				else if (y is WWW || y is Coroutine) c.wait = y;
				return;
			}
		}

		// Instantiate: copies the tree, pointing references inside it at the copies
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original is Component ? ((Component)original).go : original as GameObject;
			if (srcGo == null)
			{
				var o = original.Copy();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component[]>();
			var copy = CloneTree(srcGo, map, pairs);
			copy.name = srcGo.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p[0], p[1], map, typeof(Component), 0);
			bool scene = parent != null ? parent.go.inScene : !BuildingPrefab;
			foreach (var g in Tree(copy)) g.inScene = scene;
			if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
			else if (scene) roots.Add(copy);
			if (place) { copy.transform.position = pos; copy.transform.rotation = rot; }
			Sync(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component[]> pairs)
		{
			var g = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
			map[src] = g;
			foreach (var c in src.comps)
			{
				if (c is Transform)
				{
					var st = (Transform)c;
					var t = new Transform { localPosition = st.localPosition, localRotation = st.localRotation, localScale = st.localScale };
					g.Attach(t);
					map[c] = t;
					foreach (var ch in st.children)
					{
						var cg = CloneTree(ch.go, map, pairs);
						cg.transform.parentT = t;
						t.children.Add(cg.transform);
					}
					continue;
				}
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				pairs.Add(new[] { c, n });
			}
			return g;
		}

		// Unity's serialization rule: public or [SerializeField] fields (and auto-property backing fields) of serializable types
		static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop, int depth)
		{
			for (var t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.Name.EndsWith("k__BackingField") || t == typeof(Behaviour))) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t == typeof(AnimationCurve) || (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(IEnumerable).IsAssignableFrom(t));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is AnimationCurve) return new AnimationCurve((Keyframe[])((AnimationCurve)v).keys.Clone());
			if (v is Array)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList)
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in (IList)v) r.Add(CopyValue(x, map, depth));
				return r;
			}
			if (depth > 7) return null;
			var n = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null ? Activator.CreateInstance(v.GetType(), true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, n, map, typeof(object), depth + 1);
			return n;
		}
	}
}
