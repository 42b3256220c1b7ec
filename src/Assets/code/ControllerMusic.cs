/*
 * Drives the shared Music player for one scene: a menu theme only fades in its clip, while a
 * gameplay theme cycles through stages, each of which plays a clip for a randomized time.
 * ActivateStadia is the one place a stage is entered: it resets the shared timer, picks and starts
 * the clip, and stores the stage that the per-frame checks in Update compare against. The static
 * methods reach the scene's instance through _this, which Awake sets and OnDestroy clears; the
 * ones that test _this for null do nothing when no controller is alive. Ambient loops run
 * separately on MusicAmbience and keep playing while the music stages change.
 */
using System;
using UnityEngine;

public class ControllerMusic : MonoBehaviour
{
	public enum MusicTheme
	{
		Menu,
		GamePlaySummer,
		GamePlayWinter,
		GamePlayDesert
	}

	public enum MusicStadia
	{
		Gameplay,
		TimeOver,
		GameOver,
		Win,
		Slow,
		AmbiencePause,
		AmbienceOnly
	}

	public ControllerMusic.MusicTheme theme;
	public bool stopInEndScene;
	public bool startSlowClip;
	public bool rndTimeStart;
	public AudioClip clipMenu;
	public AudioClip clipGamePlaySummer;
	public AudioClip clipGamePlayWinter;
	public AudioClip clipGamePlayDesert;
	public AudioClip clipTimeOver;
	public AudioClip clipGameOver;
	public AudioClip clipWin;
	public AudioClip clipSlow;
	public AudioClip clipAmbienceSummer;
	public AudioClip clipAmbienceWinter;
	public AudioClip clipAmbienceDesert;
	private Music music;
	/// <summary>
	/// Current stage. Each timed check advances only while its own stage is current. GameOver,
	/// TimeOver, Win and AmbienceOnly have no timed exit, so they last until another stage is
	/// activated from outside.
	/// </summary>
	private ControllerMusic.MusicStadia stadiaGameplay;
	/// <summary>
	/// Seconds spent in the current stage; ActivateStadia resets it and the Cikl checks compare it
	/// with timeToNextClip.
	/// </summary>
	private float timer;
	private float timeToNextClip;
	/// <summary>
	/// Gameplay clips left before an interlude; it cycles between 0 and 1 inside ActivateStadia.
	/// </summary>
	private int clipsToPause;
	/// <summary>
	/// Becomes true after the first stage change. The gameplay branch uses it, not music.Playing,
	/// to choose between a crossfade and a fresh fade-in.
	/// </summary>
	private bool musicPlaying;
	private static ControllerMusic _this;

	private void Awake()
	{
		ControllerMusic._this = this;
		this.useGUILayout = false;
		this.music = Music.GetMusic();
	}

	private void Start()
	{
		// The menu clip is started only when nothing is playing. A track already running on the
		// persistent player therefore carries over between menu scenes instead of restarting.
		if (this.theme == ControllerMusic.MusicTheme.Menu && !this.music.Playing)
		{
			this.music.PlaySmooth(this.clipMenu, this.rndTimeStart, 1f);
		}
		if (this.theme != ControllerMusic.MusicTheme.Menu)
		{
			if (this.startSlowClip)
			{
				this.ActivateStadia(ControllerMusic.MusicStadia.Slow);
			}
			else
			{
				this.ActivateStadia(ControllerMusic.MusicStadia.Gameplay);
			}
			// Ambience plays on its own looping source beneath the music stages; it is started
			// once here and no stage change touches it.
			if (this.theme == ControllerMusic.MusicTheme.GamePlayDesert)
			{
				MusicAmbience.Instance.Play(this.clipAmbienceDesert);
			}
			if (this.theme == ControllerMusic.MusicTheme.GamePlaySummer)
			{
				MusicAmbience.Instance.Play(this.clipAmbienceSummer);
			}
			if (this.theme == ControllerMusic.MusicTheme.GamePlayWinter)
			{
				MusicAmbience.Instance.Play(this.clipAmbienceWinter);
			}
		}
	}

