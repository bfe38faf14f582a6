// Stand-in for Unity's built-in components (blank scene): Animation, Renderer, Collider, Camera, ParticleAnimator, AudioSource keep their state; nothing is drawn or played.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		public float length { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationClip clip { get; set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		float startTime;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name gets a new state here; Unity returns null for it.
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}

		bool Running(AnimationState s)
		{
			if (s == null || s != current) return false;
			var mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
			return s.speed != 0 && (Time.time - startTime) * System.Math.Abs(s.speed) < s.length;
		}

		public bool isPlaying => Running(current);
		public bool IsPlaying(string name) => current != null && current.name == name && Running(current);

		public bool Play() => Play(clip != null ? clip.name : "default");
		/// <summary>
		/// Returns true even when no clip has that name; Unity returns false then.
		/// </summary>
		public bool Play(string name)
		{
			current = this[name];
			current.enabled = true;
			current.time = 0;
			startTime = Time.time;
			if (gameObject != null) { Engine.PlayEvents(gameObject); ClipEvents(name); }
			return true;
		}

		// the clip's events (prefabs.txt `<clip> @ Method[(arg)] delay`) reach the script the animation belongs to: the first up its objects with that method
		void ClipEvents(string clip)
		{
			foreach (var (ev, delay) in Resources.Events(clip) ?? new List<(string, float)>())
			{
				string m = ev.Split('(')[0], arg = ev.Contains('(') ? ev.Split('(', ')')[1] : null;
				MonoBehaviour c = null;
				// Unity calls an event only on the Animation's own object; here the nearest object
				// up the parents that has a matching script gets it.
				for (var t = transform; t != null && c == null; t = t.parent)
					c = System.Array.Find(t.gameObject.GetComponents<MonoBehaviour>(), x => Engine.FindMethod(x.GetType(), m, arg == null ? 0 : 1) != null);
				c?.StartCoroutine(ClipEvent(c.gameObject, m, arg, delay));
			}
		}

		static IEnumerator ClipEvent(GameObject g, string m, string arg, float delay)
		{
			yield return new WaitForSeconds(delay);
			Engine.Send(g, m, arg, arg != null);
		}

		public bool Play(string name, PlayMode mode) => Play(name);
		/// <summary>
		/// Both CrossFade forms switch at once; Unity blends into the clip over the fade time.
		/// </summary>
		public void CrossFade(string name) => Play(name);
		public void CrossFade(string name, float fadeLength) => Play(name);
		public void Stop() { if (current != null) current.enabled = false; current = null; }
		public void Stop(string name) { if (current != null && current.name == name) Stop(); }
		public void Rewind() => startTime = Time.time;
		/// <summary>
		/// Does nothing; Unity writes the current state onto the animated object.
		/// </summary>
		public void Sample() { }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Renderer : Component
	{
		Material _material, _shared;
		public bool enabled { get; set; } = true;
		public Material material { get => _material ??= new Material { name = name + " (Instance)" }; set => _material = value; }
		public Material sharedMaterial { get => _shared ??= _material ?? new Material { name = name }; set => _shared = value; }
		public int sortingOrder { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.AllObjects())
					if (g.activeInHierarchy && g.tag == "MainCamera") foreach (var c in g.comps) if (c is Camera cam && !c.destroyed) return cam;
				// With no active camera tagged MainCamera this creates one; Unity returns null.
				var go = new GameObject("Main Camera") { tag = "MainCamera" };
				return go.AddComponent<Camera>();
			}
		}
		public float orthographicSize { get; set; } = 1f;
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / (Screen.height / 2f) * orthographicSize, (p.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x / orthographicSize * (Screen.height / 2f) + Screen.width / 2f, p.y / orthographicSize * (Screen.height / 2f) + Screen.height / 2f, p.z);
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation { get; set; } = { Color.white, Color.white, Color.white, Color.white, Color.white };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}
}
