// Stand-in for the Unity engine: static services (Time, Debug, Application, Resources, Screen, Input, Physics, GUI),
// yield instructions, enums and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		public static float deltaTime { get { return Engine.inFixed ? Engine.fixedDelta : Engine.dt; } }
		public static float fixedDeltaTime { get { return Engine.fixedDelta; } set { Engine.fixedDelta = value; } }
		public static float fixedTime { get { return (float)Engine.fixedTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + (message ?? "Null")); }
		public static void LogError(object message) { Engine.Log("Error: " + (message ?? "Null")); }
	}

	public static class Application
	{
		static string Dir() { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; }
		public static string dataPath { get { return Dir(); } }
		/// <summary>
		/// Both paths are one folder, created on every read, where Unity gives two separate
		/// folders.
		/// </summary>
		public static string persistentDataPath { get { return Dir(); } }
		public static string loadedLevelName { get { return Engine.level; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Only logs the URL, and Quit only logs too; Unity opens the URL and closes a built
		/// player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Load(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Engine.Load(path, typeof(T)) as T; }
		/// <summary>
		/// Unloads nothing and returns an operation that is already done, with isDone true and
		/// progress 1.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, where Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Input
	{
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static Vector3 mousePos;
		internal static bool mouseDown, mouseUp, mouseHeld;
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Vector3 mousePosition { get { return mousePos; } }
		/// <summary>
		/// Only button 0 is ever reported; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		/// <summary>
		/// Checks the same key set as GetKey, where Unity tells a fresh press apart from a held
		/// key.
		/// </summary>
		public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static List<Collider> Live() { return Engine.comps.FindAll(c => c is Collider k && k.enabled && Engine.IsLive(k)).ConvertAll(c => (Collider)c); }
		/// <summary>
		/// Boxes are taken as aligned to the world axes, so rotation is ignored, and any collider
		/// other than a sphere or a box counts as a unit box; Unity uses oriented shapes.
		/// </summary>
		static void Shape(Collider c, out Vector3 center, out Vector3 half, out float radius)
		{
			var t = c.transform;
			var s = t.lossyScale;
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			if (c is SphereCollider sc) { center = t.TransformPoint(sc.center); radius = sc.radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); half = Vector3.zero; }
			else { var b = c as BoxCollider; center = t.TransformPoint(b != null ? b.center : Vector3.zero); half = Vector3.Scale(b != null ? b.size : Vector3.one, s) * 0.5f; radius = -1; }
		}
		static Vector3 Closest(Vector3 p, Vector3 c, Vector3 h) { return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z)); }
		static bool Touches(Collider c, Vector3 p, float r)
		{
			Shape(c, out var cc, out var h, out var cr);
			return cr >= 0 ? (cc - p).magnitude <= cr + r : (Closest(p, cc, h) - p).magnitude <= r;
		}
		internal static bool Overlap(Collider a, Collider b)
		{
			Shape(a, out var ca, out var ha, out var ra);
			if (ra >= 0) return Touches(b, ca, ra);
			Shape(b, out var cb, out var hb, out var rb);
			if (rb >= 0) return Touches(a, cb, rb);
			return Mathf.Abs(ca.x - cb.x) <= ha.x + hb.x && Mathf.Abs(ca.y - cb.y) <= ha.y + hb.y && Mathf.Abs(ca.z - cb.z) <= ha.z + hb.z;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return Live().FindAll(c => Touches(c, position, radius)).ToArray(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) { return Raycast(origin, direction, out var h, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			var d = direction.normalized;
			float best = maxDistance;
			foreach (var c in Live()) {
				Shape(c, out var cc, out var h, out var r);
				float t;
				if (r >= 0) {
					var m = origin - cc;
					float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r, disc = b * b - q;
					if (q <= 0 || disc < 0) continue;
					t = -b - Mathf.Sqrt(disc);
				} else {
					float tmin = 0, tmax = float.MaxValue;
					bool inside = true, miss = false;
					for (int i = 0; i < 3 && !miss; i++) {
						float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, dv = i == 0 ? d.x : i == 1 ? d.y : d.z;
						float lo = (i == 0 ? cc.x - h.x : i == 1 ? cc.y - h.y : cc.z - h.z), hi = (i == 0 ? cc.x + h.x : i == 1 ? cc.y + h.y : cc.z + h.z);
						if (o < lo || o > hi) inside = false;
						if (Mathf.Abs(dv) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
						float t1 = (lo - o) / dv, t2 = (hi - o) / dv;
						tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
						if (tmin > tmax) miss = true;
					}
					if (miss || inside) continue;
					t = tmin;
				}
				if (t >= 0 && t <= best) { best = t; hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t }; }
			}
			return hitInfo.collider != null;
		}
	}

	public class GUIDrawCall
	{
		public Rect rect; public Texture texture; public ScaleMode scaleMode;
		public override string ToString() { return "DrawTexture " + rect + " " + (texture != null ? texture.name : "null"); }
	}
	public class GUI
	{
		public static readonly List<GUIDrawCall> DrawCalls = new List<GUIDrawCall>();
		/// <summary>
		/// Only records the call in DrawCalls, and nothing is drawn, unlike Unity.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { DrawCalls.Add(new GUIDrawCall { rect = position, texture = image, scaleMode = scaleMode }); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal Engine.Routine r; }
	public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } public float progress { get { return 1f; } } }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
