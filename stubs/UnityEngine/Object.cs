// Stand-in for UnityEngine.Object (blank scene): names, destroyed-equals-null, Instantiate/Destroy/Find on the simulated scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of scene objects: each gets a fresh id, a destroyed one compares equal to null and is
	/// false as a bool, and destroy, clone and find requests go to Engine.
	/// </summary>
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		internal int id = ++nextId;
		string _name = "";

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => o is Object x ? this == x : (o == null && !this);
		public override int GetHashCode() => id;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object o) => Engine.Destroy(o, 0f);
		public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		public static void DestroyImmediate(Object o, bool allowAssets) => Engine.DestroyNow(o);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t)
		{
			if (t == typeof(GameObject)) return Engine.AllObjects().Where(g => g.activeInHierarchy).ToArray();
			var r = new List<Object>();
			foreach (var g in Engine.AllObjects())
				if (g.activeInHierarchy)
					foreach (var c in g.comps)
						if (t.IsInstanceOfType(c) && !c.destroyed && (c is not Behaviour b || b.enabled)) r.Add(c);
			return r.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		public static Object Instantiate(Object original) => Engine.Clone(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation);
		public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent);
		/// <summary>
		/// worldPositionStays is ignored here, unlike Unity, which uses it to keep or reset the
		/// world pose.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Engine.Clone(original, parent);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, position, rotation);
	}


	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