	private void Update()
	{
		if (this.theme != ControllerMusic.MusicTheme.Menu)
		{
			// Each check adds to the timer only while its stage is current, because the && skips
			// the increment otherwise.
			this.CiklNatureOnly();
			this.CiklGameplay();
			this.CiklNaturePause();
			this.CiklSlow();
		}
	}

	private void OnDestroy()
	{
		ControllerMusic._this = null;
		// The Music object survives scene loads, so without this flag its track keeps playing into
		// the next scene.
		if (this.stopInEndScene && this.music != null)
		{
			this.music.StopSmooth(1f);
		}
	}

	/// <summary>
	/// The body is empty, so AmbienceOnly lasts until NatureOnlyOff switches back to gameplay.
	/// </summary>
	private void CiklNatureOnly()
	{
		if (this.stadiaGameplay == ControllerMusic.MusicStadia.AmbienceOnly)
		{
		}
	}

	private void CiklGameplay()
	{
		if (this.stadiaGameplay == ControllerMusic.MusicStadia.Gameplay && (this.timer += Time.deltaTime) >= this.timeToNextClip)
		{
			this.ActivateStadia(ControllerMusic.MusicStadia.Gameplay);
		}
	}

	private void CiklNaturePause()
	{
		// After a silent gap the cycle resumes with the slow clip rather than going straight to
		// gameplay.
		if (this.stadiaGameplay == ControllerMusic.MusicStadia.AmbiencePause && (this.timer += Time.deltaTime) >= this.timeToNextClip)
		{
			this.ActivateStadia(ControllerMusic.MusicStadia.Slow);
		}
	}

	private void CiklSlow()
	{
		if (this.stadiaGameplay == ControllerMusic.MusicStadia.Slow && (this.timer += Time.deltaTime) >= this.timeToNextClip)
		{
			this.ActivateStadia(ControllerMusic.MusicStadia.Gameplay);
		}
	}

