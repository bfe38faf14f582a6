// Stand-in for Unity's player loop (blank scene): the frame loop the host and tests step, life cycle, blank-on-demand fields, clones, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Inv { public MonoBehaviour mb; public string method; public float due, rate; }
		class Timed { public Object target; public string method; public float due; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timed> timed = new List<Timed>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly HashSet<Type> filling = new HashSet<Type>();
		internal static string activeScene = "", pendingScene;
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static int ArraySize = 40, DeepArraySize = 5, MaxDepth = 3, ValueArraySize = 261;

		public static int ExceptionCount;
		public static Exception LastException;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void Reset()
		{
			PlayerPrefs.Flush();
			foreach (var g in AllObjects().ToList()) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			roots.Clear(); updaters.Clear(); invokes.Clear(); coroutines.Clear(); timed.Clear(); toDestroy.Clear(); pendingOps.Clear(); filling.Clear();
			pendingScene = null; activeScene = "";
			Resources.Clear(); PlayerPrefs.Forget(); Social.Forget();
			Time.Reset();
			QuitRequested = false; ExceptionCount = 0; LastException = null;
			Application.LastOpenedURL = null;
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			var stack = new Stack<GameObject>();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
			while (stack.Count > 0)
			{
				var g = stack.Pop();
				if (g.destroyed) continue;
				yield return g;
				var ch = g.transform.children;
				for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i].gameObject);
			}
		}

		public static void Run(float seconds, float dt = 0.05f)
		{
			if (dt <= 0) dt = 0.05f;
			float end = Time.realtimeSinceStartup + seconds - dt * 0.001f;
			while (Time.realtimeSinceStartup < end) Step(Math.Min(dt, Math.Max(end - Time.realtimeSinceStartup, 1e-4f)));
		}

		// runs frames (at most `frames`) while a coroutine waits for a WWW answer; not from inside a frame (e.g. a quit from a coroutine)
		internal static void Settle(int frames)
		{
			for (int i = 0; i < frames && !stepping && coroutines.Any(c => !c.done && c.wait is WWW); i++) Step(0.05f);
		}
		static bool stepping;

		public static void Step(float dt)
		{
			bool was = stepping;
			stepping = true;
			try { Frame(dt); } finally { stepping = was; }
		}

		static void Frame(float dt)
		{
			Time.Advance(dt);
			updaters.RemoveAll(m => m.destroyed);
			var live = updaters.Where(Live).ToList();
			foreach (var m in live) if (!m.started && Live(m)) { m.started = true; Call(m, "Start"); }
			// FixedUpdate runs exactly once per frame, whatever dt is; Unity runs it zero or more
			// times on its fixed timestep.
			foreach (var m in live) if (m.started && Live(m)) Call(m, "FixedUpdate");
			foreach (var m in live) if (m.started && Live(m)) Call(m, "Update");
			TickInvokes();
			TickCoroutines();
			TickTimed();
			foreach (var m in live) if (m.started && Live(m)) Call(m, "LateUpdate");
			EndOfFrame();
		}

		// the awoken behaviours that have a Start or an update, in the order they woke (blank ones without them cost no frame time)
		static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
		static bool Updates(Type t) => new[] { "Start", "FixedUpdate", "Update", "LateUpdate" }.Any(n => FindMethod(t, n, 0) != null);

		static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.go != null && m.go.activeInHierarchy;

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				foreach (var g in roots.ToList()) if (!g.keep) DestroyNow(g);
				activeScene = name;
				Time.timeSinceLevelLoad = 0;
				// An unregistered name has already cleared the old scene's objects before the
				// error; Unity refuses the load and keeps them.
				if (scenes.TryGetValue(name, out var build)) try { build(); } catch (Exception e) { Report(e); }
				else Debug.LogError("Scene '" + name + "' is not registered");
				foreach (var op in pendingOps) op.isDone = true;
				pendingOps.Clear();
			}
			PlayerPrefs.Flush();
		}

		internal static void LoadScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			if (op != null) pendingOps.Add(op);
		}

		// ---- errors and reflection
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			ExceptionCount++;
			LastException = e;
			Console.Error.WriteLine("[exception] " + e);
		}

		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			var key = (t, name, argc);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(Object); x = x.BaseType)
				foreach (var mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters) { m = mi; break; }
			return methods[key] = m;
		}

		internal static bool Call(Component c, string name) => Invoke(c, FindMethod(c.GetType(), name, 0), null);

		static bool Invoke(Component c, MethodInfo m, object[] args)
		{
			if (m == null) return false;
			try
			{
				var r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, m.Name);
			}
			catch (Exception e) { Report(e); }
			return true;
		}

		internal static void Send(GameObject g, string name, object value, bool hasArg)
		{
			if (g == null || g.destroyed) return;
			foreach (var c in g.comps.ToArray())
			{
				if (c.destroyed || c is not MonoBehaviour) continue;
				var m = hasArg ? FindMethod(c.GetType(), name, 1) : null;
				if (m != null) Invoke(c, m, new[] { Arg(value, m.GetParameters()[0].ParameterType) });
				else Invoke(c, FindMethod(c.GetType(), name, 0), null);
			}
		}

		static object Arg(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			try { return Convert.ChangeType(v, t); } catch { return v; }
		}

		internal static void Broadcast(GameObject g, string name, object value, bool hasArg)
		{
			foreach (var x in new[] { g }.Concat(g.GetComponentsInChildren<Transform>().Select(t => t.gameObject)).Distinct().ToList())
				if (x.activeInHierarchy) Send(x, name, value, hasArg);
		}

		internal static string PathOf(GameObject g)
		{
			string p = g.name;
			for (var t = g.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
			return p;
		}

		internal static IEnumerable<Component> InChildren(GameObject g, Type t, bool includeInactive)
		{
			var stack = new Stack<(GameObject, bool)>();
			stack.Push((g, true));
			while (stack.Count > 0)
			{
				var (x, top) = stack.Pop();
				if (x.destroyed || (!top && !includeInactive && !x.activeSelf)) continue;
				foreach (var c in x.comps) if (t.IsInstanceOfType(c) && !c.destroyed) yield return c;
				var ch = x.transform.children;
				for (int i = ch.Count - 1; i >= 0; i--) stack.Push((ch[i].gameObject, false));
			}
		}

		// ---- components, activation, blank on demand
		internal static bool CanMake(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;

		// a blank made for an owner's field wakes after its owner, as Unity wakes a loaded hierarchy parent first
		internal static Component AddComponent(GameObject g, Type t, int depth, Component owner = null)
		{
			if (g == null || g.destroyed || !CanMake(t)) return null;
			if (t == typeof(Transform)) return g.transform;
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			catch (Exception e) { Report(e); return null; }
			c.go = g;
			g.comps.Add(c);
			Resources.Children(g, t.Name);
			Fill(c, depth);
			if (owner != null) (owner.blanks ??= new List<Component>()).Add(c);
			else if (g.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour mb && Updates(c.GetType())) updaters.Add(mb);
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
			var blanks = c.blanks;
			c.blanks = null;
			if (blanks != null) foreach (var x in blanks) if (x.go.activeInHierarchy) Wake(x);
		}

		internal static void RefreshActive(GameObject g)
		{
			bool now = g.activeInHierarchy;
			if (now != g.lastActive)
			{
				g.lastActive = now;
				foreach (var c in g.comps.ToArray())
				{
					if (c.destroyed || g.activeInHierarchy != now) continue;
					if (now) { if (!c.awoken) Wake(c); else if (c is Behaviour b && b.enabled) Call(c, "OnEnable"); }
					else
					{
						if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
						if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
					}
				}
				if (now && g.events != null) foreach (var (m, d) in g.events) timed.Add(new Timed { target = g, method = m, due = Time.time + d });
			}
			foreach (var ch in g.transform.children.ToArray()) RefreshActive(ch.gameObject);
		}

		internal static void PlayEvents(GameObject g)
		{
			for (var t = g.transform; t != null; t = t.parent)
				if (t.gameObject.events != null)
				{
					foreach (var (m, d) in t.gameObject.events) timed.Add(new Timed { target = t.gameObject, method = m, due = Time.time + d });
					return;
				}
		}

		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (var x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
		}

		static bool Fillable(Type t) => t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);

		// plain values and art as the scene's inspector holds them: strings "", blank assets, arrays with blank elements, lists empty
		static bool Asset(Type t) => typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract;
		static object BlankValue(Type t, string name)
		{
			if (t == typeof(string)) return "";
			if (!Asset(t)) return null;
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		// where a component's inspector values are listed: under `parent/object` (and `grandparent/parent/object`, ...), the type's name, the object's own
		static List<string> ValueKeys(Component c)
		{
			var keys = new List<string>();
			string path = c.gameObject.name;
			for (var t = c.transform.parent; t != null; t = t.parent) keys.Add(path = t.name + "/" + path);
			keys.Add(c.GetType().Name);
			keys.Add(c.gameObject.name);
			return keys;
		}

		static void FillValues(Component c, int depth)
		{
			var keys = ValueKeys(c);
			foreach (var f in Fields(c.GetType()))
			{
				Type ft = f.FieldType;
				string set = Serialized(f) ? keys.SelectMany(k => Resources.Listed(k) ?? new List<string>()).FirstOrDefault(x => x.StartsWith(f.Name + "=")) : null; // a value the scene's inspector holds
				if (set == f.Name + "=#") set = "=" + c.gameObject.name.Substring(c.gameObject.name.LastIndexOf(' ') + 1); // a row's own number, e.g. JewelryPurchaseInfo: list_idx=# ("Jry_Purch_Info 3")
				if (set != null) { string v = set.Substring(set.IndexOf('=') + 1); f.SetValue(c, Fillable(ft) ? Above(c, v, ft) : ft.IsArray && Fillable(ft.GetElementType()) ? Below(c, v.Split(';'), ft.GetElementType()) : ft.IsEnum ? Enum.Parse(ft, v) : Convert.ChangeType(v, ft, System.Globalization.CultureInfo.InvariantCulture)); continue; }
				if (!Serialized(f) || f.DeclaringType.Assembly == typeof(Engine).Assembly || f.GetValue(c) != null) continue;
				// Unity leaves an unset serialized asset field null; here it gets a blank asset
				// named after the field.
				if (ft == typeof(string) || Asset(ft)) f.SetValue(c, BlankValue(ft, f.Name));
				else if (ft.IsArray && ft.GetArrayRank() == 1 && (Asset(ft.GetElementType()) || !typeof(Object).IsAssignableFrom(ft.GetElementType())))
				{
					// Unity leaves an unset serialized array empty. Here it gets ValueArraySize
					// (261) elements on a top-level component, or DeepArraySize (5) deeper. String
					// elements become "", asset elements become blanks named after the field and
					// index, and other elements stay at their default.
					var a = Array.CreateInstance(ft.GetElementType(), depth == 0 ? ValueArraySize : DeepArraySize); // e.g. GameManager.vector3_Sword[sword lv ≤ 260]
					for (int i = 0; i < a.Length; i++) a.SetValue(BlankValue(ft.GetElementType(), f.Name + " " + i), i);
					f.SetValue(c, a);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
			}
		}

		// an object value names the holder's own object or one of its parents, e.g. a popup's close button: getObject=the popup (a prefab's root by the prefab's name)
		static Object Above(Component c, string name, Type t)
		{
			for (var x = c.transform; x != null; x = x.parent)
				if (x.name == name) return t == typeof(GameObject) ? x.gameObject : x.GetComponent(t);
			return null;
		}

		// a list of objects names the holder's children, `;` between names, e.g. a popup's timer's buttons (bMngList=Button-box-0;Button-box-1)
		static Array Below(Component c, string[] names, Type t)
		{
			var a = Array.CreateInstance(t, names.Length);
			var all = InChildren(c.go, typeof(Transform), true).Select(x => x.gameObject).ToList();
			for (int i = 0; i < names.Length; i++) a.SetValue(all.FirstOrDefault(x => x.name == names[i]) is GameObject g ? t == typeof(GameObject) ? g : g.GetComponent(t) : null, i);
			return a;
		}

		static void Fill(Component c, int depth)
		{
			Type ct = c.GetType();
			FillValues(c, depth);
			if (depth >= MaxDepth || !filling.Add(ct)) return;
			try
			{
				var listed = Resources.Listed(ct.Name);
				foreach (var f in Fields(ct))
				{
					if (!Serialized(f) || (listed != null && listed.Contains("-" + f.Name))) continue;
					Type ft = f.FieldType;
					string name = listed?.FirstOrDefault(x => x.StartsWith(f.Name + "~"))?.Substring(f.Name.Length + 1) ?? f.Name; // `field~other`: on the objects of field other (e.g. a bar's timer on the bar)
					bool hide = listed?.Contains("!" + f.Name + "*") == true; // `!field*`: its objects start inactive
					if (Fillable(ft) && !(Object)f.GetValue(c))
					{
						// Unity leaves an unset object field null. Here it gets a blank child
						// object named after the field, or the listed child of that name, nested
						// up to MaxDepth levels.
						var v = Blank(c, ft, name, depth, true);
						if (hide) (v as GameObject ?? (v as Component)?.gameObject)?.SetActive(false);
						if (v != null) f.SetValue(c, v);
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1 && Fillable(ft.GetElementType()))
					{
						var a = (Array)f.GetValue(c);
						// An unset or empty array of objects gets blank children: the listed
						// count, else ArraySize (40) on top-level components or DeepArraySize (5)
						// deeper. Null elements of an existing array are filled too; Unity leaves
						// all of these empty or null.
						if (a == null || a.Length == 0) { a = Array.CreateInstance(ft.GetElementType(), (Resources.Listed(c.gameObject.name)?.FirstOrDefault(x => x.StartsWith(f.Name + "*")) ?? listed?.FirstOrDefault(x => x.StartsWith(f.Name + "*"))) is string m ? int.Parse(m.Substring(f.Name.Length + 1)) : depth == 0 ? ArraySize : DeepArraySize); f.SetValue(c, a); } // a scene's count, e.g. SwordHoleAddTap: lab_mk_lack*6 (or under the object's own name)
						for (int i = 0; i < a.Length; i++)
							if (!(Object)a.GetValue(i))
							{
								var v = Blank(c, ft.GetElementType(), name + " " + i, depth, false);
								a.SetValue(v, i);
								if (hide) (v as GameObject ?? (v as Component)?.gameObject)?.SetActive(false);
							}
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]) && listed?.FirstOrDefault(x => x.StartsWith(f.Name + "*")) is string n && f.GetValue(c) is System.Collections.IList l && l.Count == 0)
						for (int i = 0; i < int.Parse(n.Substring(f.Name.Length + 1)); i++) l.Add(Blank(c, ft.GetGenericArguments()[0], f.Name + " " + i, depth, false)); // a scene's list of rows, e.g. CostumeTapInfo: cost_object_info*58
				}
			}
			finally { filling.Remove(ct); }
		}

		static Object Blank(Component owner, Type t, string name, int depth, bool reuse)
		{
			if (t != typeof(GameObject) && t != typeof(Transform))
			{
				// a list row's objects are the row's own, and so are those of a type the owner holds in several fields, and its buttons (OnClick/OnPress)
				bool own = owner.GetType().BaseType.Name == "cUIScrollListBase" || Fields(owner.GetType()).Count(f => f.FieldType == t && Serialized(f)) > 1
					|| t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(m => m.Name == "OnClick" || m.Name == "OnPress");
				// A script-type field that isn't counted as the owner's own is pointed at the
				// first live component of that type anywhere in the scene, where Unity would leave
				// it null.
				if (reuse && !own && typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly)
					foreach (var g in AllObjects()) foreach (var x in g.comps) if (t.IsInstanceOfType(x) && !x.destroyed) return x; // also the manager being filled
				if (filling.Contains(t)) return null;
			}
			// the owner's type listed in prefabs.txt: its listed child of that name is the field's object
			var child = Resources.Listed(owner.GetType().Name) == null ? null : InChildren(owner.go, typeof(Transform), true).Select(x => x.gameObject).FirstOrDefault(x => x.name == name);
			if (child == null) { child = new GameObject(name); child.transform.SetParent(owner.transform, false); }
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.transform;
			return AddComponent(child, t, depth + 1, owner);
		}

		// ---- destroy
		internal static void Destroy(Object o, float t)
		{
			if (!o) return;
			if (t > 0) timed.Add(new Timed { target = o, due = Time.time + t });
			else if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				var all = InChildren(g, typeof(Component), true).ToList();
				foreach (var c in all) if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy && !c.destroyed) Call(c, "OnDisable");
				foreach (var c in all) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
				foreach (var c in all) Forget(c);
				foreach (var x in all.Select(c => c.go).Distinct()) x.destroyed = true;
				var p = g.transform._parent;
				if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
			}
			else if (o is Component c && c is not Transform)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.go != null && c.go.activeInHierarchy) Call(c, "OnDisable");
				if (c.awoken) Call(c, "OnDestroy");
				Forget(c);
				c.go?.comps.Remove(c);
			}
			else if (o is not Component) o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) { invokes.RemoveAll(i => i.mb == mb); StopCoroutines(mb, x => true); }
		}

		// ---- Invoke
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
			invokes.Add(new Inv { mb = mb, method = method, due = Time.time + Math.Max(0, time), rate = rate });
		internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.mb == mb && (method == null || i.method == method));

		static void TickInvokes()
		{
			foreach (var i in invokes.OrderBy(i => i.due).ToList())
			{
				for (int n = 0; n < 1000 && i.due <= Time.time && invokes.Contains(i); n++)
				{
					if (i.mb.destroyed) { invokes.Remove(i); break; }
					if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
					if (!Invoke(i.mb, FindMethod(i.mb.GetType(), i.method, 0), null))
						Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.method + " couldn't be called.");
					if (i.rate <= 0) break;
				}
			}
		}

		static void TickTimed()
		{
			foreach (var t in timed.ToList())
			{
				if (t.due > Time.time) continue;
				timed.Remove(t);
				if (t.method == null) Destroy(t.target, 0);
				else if (t.target is GameObject g && g.activeInHierarchy) Send(g, t.method, null, false);
			}
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string method)
		{
			if (e == null) return null;
			if (mb.go != null && !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, method = method };
			co.stack.Push(e);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.ToList()) if (c.owner == mb && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void TickCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done) continue;
				var o = co.owner;
				if (o.destroyed || (o.go != null && !o.go.activeInHierarchy)) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co)) Advance(co);
			}
		}

		/// <summary>
		/// Any other yielded value, null included, resumes on the next frame; Unity's end-of-frame
		/// and fixed-update waits can resume within the same frame.
		/// </summary>
		static bool Ready(Coroutine co) => co.wait switch
		{
			WaitForSeconds w => Time.time >= co.until,
			WaitForSecondsRealtime w => Time.realtimeSinceStartup >= co.until,
			Coroutine c => c.done,
			WWW w => w.isDone,
			AsyncOperation a => a.isDone,
			_ => Time.frameCount > co.frame,
		};

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; coroutines.Remove(co); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				var cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = cur;
				co.frame = Time.frameCount;
				if (cur is WaitForSeconds w) co.until = Time.time + w.seconds;
				else if (cur is WaitForSecondsRealtime r) co.until = Time.realtimeSinceStartup + r.seconds;
				return;
			}
		}

		// ---- Instantiate
		internal static Object Clone(Object original, Transform parent, Vector3? pos = null, Quaternion? rot = null)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component c && c is not Transform) CopyFields(c, (Component)kv.Value, map);
			// The position is set while the clone has no parent, and the SetParent below keeps
			// local values. With a parent, the clone therefore ends up offset by the parent's
			// transform, while Unity keeps the given world position.
			if (pos != null) root.transform.position = pos.Value;
			if (rot != null) root.transform.rotation = rot.Value;
			root.template = false;
			roots.Add(root);
			if (parent != null) root.transform.SetParent(parent, false); else RefreshActive(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { selfActive = s.selfActive, tag = s.tag, layer = s.layer, template = true, lastActive = false, events = s.events };
			roots.Remove(g);
			map[s] = g;
			map[s.transform] = g.transform;
			var t = g.transform;
			t.localPosition = s.transform.localPosition; t.localScale = s.transform.localScale; t.localEulerAngles = s.transform.localEulerAngles;
			foreach (var c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (Exception e) { Report(e); continue; }
				n.go = g;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (var ch in s.transform.children)
			{
				if (ch.destroyed) continue;
				var cg = CopyTree(ch.gameObject, map);
				cg.template = false;
				cg.transform._parent = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Behaviour sb) ((Behaviour)d).enabled = sb.enabled;
			foreach (var f in Fields(s.GetType()))
			{
				bool stub = f.DeclaringType.Assembly == typeof(Engine).Assembly;
				if (f.IsStatic || f.IsLiteral || (!stub && !(Serialized(f) && SerializableType(f.FieldType)))) continue;
				f.SetValue(d, Remap(f.GetValue(s), map));
			}
		}

		static bool SerializableType(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
			|| t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) if (c.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) c.SetValue(ne, i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) c.Add(e is Object eo && map.TryGetValue(eo, out var ne) ? ne : e);
				return c;
			}
			if (v is ICollection && v.GetType().Namespace == "System.Collections.Generic")
				try { return Activator.CreateInstance(v.GetType(), v); } catch { }
			// Other values, including instances of a [Serializable] class and such instances
			// inside the shallow array copies above, are shared by reference between original and
			// clone; Unity gives the clone its own copy.
			return v;
		}
	}
}
