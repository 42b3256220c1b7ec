/*
 * Keeps one persistent, looping music source and fades it in, out, or across to another clip.
 * volume holds the current level and levelVolume the target. Each frame, SmoothCikl moves volume
 * toward the target when smoothPlay is set and toward zero otherwise, at speedForSmooth per
 * TimePause.deltaTime. PlayReplace and StopSmooth only set up a fade-out; for a replace,
 * SmoothCikl swaps in the pending clip once the level reaches zero.
 */
using System;
using UnityEngine;

public class Music : MonoBehaviour
{
	private static Music music;

	private float setTime;

	private bool smoothPlay;

	private bool playing;

	public float volume;

	public float levelVolume;

	private AudioClip clipFoReplace;

	private bool replaceRndTime;

	private float speedForSmooth;

	public float SetVolume
	{
		set
		{
			// Values outside 0 to 1 are ignored. At 0.1 or lower the source is also muted, and
			// raising the value above 0.1 unmutes it.
			if (value <= 1f && value >= 0f)
			{
				this.levelVolume = value;
				this.volume = value;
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

	private bool Mute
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
		// Reads the music volume setting, which defaults to 1 on first use.
		this.levelVolume = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
	}

	private void Update()
	{
		this.SmoothCikl();
	}

	private void SmoothCikl()
	{
		if (this.smoothPlay)
		{
			if (this.volume < this.levelVolume)
			{
				// At speed 0.2 and a level of 1, a full fade takes 5 s of TimePause time.
				this.volume += TimePause.deltaTime * this.speedForSmooth;
				if (this.volume >= this.levelVolume)
				{
					this.volume = this.levelVolume;
				}
				this.audio.volume = this.volume;
			}
		}
		else if (this.volume > 0f)
		{
			this.volume -= TimePause.deltaTime * this.speedForSmooth;
			if (this.volume <= 0f)
			{
				this.volume = 0f;
				if (this.clipFoReplace != null)
				{
					// Play clears smoothPlay, so the flip afterwards turns it on and the new clip
					// fades in from zero.
					this.Play(this.clipFoReplace);
					this.smoothPlay = !this.smoothPlay;
					if (this.replaceRndTime)
					{
						this.audio.time = UnityEngine.Random.Range(0f, this.clipFoReplace.length);
					}
					this.clipFoReplace = null;
				}
			}
			this.audio.volume = this.volume;
		}
	}

	public void PlaySmooth(AudioClip clip, bool rndTimeStart, float speedSmooth)
	{
		this.speedForSmooth = speedSmooth;
		this.volume = 0f;
		this.audio.volume = 0f;
		this.Play(clip);
		// Must come after Play, which clears the flag.
		this.smoothPlay = true;
		if (rndTimeStart)
		{
			this.audio.time = UnityEngine.Random.Range(0f, clip.length);
		}
	}

	public void PlayReplace(AudioClip clip, bool rndTimeStart, float speedSmooth)
	{
		// The fade-out starts from the full level, not the current one. playing stays false until
		// SmoothCikl performs the swap.
		this.volume = this.levelVolume;
		this.speedForSmooth = speedSmooth;
		this.smoothPlay = false;
		this.playing = false;
		this.replaceRndTime = rndTimeStart;
		this.clipFoReplace = clip;
	}

	public void StopSmooth(float speedSmooth)
	{
		this.volume = this.levelVolume;
		this.speedForSmooth = speedSmooth;
		this.smoothPlay = false;
		this.playing = false;
		// With no pending clip the fade ends in silence; the source keeps running at zero volume
		// rather than being stopped.
		this.clipFoReplace = null;
	}

	private void Play(AudioClip clip)
	{
		this.volume = 0f;
		this.smoothPlay = false;
		this.playing = true;
		this.audio.clip = clip;
		this.audio.Play();
	}

	public static Music GetMusic()
	{
		if (Music.music == null)
		{
			GameObject gameObject = new GameObject("Music");
			// Survives scene loads, so the same track and fade state continue into the next scene.
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			Music.music = gameObject.AddComponent<Music>();
			gameObject.AddComponent<AudioSource>();
			gameObject.audio.loop = true;
		}
		return Music.music;
	}
}
