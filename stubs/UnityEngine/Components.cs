// Stand-in for the Unity engine: built-in components and assets (camera, animator, audio, physics bodies, renderers,
// textures, particles, canvas group). They keep state; nothing is drawn, played or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public RenderTexture targetTexture;
		public float[] layerCullDistances = new float[32];
		public static Camera main
		{
			get {
				foreach (var c in Engine.comps)
					if (c is Camera cam && cam.enabled && Engine.IsLive(cam) && cam.go.tag == "MainCamera") return cam;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public void Render() { }
		/// <summary>
		/// ScreenPointToRay and WorldToScreenPoint here always use a perspective projection built
		/// from fieldOfView, even when orthographic is set. Unity gives parallel rays and a flat
		/// projection for an orthographic camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			var d = new Vector3((position.x / Screen.width * 2 - 1) * t * aspect, (position.y / Screen.height * 2 - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = l.z == 0 ? 1e-6f : l.z;
			return new Vector3((l.x / (z * t * aspect) + 1) * 0.5f * Screen.width, (l.y / (z * t) + 1) * 0.5f * Screen.height, l.z);
		}
	}

	// Plays no clips: a store of the controller's parameters (triggers are bools that stay set).
	public sealed class Animator : Behaviour
	{
		Dictionary<string, object> p = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetBool(string name, bool value) { p[name] = value; }
		public bool GetBool(string name) { return p.TryGetValue(name, out var v) && v is bool b && b; }
		public void SetFloat(string name, float value) { p[name] = value; }
		public float GetFloat(string name) { return p.TryGetValue(name, out var v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { p[name] = value; }
		public int GetInteger(string name) { return p.TryGetValue(name, out var v) && v is int i ? i : 0; }
		public void SetTrigger(string name) { p[name] = true; }
		public void ResetTrigger(string name) { p[name] = false; }
	}

	public sealed class AudioClip : Object { public float length; }
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop;
		bool playing;
		/// <summary>
		/// Here isPlaying stays true from Play until Stop or Pause, whatever the clip's length or
		/// loop setting. In Unity it turns false when a clip that does not loop reaches its end.
		/// </summary>
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}
	public sealed class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}
	public sealed class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class Renderer : Component { public bool enabled = true; public Material material, sharedMaterial; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Material : Object { public Color color = Color.white; public Texture mainTexture; }
	public sealed class Sprite : Object { }

	public class Texture : Object { public virtual int width { get; set; } public virtual int height { get; set; } }
	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}
	public sealed class Texture2D : Texture
	{
		Color[] px;
		TextureFormat format;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; px = new Color[width * height]; }
		/// <summary>
		/// Here an x or y outside the texture reads a pixel from another row or throws. Unity
		/// clamps or repeats such coordinates according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return px[y * width + x]; }
		public void SetPixel(int x, int y, Color c) { px[y * width + x] = c; }
		public void Apply() { }
		// The "screen" holds nothing drawn: read pixels are black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) px[(destY + y) * width + destX + x] = Color.black;
		}
		public byte[] EncodeToPNG()
		{
			int ch = format == TextureFormat.RGB24 ? 3 : 4;
			var raw = new byte[(width * ch + 1) * height];
			int i = 0;
			for (int y = height - 1; y >= 0; y--) {
				raw[i++] = 0;
				for (int x = 0; x < width; x++) {
					var c = px[y * width + x];
					raw[i++] = B(c.r); raw[i++] = B(c.g); raw[i++] = B(c.b);
					if (ch == 4) raw[i++] = B(c.a);
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal)) zs.Write(raw, 0, raw.Length);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var hdr = new byte[13];
			BE(hdr, 0, width); BE(hdr, 4, height); hdr[8] = 8; hdr[9] = (byte)(ch == 3 ? 2 : 6);
			Chunk(png, "IHDR", hdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte B(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255); }
		static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BE(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			BE(b, 8 + data.Length, (int)~c);
			s.Write(b, 0, b.Length);
		}
	}

	// Alive from its first Play (or, with playOnAwake, from the first question) for `duration` seconds unless it loops.
	public sealed class ParticleSystem : Component
	{
		public bool loop, playOnAwake = true, enableEmission = true;
		public float duration = 5f;
		double start = -1;
		bool stopped;
		public bool isPlaying { get { return IsAlive(); } }
		public void Play() { start = Engine.time; stopped = false; }
		public void Stop() { stopped = true; }
		public bool IsAlive()
		{
			if (stopped) return false;
			if (start < 0) { if (!playOnAwake) return false; start = Engine.time; }
			return loop || Engine.time - start < duration;
		}
	}
	public class ParticleEmitter : Component { public bool enabled = true, emit = true; }
	public sealed class EllipsoidParticleEmitter : ParticleEmitter { }

	public class GUIElement : Behaviour { }
	public sealed class GUITexture : GUIElement { public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f); public Texture texture; }

	public sealed class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; }

	public sealed class CanvasGroup : Component { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
}
