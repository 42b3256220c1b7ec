/*
 * Plays one looping ambient clip on a lazily created source, starting it at a random position. Its
 * volume follows the music volume setting, with the same mute threshold as Music.
 */
using System;
using UnityEngine;

public class MusicAmbience : MonoBehaviour
{
	private bool playing;

	private static MusicAmbience _instance;

	public static MusicAmbience Instance
	{
		get
		{
			if (MusicAmbience._instance == null)
			{
				// Unlike Music, this object is not marked to survive scene loads. Once Unity
				// destroys it, the null check reports true and a new one is created on next
				// access.
				MusicAmbience._instance = new GameObject("MusicAmbience").AddComponent<MusicAmbience>();
				MusicAmbience._instance.gameObject.AddComponent<AudioSource>();
				MusicAmbience._instance.audio.loop = true;
			}
			return MusicAmbience._instance;
		}
	}

	public float SetVolume
	{
		set
		{
			if (value <= 1f && value >= 0f)
			{
				this.audio.volume = value;
				if (value <= 0.1 && !this.audio.mute)
				{
					this.Mute = true;
				}
				if (value > 0.1 && this.audio.mute)
				{
					this.Mute = false;
				}
			}
		}
	}

	public bool Mute
	{
		set
		{
			this.audio.mute = value;
		}
	}

	public bool Playing
	{
		get
		{
			return this.playing;
		}
	}

	private void Awake()
	{
		this.useGUILayout = false;
	}

	private void Start()
	{
		// Uses the music volume key; there is no separate ambience setting.
		this.SetVolume = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
	}

	public void Play(AudioClip clip)
	{
		this.playing = true;
		this.audio.clip = clip;
		this.audio.time = UnityEngine.Random.Range(0f, clip.length);
		this.audio.Play();
	}
}
