// Stand-in for Unity's Component, Behaviour and MonoBehaviour (blank scene): life cycle, Invoke and coroutines on the simulated frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal System.Collections.Generic.List<Component> blanks;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get => go?.tag; set { if (go != null) go.tag = value; } }
		public bool CompareTag(string t) => go != null && go.tag == t;

		public T GetComponent<T>() => go == null ? default : go.GetComponent<T>();
		public Component GetComponent(Type t) => go?.GetComponent(t);
		public Component GetComponent(string type) => go?.GetComponent(type);
		public T[] GetComponents<T>() => go == null ? new T[0] : go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go == null ? default : go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go == null ? default : go.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type t) => go?.GetComponentInChildren(t);
		public T[] GetComponentsInChildren<T>() => go == null ? new T[0] : go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go == null ? new T[0] : go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go == null ? default : go.GetComponentInParent<T>();

		public void SendMessage(string method) => go?.SendMessage(method);
		public void SendMessage(string method, object value) => go?.SendMessage(method, value);
		/// <summary>
		/// The options argument is dropped here; in Unity it decides whether a message that no
		/// method receives counts as an error.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) => go?.SendMessage(method, value);
		public void BroadcastMessage(string method) => go?.BroadcastMessage(method);
		public void BroadcastMessage(string method, object value) => go?.BroadcastMessage(method, value);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (go != null && awoken && go.activeInHierarchy && !destroyed) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking() => Engine.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0) ?? Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Has(routine));
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		public static void print(object message) => Debug.Log(message);
	}
}
