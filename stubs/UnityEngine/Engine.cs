// Stand-in for the Unity engine: the player loop (frames, messages, coroutines, Invoke, Destroy, scenes, assets,
// triggers) and UnityEngine.Engine, the host's handle (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- host API ----
		public static float FrameTime = 1f / 30f;
		public static List<string> Logs = new List<string>();
		public static Action<string> OnLog;
		public static List<GUIDrawCall> DrawCalls { get { return GUI.DrawCalls; } }
		public static string DataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityStandIn");

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterAsset(string path, Func<Object> build) { assets[path] = build; }
		public static void LoadScene(string name) { LoadLevel(name); }
		public static void Step(float seconds) { for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame(); }
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			// Only one touch is modelled: each call replaces the whole list with finger 0 and
			// tapCount 1, and deltaPosition is measured from the previous touch's position.
			// Unity's Input.touches can hold several fingers, each with its own tap count.
			var d = Input.touchList.Count > 0 ? position - Input.touchList[0].position : Vector2.zero;
			Input.touchList.Clear();
			Input.touchList.Add(new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = d, tapCount = 1 });
		}
		public static void ClearTouches() { Input.touchList.Clear(); }
		public static void SetMouse(Vector3 position, bool buttonDown)
		{
			Input.mousePos = position;
			if (buttonDown && !Input.mouseHeld) Input.mouseDown = true;
			if (!buttonDown && Input.mouseHeld) Input.mouseUp = true;
			Input.mouseHeld = buttonDown;
		}
		public static void PressKey(string key) { Input.keys.Add(key.ToLowerInvariant()); }
		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); comps.Clear(); built.Clear(); placeholders.Clear(); pairs.Clear();
			routines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = null; level = "";
			time = fixedTime = unscaledTime = 0; dt = 0; timeScale = 1; fixedDelta = 0.02f; frameCount = 0;
			inFixed = inFrame = false; defer = assetMode = 0;
			Input.touchList.Clear(); Input.keys.Clear(); Input.mouseDown = Input.mouseUp = Input.mouseHeld = false; Input.mousePos = Vector3.zero;
			Logs.Clear(); GUI.DrawCalls.Clear(); Random.seed = 1; RenderTexture.active = null;
		}

		// ---- state ----
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> built = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<(int, int), (Collider a, Collider b)> pairs = new Dictionary<(int, int), (Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static double time, fixedTime, unscaledTime;
		internal static float dt, timeScale = 1, fixedDelta = 0.02f;
		internal static int frameCount, defer, assetMode;
		internal static bool inFixed, inFrame;
		internal static string level = "", pendingLevel;

		internal static void Log(string s) { Logs.Add(s); Console.WriteLine(s); OnLog?.Invoke(s); }

		// ---- frame ----
		static void Frame()
		{
			inFrame = true;
			try {
				frameCount++; unscaledTime += FrameTime; dt = FrameTime * timeScale; time += dt;
				Starts();
				while (fixedTime + fixedDelta <= time + 1e-6) {
					fixedTime += fixedDelta; inFixed = true;
					Phase("FixedUpdate"); PhysicsStep(); Resume(FIXED);
					inFixed = false;
				}
				Starts();
				Phase("Update"); RunInvokes(); Resume(NEXT);
				Phase("LateUpdate");
				// OnGUI is called once per frame here, with the draw calls cleared just before.
				// Unity calls OnGUI several times per frame, once per GUI event such as layout and
				// repaint.
				GUI.DrawCalls.Clear(); Phase("OnGUI");
				Resume(END);
				var due = destroys.FindAll(d => d.due <= time);
				destroys.RemoveAll(d => d.due <= time);
				foreach (var d in due) DestroyNow(d.o);
				if (pendingLevel != null) { var n = pendingLevel; pendingLevel = null; DoLoad(n); }
				for (int i = Input.touchList.Count - 1; i >= 0; i--) {
					var t = Input.touchList[i];
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Input.touchList.RemoveAt(i);
					else if (t.phase == TouchPhase.Began) { t.phase = TouchPhase.Stationary; Input.touchList[i] = t; }
				}
				Input.keys.Clear(); Input.mouseDown = Input.mouseUp = false;
			} finally { inFrame = inFixed = false; }
		}
		static bool Live(Component c) { return !c.destroyed && !c.go.asset && c.go.activeInHierarchy; }
		static void Starts()
		{
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && !m.started && m.awoken && m.enabled && Live(m)) { m.started = true; Call(m, "Start", null); }
		}
		static void Phase(string msg)
		{
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && m.started && m.enabled && Live(m)) Call(m, msg, null);
		}

		// ---- messages ----
		static MethodInfo Method(Type t, string name, bool arg)
		{
			if (!methods.TryGetValue((t, name), out var ms)) {
				var l = new List<MethodInfo>();
				for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
					foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) l.Add(m);
				methods[(t, name)] = ms = l.ToArray();
			}
			foreach (var m in ms) if ((m.GetParameters().Length == 1) == arg) return m;
			return ms.Length > 0 ? ms[0] : null;
		}
		// Calls a message method by name on a script (private and inherited ones too); false when it has none.
		internal static bool Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour mb)) return false;
			var m = Method(c.GetType(), name, arg != null);
			if (m == null) return false;
			try {
				object[] args = null;
				var ps = m.GetParameters();
				if (ps.Length == 1) {
					var pt = ps[0].ParameterType;
					if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible) arg = pt.IsEnum ? Enum.Parse(pt, arg.ToString()) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
					else if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
					args = new[] { arg };
				}
				if (m.Invoke(c, args) is IEnumerator e) mb.StartCoroutine(e);
			} catch (Exception e) { LogException(e); }
			return true;
		}
		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		internal static void Send(GameObject g, string name, object arg, SendMessageOptions o)
		{
			bool any = false;
			foreach (var c in g.comps.ToArray()) if (!c.destroyed) any |= Call(c, name, arg);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- life cycle ----
		internal static Component AddRaw(GameObject g, Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = g; g.comps.Add(c); comps.Add(c);
			return c;
		}
		internal static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || defer > 0 || c.go.asset) return;
			c.awoken = true;
			Call(c, "Awake", null);
		}
		internal static void WakeTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (g.activeInHierarchy) Wake(c);
			foreach (var k in g.tr.kids.ToArray()) if (k.go.active) WakeTree(k.go);
		}
		internal static void Destroy(Object o, float t) { if (!ReferenceEquals(o, null)) destroys.Add((o, t <= 0 ? -1 : time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject g) {
				foreach (var k in g.tr.kids.ToArray()) DestroyNow(k.go);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.destroyed = true;
				if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
				objects.Remove(g);
			} else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (o is Component c) { Kill(c); c.go.comps.Remove(c); }
			else o.destroyed = true;
		}
		static void Kill(Component c)
		{
			// Only OnDestroy is sent, and only to components that received Awake. Unity also sends
			// OnDisable before OnDestroy to enabled behaviours on active objects.
			if (c.awoken) Call(c, "OnDestroy", null);
			c.destroyed = true;
			comps.Remove(c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
		{
			if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = o as GameObject ?? (o as Component)?.go;
			if (src == null) { var copy = o.Copy(); copy.name = o.name + "(Clone)"; return copy; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneGO(src, null, map);
			foreach (var kv in map) if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			root.tr.lp = place ? pos : src.tr.position;
			root.tr.lr = place ? rot : src.tr.rotation;
			if (!root.asset && defer == 0 && root.active) WakeTree(root);
			return o is GameObject ? root : (Object)map[o];
		}
		static GameObject CloneGO(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(s.name);
			if (s.tr is RectTransform) g.AddComponent<RectTransform>();
			g.tag = s.tag; g.layer = s.layer; g.active = s.active;
			map[s] = g; map[s.tr] = g.tr;
			g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
			if (parent != null) { g.tr.par = parent; parent.kids.Add(g.tr); }
			foreach (var c in s.comps) if (!(c is Transform) && !c.destroyed) map[c] = AddRaw(g, c.GetType());
			foreach (var k in s.tr.kids) CloneGO(k.go, g.tr, map);
			return g;
		}
		static void CopyFields(Component s, Component d, Dictionary<object, object> map)
		{
			for (var t = s.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Remap(f.GetValue(s), map));
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a) {
				var b = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (v != null && v.GetType().IsGenericType && v is IList l) { var n = (IList)Activator.CreateInstance(v.GetType()); foreach (var x in l) n.Add(Remap(x, map)); return n; }
			if (v != null && v.GetType().IsGenericType && v is IDictionary dc) { var n = (IDictionary)Activator.CreateInstance(v.GetType()); foreach (DictionaryEntry e in dc) n[e.Key] = e.Value; return n; }
			return v;
		}

		// ---- scenes and assets ----
		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			if (inFrame) pendingLevel = name; else DoLoad(name);
		}
		static void DoLoad(string name)
		{
			foreach (var g in objects.ToArray()) if (!g.asset && !g.keep && g.tr.par == null) DestroyNow(g);
			level = name;
			defer++;
			try { scenes[name](); } finally { defer--; }
			if (defer == 0) foreach (var c in comps.ToArray()) if (!c.awoken && Live(c)) Wake(c);
		}
		internal static Object Load(string path, Type type)
		{
			Object o;
			if (assets.TryGetValue(path, out var build)) {
				if (!built.TryGetValue(path, out o) || o == null) {
					assetMode++;
					try { o = build(); } finally { assetMode--; }
					built[path] = o;
				}
			} else if (!placeholders.TryGetValue(path + "|" + type, out o) || o == null) {
				// A path with no registered builder still yields an object: a placeholder named
				// after the text after the last slash, cached per path and requested type. Unity's
				// Resources.Load returns null when no asset exists at the path.
				string n = path.Substring(path.LastIndexOf('/') + 1);
				assetMode++;
				try {
					if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(n, type);
					else if (type == typeof(Object) || type == typeof(GameObject)) o = new GameObject(n);
					else { o = (Object)Activator.CreateInstance(type, true); o.name = n; }
				} finally { assetMode--; }
				placeholders[path + "|" + type] = o;
			}
			if (type.IsInstanceOfType(o)) return o;
			return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
		}

		// ---- coroutines ----
		internal class Routine { public MonoBehaviour mb; public IEnumerator first; public Stack<IEnumerator> st = new Stack<IEnumerator>(); public int kind, frame; public double until; public Coroutine wait; public bool done; }
		const int NEXT = 0, FIXED = 1, END = 2;
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
		{
			if (e == null) return null;
			if (!mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			var r = new Routine { mb = mb, first = e };
			r.st.Push(e);
			routines.Add(r);
			Advance(r);
			return new Coroutine { r = r };
		}
		static void Advance(Routine r)
		{
			r.wait = null;
			while (!r.done) {
				var it = r.st.Peek();
				bool more;
				try { more = it.MoveNext(); } catch (Exception e) { LogException(e); r.done = true; return; }
				if (!more) { r.st.Pop(); if (r.st.Count == 0) r.done = true; continue; }
				object y = it.Current;
				if (y is IEnumerator sub) { r.st.Push(sub); continue; }
				r.frame = frameCount; r.until = 0; r.kind = NEXT;
				if (y is Coroutine c) r.wait = c;
				else if (y is WaitForSeconds w) r.until = time + w.seconds;
				else if (y is WaitForFixedUpdate) r.kind = FIXED;
				else if (y is WaitForEndOfFrame) r.kind = END;
				return;
			}
		}
		static void Resume(int kind)
		{
			foreach (var r in routines.ToArray()) {
				if (r.done) continue;
				if (!Object.Alive(r.mb) || !r.mb.go.activeInHierarchy) { r.done = true; continue; }
				if (r.wait != null ? kind == NEXT && r.wait.r.done : r.kind == kind && (kind != NEXT || (frameCount > r.frame && time >= r.until))) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		// ---- Invoke ----
		internal class Inv { public MonoBehaviour mb; public string name; public double due; public float rate; public bool done; }
		internal static void AddInvoke(MonoBehaviour mb, string name, float t, float rate) { invokes.Add(new Inv { mb = mb, name = name, due = time + t, rate = rate }); }
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray()) {
				if (i.done || i.due > time) continue;
				if (!Object.Alive(i.mb)) { i.done = true; continue; }
				if (i.rate < 0) i.done = true; else i.due = Math.Max(i.due + i.rate, time + 1e-6);
				if (!Call(i.mb, i.name, null)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.done);
		}

		// ---- physics ----
		static void PhysicsStep()
		{
			foreach (var c in comps.ToArray())
				if (c is Rigidbody r && Live(r) && !r.isKinematic && r.velocity != Vector3.zero) r.transform.position += r.velocity * fixedDelta;
			var cols = Physics.Live();
			var bodies = cols.ConvertAll(c => c.attachedRigidbody);
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					// Only pairs with at least one trigger are tracked, so non-trigger contacts
					// never produce the OnCollision messages Unity sends. A trigger pair also
					// counts when neither collider has a Rigidbody, whereas Unity sends trigger
					// messages only if at least one of the two has one.
					if ((a.isTrigger || b.isTrigger) && a.go != b.go && (bodies[i] == null || !ReferenceEquals(bodies[i], bodies[j])) && Physics.Overlap(a, b))
						now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b);
				}
			foreach (var kv in pairs) if (!now.ContainsKey(kv.Key)) SendPair(kv.Value, "OnTriggerExit");
			var old = pairs;
			pairs = now;
			foreach (var kv in now) SendPair(kv.Value, old.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter");
		}
		static void SendPair((Collider a, Collider b) p, string m)
		{
			if (!p.a.go.destroyed && p.a.go.activeInHierarchy) Send(p.a.go, m, p.b, SendMessageOptions.DontRequireReceiver);
			if (!p.b.go.destroyed && p.b.go.activeInHierarchy) Send(p.b.go, m, p.a, SendMessageOptions.DontRequireReceiver);
		}
		internal static bool IsLive(Component c) { return Live(c); }
	}
}
