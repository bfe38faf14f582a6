// Stand-in for Unity's GameObject (blank scene): name, active state, components, children through Transform, messages by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Simulates a scene object: construction registers it in Engine.roots with its Transform as
	/// first component, it is active in hierarchy only while it and every parent are, and lookups,
	/// messages and searches go through Engine.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, keep, template, lastActive;
		internal List<(string, float)> events;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			comps.Add(_transform);
			Engine.roots.Add(this);
			lastActive = true;
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && selfActive && !template && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			selfActive = value;
			Engine.RefreshActive(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t) => Engine.AddComponent(this, t, 0);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t)
		{
			if (destroyed) return null;
			foreach (var c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			// When no live component matches, this stub may add one through Engine where CanMake
			// allows, unlike Unity, which returns null.
			return Engine.CanMake(t) ? Engine.AddComponent(this, t, 0) : null;
		}
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => comps.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var found = GetComponentsInChildren<T>(includeInactive);
			if (found.Length > 0) return found[0];
			return GetComponent<T>();
		}
		public Component GetComponentInChildren(Type t) => (Component)Engine.InChildren(this, t, false).FirstOrDefault() ?? GetComponent(t);
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Engine.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = _transform; t != null; t = t.parent)
				foreach (var c in t.gameObject.comps) if (c is T r && !c.destroyed) return r;
			return GetComponent<T>();
		}

		public void SendMessage(string method) => Engine.Send(this, method, null, false);
		public void SendMessage(string method, object value) => Engine.Send(this, method, value, true);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(this, method, value, true);
		public void SendMessage(string method, SendMessageOptions options) => Engine.Send(this, method, null, false);
		public void BroadcastMessage(string method) => Engine.Broadcast(this, method, null, false);
		public void BroadcastMessage(string method, object value) => Engine.Broadcast(this, method, value, true);
		public void BroadcastMessage(string method, object value, SendMessageOptions options) => Engine.Broadcast(this, method, value, true);
		public void SendMessageUpwards(string method, object value = null)
		{
			for (var t = _transform; t != null; t = t.parent) Engine.Send(t.gameObject, method, value, value != null);
		}

		public static GameObject Find(string name)
		{
			foreach (var g in Engine.AllObjects())
				if (g.activeInHierarchy && (g.name == name || (name.Contains('/') && Engine.PathOf(g).EndsWith(name.TrimStart('/')))))
					return g;
			int slash = name.LastIndexOf('/');
			// With no active match, this stub returns a new object named after the last path
			// segment, unlike Unity, which returns null.
			return new GameObject(slash >= 0 ? name.Substring(slash + 1) : name);
		}
		public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
