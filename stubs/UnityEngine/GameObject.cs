// Stand-in for UnityEngine's GameObject: components, activity, tags, messages and scene search over the simulated scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool inScene, activeFlag = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			inScene = !Simulation.BuildingPrefab;
			Attach(new Transform());
			if (inScene) Simulation.roots.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(bool bare) { }

		internal void Attach(Component c) { c.go = this; comps.Add(c); }

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { var p = transform.parent; return activeFlag && (p == null || p.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Simulation.Sync(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (var g in Simulation.Tree(this)) g.activeFlag = state;
			Simulation.Sync(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Simulation.SyncComponent(c);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T && c) return (T)(object)c; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && c) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T && c) l.Add((T)(object)c); return l.ToArray(); }
		public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default(T); }
		public Component GetComponentInChildren(Type type)
		{
			foreach (var g in Simulation.Tree(this, false)) { var c = g.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			foreach (var g in Simulation.Tree(this, includeInactive)) l.AddRange(g.GetComponents<T>());
			return l.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (var c in comps.ToArray())
					if (c is MonoBehaviour && c && Simulation.HasMethod(c.GetType(), methodName))
					{
						found = true;
						Simulation.Invoke((MonoBehaviour)c, methodName, value, false);
					}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public static GameObject Find(string name)
		{
			// Both slashes are trimmed, so "/Name" here can also match a child object. In Unity, a
			// path that starts with a slash looks only at root objects.
			var parts = name.Trim('/').Split('/');
			foreach (var g in Simulation.SceneObjects(false))
			{
				if (g.name != parts[0]) continue;
				var t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			// A tag that no object carries gives an empty array here, even if the tag was never
			// defined. Unity throws for an undefined tag.
			foreach (var g in Simulation.SceneObjects(false)) if (g.tag == tag) l.Add(g);
			return l.ToArray();
		}
	}
}