	private void ActivateStadia(ControllerMusic.MusicStadia s)
	{
		// The timer restarts for every stage, including those with no timed exit.
		this.timer = 0f;
		if (s == ControllerMusic.MusicStadia.Gameplay)
		{
			// Trace from 0: a gameplay clip plays and the counter becomes 1. When its timer
			// expires, the counter drops to 0 and an interlude is chosen instead. The interlude
			// leads back to Gameplay, which finds 0, plays again and sets 1. The result is that
			// gameplay clips alternate with interludes.
			if (this.clipsToPause == 0)
			{
				this.clipsToPause = 1;
			}
			else
			{
				this.clipsToPause--;
				if (this.clipsToPause == 0)
				{
					// Integer Random.Range excludes the upper bound, so this is an even choice
					// between a silent gap and the slow clip. The reassigned s then falls into the
					// matching branch below.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						s = ControllerMusic.MusicStadia.AmbiencePause;
					}
					else
					{
						s = ControllerMusic.MusicStadia.Slow;
					}
				}
			}
			if (s == ControllerMusic.MusicStadia.Gameplay)
			{
				AudioClip clip = null;
				if (this.theme == ControllerMusic.MusicTheme.GamePlaySummer)
				{
					clip = this.clipGamePlaySummer;
				}
				if (this.theme == ControllerMusic.MusicTheme.GamePlayDesert)
				{
					clip = this.clipGamePlayDesert;
				}
				if (this.theme == ControllerMusic.MusicTheme.GamePlayWinter)
				{
					clip = this.clipGamePlayWinter;
				}
				if (this.musicPlaying)
				{
					this.music.PlayReplace(clip, false, 0.2f);
				}
				else
				{
					this.music.PlaySmooth(clip, false, 0.2f);
				}
				// The music source loops, so a stage longer than its clip repeats part of it: a
				// 100 s clip stays for 100 to 200 s.
				this.timeToNextClip = clip.length * UnityEngine.Random.Range(1f, 2f);
			}
		}
		if (s == ControllerMusic.MusicStadia.Slow)
		{
			if (this.music.Playing)
			{
				this.music.PlayReplace(this.clipSlow, false, 0.2f);
			}
			else
			{
				this.music.PlaySmooth(this.clipSlow, false, 0.2f);
			}
			// A 60 s slow clip lasts 48 to 72 s, so it may be cut short or start over briefly.
			this.timeToNextClip = this.clipSlow.length * UnityEngine.Random.Range(0.8f, 1.2f);
		}
		if (s == ControllerMusic.MusicStadia.AmbiencePause)
		{
			// At speed 1 the music fades out in about 1 s from full volume while the ambience
			// continues. The next stage follows after 3 to 10 s.
			this.music.StopSmooth(1f);
			this.timeToNextClip = UnityEngine.Random.Range(3f, 10f);
		}
		if (s == ControllerMusic.MusicStadia.GameOver)
		{
			// These one-off clips fade at speed 1, about 1 s from full volume, where stage clips
			// at speed 0.2 take about 5 s.
			if (this.music.Playing)
			{
				this.music.PlayReplace(this.clipGameOver, false, 1f);
			}
			else
			{
				this.music.PlaySmooth(this.clipGameOver, false, 1f);
			}
		}
		if (s == ControllerMusic.MusicStadia.TimeOver)
		{
			if (this.music.Playing)
			{
				this.music.PlayReplace(this.clipTimeOver, false, 1f);
			}
			else
			{
				this.music.PlaySmooth(this.clipTimeOver, false, 1f);
			}
		}
		if (s == ControllerMusic.MusicStadia.Win)
		{
			if (this.music.Playing)
			{
				this.music.PlayReplace(this.clipWin, false, 1f);
			}
			else
			{
				this.music.PlaySmooth(this.clipWin, false, 1f);
			}
		}
		if (s == ControllerMusic.MusicStadia.AmbienceOnly)
		{
			this.music.StopSmooth(1f);
		}
		this.musicPlaying = true;
		this.stadiaGameplay = s;
	}

	public static void StopSmooth()
	{
		// Fades the shared track without changing the stage.
		if (ControllerMusic._this != null)
		{
			ControllerMusic._this.music.StopSmooth(1f);
		}
	}

	public static void ExitGame()
	{
		if (ControllerMusic._this != null)
		{
			ControllerMusic._this.music.StopSmooth(1f);
		}
	}

	public static void GameOver()
	{
		// The stage check keeps a repeated call from restarting the clip.
		if (ControllerMusic._this != null && ControllerMusic._this.stadiaGameplay != ControllerMusic.MusicStadia.GameOver)
		{
			ControllerMusic._this.ActivateStadia(ControllerMusic.MusicStadia.GameOver);
		}
	}

	public static void TimeOver()
	{
		if (ControllerMusic._this != null && ControllerMusic._this.stadiaGameplay != ControllerMusic.MusicStadia.TimeOver)
		{
			ControllerMusic._this.ActivateStadia(ControllerMusic.MusicStadia.TimeOver);
		}
	}

	public static void Win()
	{
		if (ControllerMusic._this != null && ControllerMusic._this.stadiaGameplay != ControllerMusic.MusicStadia.Win)
		{
			ControllerMusic._this.ActivateStadia(ControllerMusic.MusicStadia.Win);
		}
	}

	public static void NatureOnlyOn()
	{
		if (ControllerMusic._this.theme != ControllerMusic.MusicTheme.Menu)
		{
			// Music fades out while the ambience keeps playing.
			ControllerMusic._this.ActivateStadia(ControllerMusic.MusicStadia.AmbienceOnly);
		}
	}

	public static void NatureOnlyOff()
	{
		if (ControllerMusic._this.theme != ControllerMusic.MusicTheme.Menu)
		{
			ControllerMusic._this.ActivateStadia(ControllerMusic.MusicStadia.Gameplay);
			// Clearing the counter after activation means the next timer expiry plays another
			// gameplay clip instead of an interlude.
			ControllerMusic._this.clipsToPause = 0;
		}
	}
}
