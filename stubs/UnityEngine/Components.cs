// Stands in for the engine's built-in components that keep state but draw or play nothing: Animator, AudioSource,
// Camera, Light, ParticleSystem, Renderer/MeshRenderer/SpriteRenderer, Canvas.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Built-in components that react when their object turns active or inactive (play on awake).
	internal interface IActivation { void Activated(bool on); }

	// Plays only the clips the scene declares (AddClip): a state that Play starts, a bool or trigger set true, or the
	// default clip when its object turns active; at its end, on the simulated clock, it sends the clip's end event to
	// its object, as an animation event does. Play of another state, Stop or an inactive object cancels it.
	public class Animator : Behaviour, IActivation
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
		string defaultClip, endEvent;
		float endsAt;
		public bool isInitialized => isActiveAndEnabled;
		public void Play(string stateName, int layer, float normalizedTime) { Stop(); Enter(stateName); }
		public void Stop() => endEvent = null;
		public void SetBool(string name, bool value) { parameters[name] = value; if (value) Enter(name); }
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
		public void SetTrigger(string name) { parameters[name] = true; Enter(name); }

		// Not Unity API: the scene's clip, by the state, bool or trigger that plays it.
		public void AddClip(string name, float length, string endEvent, bool isDefault = false)
		{
			clips[name] = (length, endEvent);
			if (isDefault) defaultClip = name;
		}

		void IActivation.Activated(bool on) { Stop(); if (on && defaultClip != null) Enter(defaultClip); }

		void Enter(string name)
		{
			if (!clips.TryGetValue(name, out var clip)) return;
			(endsAt, endEvent) = (Time.time + clip.length, clip.endEvent);
			World.animators.Add(this);
		}

		// Each frame, for the animators that were given a clip: sends the end event once it is due; true when none plays.
		internal bool Ended()
		{
			if (endEvent != null && Alive(this) && isActiveAndEnabled && Time.time >= endsAt)
			{
				string e = endEvent;
				endEvent = null;
				gameObject.SendMessage(e);
			}
			return endEvent == null || !Alive(this);
		}
	}

	// Nothing is heard, and nothing asks whether it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component, IActivation
	{
		float startedAt;
		bool playing;
		float duration = 5f;
		bool loop = true;
		public bool IsAlive() => playing && (loop || Time.time - startedAt < duration);
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() => playing = false;
		void IActivation.Activated(bool on) { if (on) Play(); else Stop(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		// Seen by the main camera: between its near and far planes along z (nothing is projected).
		public bool isVisible
		{
			get
			{
				var cam = Camera.main;
				float dz = cam == null ? 0 : transform.position.z - cam.transform.position.z;
				return enabled && gameObject.activeInHierarchy && (cam == null || dz >= cam.nearClipPlane && dz <= cam.farClipPlane);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}


	public class Canvas : Behaviour { }
}
