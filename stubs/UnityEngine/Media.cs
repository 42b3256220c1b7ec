// A stand-in for the Unity engine: sound sources that record what they play, animations along position keys,
// particle systems and WWW reading local files and web addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool mute;
		public AudioClip clip;
		public float time;
		public bool loop;

		public void Play()
		{
			if (clip != null) Host.played.Add(name + ": " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Host.played.Add(name + ": " + clip.name);
		}
	}

	// the keys are positions spread evenly over the clip's length
	public class AnimationClip : Object
	{
		public float length;
		public Vector3[] keys;

		public AnimationClip(string name, float length, params Vector3[] keys)
		{
			this.name = name;
			this.length = length;
			this.keys = keys;
		}

		internal Vector3 Sample(float time)
		{
			if (keys.Length == 1 || length <= 0) return keys[0];
			float f = Mathf.Clamp01(time / length) * (keys.Length - 1);
			int i = System.Math.Min((int)f, keys.Length - 2);
			return Vector3.Lerp(keys[i], keys[i + 1], f - i);
		}
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		internal AnimationClip clip;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.clip = clip;
			states[newName] = s;
		}

		public void Play(string animation)
		{
			foreach (AnimationState s in states.Values) s.playing = false;
			// An unknown name throws here, while Unity's Play returns false.
			states[animation].playing = true;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		// a playing state moves on by its speed, moves its object and stops at the end of its clip
		internal void Step(float deltaTime)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += s.speed * deltaTime;
				if (s.clip.keys.Length > 0) transform.localPosition = s.clip.Sample(s.time);
				if (s.time >= s.clip.length)
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing here; Unity removes the system's live particles.
		/// </summary>
		public void Clear(bool withChildren) { }
	}

	// http:// addresses are fetched, file:// addresses and plain paths read from disk, at once
	public class WWW
	{
		public bool isDone = true;
		public string text = "";
		public Texture texture;
		public string error;

		public WWW(string url)
		{
			if (url.StartsWith("http://"))
			{
				try
				{
					using (HttpClient client = new HttpClient())
					using (HttpResponseMessage response = client.GetAsync(url).Result)
					{
						if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + ": " + url; return; }
						text = response.Content.ReadAsStringAsync().Result;
						texture = new Texture(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath));
					}
				}
				catch (Exception e) { error = e.Message; }
				return;
			}
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path))
			{
				text = File.ReadAllText(path);
				texture = new Texture(Path.GetFileNameWithoutExtension(path));
			}
			else
			{
				error = "not found: " + url;
			}
		}
	}
}
