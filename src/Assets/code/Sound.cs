/*
 * Plays short effects as one-shots on a lazily created shared source, with a cooldown per clip.
 * pauseSound records each clip's last start time in real seconds since startup, and a repeat
 * inside the pause window is dropped. The overloads that take an array pick one entry at random.
 * The SoundBase overloads look the clip up in ControllerSound's table by the enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sound : MonoBehaviour
{
	private const float PAUSE_DEFAULT = 0.05f;

	/// <summary>
	/// Shared level; at 0.1 or below every Play call is dropped rather than played muted.
	/// </summary>
	private static float volume;

	private static Sound _instance;

	private Dictionary<AudioClip, float> pauseSound = new Dictionary<AudioClip, float>();

	private static Sound instance
	{
		get
		{
			if (Sound._instance == null)
			{
				GameObject gameObject = new GameObject("Sound");
				Sound._instance = gameObject.AddComponent<Sound>();
				gameObject.AddComponent<AudioSource>();
			}
			return Sound._instance;
		}
	}

	public static float SetVolume
	{
		set
		{
			if (value <= 1f && value >= 0f)
			{
				Sound.instance.audio.volume = value;
				Sound.volume = value;
			}
		}
	}

	public static float GetVolume
	{
		get
		{
			return Sound.volume;
		}
	}

	public static bool Mute
	{
		set
		{
			Sound.instance.audio.mute = value;
		}
	}

	private void Awake()
	{
		this.useGUILayout = false;
		// Read here and again in Start, because the source's volume can only be set once Start
		// runs, after the AudioSource has been added.
		Sound.volume = Profile.GetFloat(Profile.Keys.VolumeSound, false);
	}

	private void Start()
	{
		Sound.volume = Profile.GetFloat(Profile.Keys.VolumeSound, false);
		this.audio.volume = Sound.volume;
	}

	public static void Play(SoundBase clip)
	{
		// The enum's integer value indexes soundBase, so the enum order must match the clip array
		// set on ControllerSound.
		Sound.Play(ControllerSound._this.soundBase[(int)clip], Sound.PAUSE_DEFAULT);
	}

	public static void Play(SoundBase[] clips)
	{
		Sound.Play(clips[UnityEngine.Random.Range(0, clips.Length)]);
	}

	public static void Play(AudioClip clip)
	{
		Sound.Play(clip, Sound.PAUSE_DEFAULT);
	}

	public static void Play(AudioClip[] clips)
	{
		// Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can be
		// chosen.
		Sound.Play(clips[UnityEngine.Random.Range(0, clips.Length)]);
	}

	public static void Play(AudioClip audio, float pause)
	{
		bool play = false;
		if (Sound.instance.pauseSound.ContainsKey(audio))
		{
			// Example with pause 0.05: after a play at 10.00 s, a call at 10.03 s is dropped and
			// one at 10.06 s plays. Dropped calls don't update the timestamp.
			if (Time.realtimeSinceStartup > Sound.instance.pauseSound[audio] + pause)
			{
				play = true;
				Sound.instance.pauseSound.Remove(audio);
			}
		}
		else
		{
			play = true;
		}
		if (Sound.volume <= 0.1)
		{
			play = false;
		}
		if (play)
		{
			if (!Sound.instance.pauseSound.ContainsKey(audio))
			{
				Sound.instance.pauseSound.Add(audio, Time.realtimeSinceStartup);
			}
			else
			{
				Sound.instance.pauseSound[audio] = Time.realtimeSinceStartup;
			}
			Sound.instance.audio.PlayOneShot(audio);
		}
	}
}
