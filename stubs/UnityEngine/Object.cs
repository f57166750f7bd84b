// Stand-in for UnityEngine's Object, Component, Behaviour and MonoBehaviour: plain objects run by the simulated frame loop (Simulation).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool dead;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return (object)o != null && !o.dead; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Simulation.destroys.Add(new Simulation.Pending { obj = obj, due = Simulation.time + t }); }
		public static void DestroyImmediate(Object obj) { Simulation.DestroyNow(obj); }
		/// <summary>
		/// This does nothing here, while in Unity the target's root object is kept alive when a new
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new System.Collections.Generic.List<Object>();
			foreach (var g in Simulation.SceneObjects(false))
				foreach (var c in g.comps)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add(c);
			return list.ToArray();
		}

		public static Object Instantiate(Object original) { return Simulation.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Simulation.Clone(original, null, true, position, rotation); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enabledCalled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled != value) { _enabled = value; Simulation.SyncComponent(this); } }
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Simulation.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var r = Simulation.Invoke(this, methodName, value, true) as IEnumerator;
			return r == null ? null : Simulation.StartCoroutine(this, r);
		}
		public void StopAllCoroutines() { Simulation.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal bool done, atEnd;
		internal object wait;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
