/*
 * tests that drive the game through the Run helpers. Each test starts in a fresh temp folder with
 * random seed 1, loads a named scene or builds one, then moves time forward with "wait" commands.
 * It checks what "look" prints, what Host.played recorded, what Run.Shown reports for named
 * objects, or fields of game objects. Since statics such as Sound.SetVolume, TimePause.Pause and
 * HttpClient.DefaultProxy outlive a test, tests that change them set them back. The banner test
 * also serves files over HTTP from a loopback listener while the game loads them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void MusicAndSound_ThemesKeptAcrossScenesAndLevelMusic()
	{
		Run.Start("Menu");
		Run.Do("wait 0.5");
		Music music = Music.GetMusic();
		Assert.True(music.Playing);
		// half a second after Menu loads, music.volume is expected near half, and a second later
		// audio.volume is expected at 1.
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Assert.Contains("Music: menu theme", Run.Do("wait 1", "look"));
		Assert.Equal(1f, music.audio.volume);
		// leaving the menu must drop the menu theme from "look" while the same Music object keeps
		// serving GetMusic.
		Assert.DoesNotContain("menu theme", Run.Do("scene SelectLevel", "wait 0.5", "look"));
		Assert.Same(music, Music.GetMusic());

		string look = Run.Do("scene Level1", "look");
		Assert.Contains("Music: summer theme", look);
		Assert.Contains("MusicAmbience: summer ambience", look);
		MusicAmbience ambience = MusicAmbience.Instance;
		Host.Load("Menu");
		// loading another scene must make a new ambience object rather than keep the level's one.
		Assert.NotSame(ambience, MusicAmbience.Instance);

		Host.Load("Level1");
		Run.Do("wait 0.1");
		Sound.Play(SoundBase.Cash);
		Sound.Play(SoundBase.Cash);
		// xUnit's Single with an expected value passes only when exactly one entry equals it, so
		// two plays of the same sound at one moment must record once.
		Assert.Single(Host.played, "Sound: cash");
	}

	[Fact]
	public void MusicAndSound_Rules_ReplaceStopRepeatPauseAndLowVolume()
	{
		Run.Start("Menu");
		Run.Do("wait 2");
		Music music = Music.GetMusic();
		// the replacing clip is expected to be silent 0.2 s later and playing by 0.7 s.
		music.PlayReplace(new AudioClip("next", 5), false, 2f);
		Assert.DoesNotContain("next", Run.Do("wait 0.2", "look"));
		Assert.False(music.Playing);
		Assert.Contains("Music: next", Run.Do("wait 0.5", "look"));
		Assert.True(music.Playing);
		music.StopSmooth(1f);
		Run.Do("wait 1.5");
		Assert.False(music.Playing);
		Assert.Equal(0f, music.audio.volume);
		// a volume as low as 0.05 mutes the audio source, and 0.5 unmutes it.
		music.SetVolume = 0.05f;
		Assert.True(music.audio.mute);
		music.SetVolume = 0.5f;
		Assert.False(music.audio.mute);

		AudioClip clip = new AudioClip("click", 0.1f);
		Sound.Play(clip);
		Sound.Play(clip);
		// the second play of the same clip at the same moment is dropped.
		Assert.Single(Host.played, "Sound: click");
		Run.Do("wait 0.1");
		// 0.1 s later the array overload may play the clip again, bringing the count to two.
		Sound.Play(new[] { clip });
		Assert.Equal(2, Host.played.Count(p => p == "Sound: click"));
		// at 0.05 sound volume a play is not recorded, so the count stays at two; the volume is
		// set on the type, so it is put back to 1 for later tests.
		Sound.SetVolume = 0.05f;
		Run.Do("wait 0.1");
		Sound.Play(clip);
		Assert.Equal(2, Host.played.Count(p => p == "Sound: click"));
		Sound.SetVolume = 1f;
	}

	[Fact]
	public void Pause_StopsGameTimeButNotTheFade()
	{
		Run.Start("Level1");
		Run.Do("wait 1");
		float used = GUILevelTimer.GetFullTimeEnd();
		TimePause.Pause = true;
		// pausing sets the engine's timeScale to 0, so the level timer must stay at the value read
		// before the pause.
		Assert.Equal(0f, Time.timeScale);
		Run.Do("wait 2");
		Assert.Equal(used, GUILevelTimer.GetFullTimeEnd());
		// TimePause.deltaTime keeps running while paused, which lets the fade below finish during
		// the pause.
		Assert.True(TimePause.deltaTime > 0);
		ScreenFade.Fade = true;
		Run.Do("wait 1");
		Assert.False(ScreenFade.Playing);
		TimePause.Pause = false;
		Run.Do("wait 1");
		Assert.True(GUILevelTimer.GetFullTimeEnd() > used);
	}

	[Fact]
	public void CharacterDialogs_ShowFaceDialogAndNextButton()
	{
		Run.Start();
		Run.Scene(() => Build.Characters());
		GUICharactersGame c = GUICharactersGame._this;
		// the right face starts hidden; its position is kept to check the slide.
		Assert.Null(Run.Shown("FaceRight"));
		Vector3 home = Host.Find("FaceRight").transform.position;
		c.ShowFace(Faces.Banker, GUICharactersPosition.Right);
		c.ShowDialog(new Mesh("hello"), new Material("dialog"), GUICharactersPosition.Right);
		c.ShowButtonNext(GUICharactersPosition.Right);
		Assert.Equal("face Banker", Run.Shown("FaceRight"));
		Assert.Equal("hello", Run.Shown("DialogTextRight"));
		Assert.True(Host.Find("NextRight").collider.enabled);
		Assert.Null(Run.Shown("FaceLeft"));
		// a shown face starts more than one unit below its place and must be back within 0.1 after
		// 3 s.
		Assert.True(Host.Find("FaceRight").transform.position.y < home.y - 1);
		Run.Do("wait 3");
		Assert.True(Vector3.Distance(home, Host.Find("FaceRight").transform.position) < 0.1f);

		// hiding the dialog also turns off the Next button's collider and sends the face back
		// down.
		c.HideDialog(GUICharactersPosition.Right);
		Assert.Null(Run.Shown("DialogRight"));
		Assert.False(Host.Find("NextRight").collider.enabled);
		Run.Do("wait 3");
		Assert.True(Host.Find("FaceRight").transform.position.y < home.y - 1);
		c.HideAll();
		Assert.Null(Run.Shown("FaceRight"));
	}

	[Fact]
	public void Effects_GoodsAddFireworksAndControllerFx()
	{
		Run.Start("Level1");
		Run.Do("wait 0.1");
		FXGoodsAdd.Add(Goods.Wood, 5, new Vector3(0, -2, 50));
		string look = Run.Do("wait 0.1", "look");
		Assert.Contains("FXGoodsAddIco: ico Wood", look);
		Assert.Contains("FXGoodsAddNumber: 5", look);
		float y = Host.Find("FXGoodsAdd(Clone)").transform.position.y;
		Run.Do("wait 1");
		// the goods popup must rise more than one unit in a second and be gone by 1.6 s.
		Assert.True(Host.Find("FXGoodsAdd(Clone)").transform.position.y > y + 1);
		Run.Do("wait 0.5");
		Assert.Null(Host.Find("FXGoodsAdd(Clone)"));

		ControllerFx.Add(FxType.Framework, new Vector3(0, 0, 50));
		look = Run.Do("wait 1", "look");
		// one Framework effect is expected to leave three fireworks and no container after a
		// second, with both sounds played.
		Assert.Equal(3, Host.Objects.Count(g => g.name == "Firework(Clone)"));
		Assert.Null(Host.Find("FxFireworks(Clone)"));
		Assert.Contains("Sound: fireworks start", look);
		Assert.Contains("Sound: boom", look);
		ControllerFx.Add(FxType.Dust, Vector3.zero);
		Assert.NotNull(Host.Find("Dust(Clone)"));

		GameObject panel = MGUIPanelLoader.LoadPanel(MGUIPanels.Congratulations);
		// the Congratulations panel's on-screen fireworks prefab must add at least three more
		// fireworks in 3 s.
		UnityEngine.Object.Instantiate(panel.GetComponent<GUICongratulations>().prefFxFireworksOnScreen);
		Run.Do("wait 3");
		Assert.True(Host.Objects.Count(g => g.name == "Firework(Clone)") >= 6);
	}

	[Fact]
	public void Effects_IconsMeshAnimationsScrollingAndCamera()
	{
		Run.Start();
		Run.Scene(() =>
		{
			Build.Obj("Icons", 0, 0, 0).AddComponent<IcoPingPong>().ico = Build.Quad("Ico", 0, 0, 5);
			Host.Find("Icons").GetComponent<IcoPingPong>().play = true;
			IcoScalePingPong scale = Build.Obj("Scale", 0, 0, 0).AddComponent<IcoScalePingPong>();
			scale._trIco = scale.transform;
			scale.play = true;
			MeshListAnimation frames = Build.Quad("Frames", 0, 0, 5).gameObject.AddComponent<MeshListAnimation>();
			frames.meshFilter = frames.GetComponent<MeshFilter>();
			frames.listMeshesFrames = new[] { new Mesh("frame 0"), new Mesh("frame 1") };
			frames.timerPauseSpeed = 0.5f;
			frames.Play = true;
			MeshScrolling scrolling = Build.Quad("Scrolling", 0, 0, 5).gameObject.AddComponent<MeshScrolling>();
			scrolling.countFrameX = 4;
			scrolling.playAnimation = new[] { true };
			scrolling.startKeysFrameX = scrolling.startKeysFrameY = new[] { 0 };
			scrolling.countAnimKeysFrame = new[] { 3 };
			MeshScrollingPingpong pingpong = Build.Quad("Pingpong", 0, 0, 5).gameObject.AddComponent<MeshScrollingPingpong>();
			pingpong.countFrameX = 4;
			pingpong.countAnimKeysFrame = 3;
			ScrollingMovePlask plask = Build.Quad("Plask", 0, 0, 5).gameObject.AddComponent<ScrollingMovePlask>();
			plask.speed = 1;
			plask.moveToX = 2;
			plask.setPosOnEnd = new Vector3(-2, 0, 5);
			Camera.main.gameObject.AddComponent<SceneSelectLevelCamFx>();
		});
		Run.Do("wait 0.9");
		Assert.Null(Run.Shown("Ico"));
		Assert.True(Host.Find("Scale").transform.localScale.x < 0.6f);
		Assert.Equal("frame 0", Run.Shown("Frames"));
		Mesh scrolled = Host.Find("Scrolling").GetComponent<MeshFilter>().mesh, pingpong = Host.Find("Pingpong").GetComponent<MeshFilter>().mesh;
		float[] seen = new float[8], seenPingpong = new float[8];
		// samples the first UV of both meshes eight times, 0.05 s apart.
		for (int i = 0; i < 8; i++)
		{
			Run.Do("wait 0.05");
			seen[i] = scrolled.uv[0].x;
			seenPingpong[i] = pingpong.uv[0].x;
		}
		// with countFrameX 4 each step is a quarter of the width, so three key frames from 0 give
		// offsets 0, 0.25 and 0.5.
		Assert.Equal(new[] { 0f, 0.25f, 0.5f }, seen.Distinct().OrderBy(x => x));
		Assert.True(seenPingpong.Distinct().Count() > 1);
		// the frame list is expected to still show frame 0 at 0.9 s and frame 1 by 1.3 s.
		Assert.Equal("frame 1", Run.Shown("Frames"));
		Run.Do("wait 1.2");
		Assert.InRange(Host.Find("Plask").transform.localPosition.x, -2f, 0f);
		float y = Camera.main.transform.position.y;
		// the camera effect must have moved the camera off zero, but by no more than 0.005.
		Assert.True(y != 0 && Math.Abs(y) <= 0.005f);
	}

	[Fact]
	public void Languages_BankForSystemLanguageOrDefault()
	{
		// the language comes from the locale string given to Program.Setup; an unknown locale
		// falls back to the English texture.
		Run.Start("Menu", "ru_RU.UTF-8");
		Assert.Equal("texture title ru", Run.Shown("Title"));
		Assert.True(Multilanguage.Activate);
		Run.Start("Menu", "xx_XX");
		Assert.Equal("texture title en", Run.Shown("Title"));
	}

	[Fact]
	public void Banners_ListReadAndEachBannerOnARenderer()
	{
		Run.Start();
		string folder = Path.Combine(Run.dir, "DataGames", "Win8", "Banners100x50");
		Directory.CreateDirectory(folder);
		// the list holds groups of three lines: file, address, status; "[NO]" entries are skipped
		// and "[END]" stops reading, so three.png is never listed.
		File.WriteAllText(Path.Combine(folder, "_banners.dat"), "one.png\nhttp://one\n[OK]\nskip.png\nhttp://skip\n[NO]\ntwo.png\nhttp://two\n[OK]\nend\nend\n[END]\nthree.png\nhttp://three\n[OK]\n");
		File.WriteAllText(Path.Combine(folder, "one.png"), "png");
		File.WriteAllText(Path.Combine(folder, "two.png"), "png");
		OurGamesBanners banners = null;
		Renderer[] renders = null;
		Run.Scene(() =>
		{
			banners = Build.Obj("Banners", 0, 0, 0).AddComponent<OurGamesBanners>();
			banners.platform = OurGamesBanners.Platforms.Win8;
			banners.dataSizeX = 100;
			banners.dataSizeY = 50;
			renders = new[] { Build.Picture("Banner1", 0, 0, 5, null), Build.Picture("Banner2", 1, 0, 5, null) };
		});
		// the games' web server is this machine: a proxy setting points the game's address at it
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		// port 0 lets the system choose a free port, read back from LocalEndpoint below.
		server.Start();
		// the accept loop ends when server.Stop makes AcceptTcpClient throw a SocketException.
		Task.Run(() => { try { while (true) Answer(server.AcceptTcpClient(), Run.dir); } catch (SocketException) { } });
		// DefaultProxy is process-wide, so the old one is restored in finally.
		IWebProxy proxy = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		try
		{
			banners.Activate(renders);
			Run.Do("wait 0.2");
			Assert.Equal(new[] { "one", "two" }, banners.GetBanners.Select(t => t.name));
			Assert.Equal("texture two", Run.Shown("Banner2"));

			// no list: nothing is loaded
			OurGamesBanners none = Build.Obj("None", 0, 0, 0).AddComponent<OurGamesBanners>();
			none.Activate(renders);
			Run.Do("wait 0.2");
			Assert.Empty(none.GetBanners);
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
			server.Stop();
		}
	}

	// answers one request with the file under root at the address's path
	private static void Answer(TcpClient client, string root)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			// through a proxy the request line carries the full address, so its path is taken from
			// the parsed Uri and looked up under root.
			string file = Path.Combine(root, new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath.TrimStart('/'));
			// headers are read up to the blank line and ignored.
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			bool found = File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
			// Content-Length and Connection: close tell the client where the body ends.
			stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}

	[Fact]
	public void KeptObjects_NoDestroyStatisticSelectMatAndLocalization()
	{
		Run.Start();
		Run.Scene(() =>
		{
			Build.Obj("Kept", 0, 0, 0).AddComponent<NoDestroy>();
			Build.Obj("SelectMat", 0, 0, 0).AddComponent<SelectMat>();
		});
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		// console output is captured to check that localization logs "English", and restored even
		// if the wait throws.
		Console.SetOut(log);
		try { Run.Do("wait 0.1"); }
		finally { Console.SetOut(stdout); }
		Assert.Contains("English", log.ToString());
		Statistic.Instance.countMission = 5;
		Run.Do("scene Menu");
		// the NoDestroy object must survive the scene change while SelectMat does not, and
		// Statistic's counter is reset.
		Assert.NotNull(Host.Find("Kept"));
		Assert.Null(Host.Find("SelectMat"));
		Assert.Equal(0, Statistic.Instance.countMission);
		Assert.NotNull(Localization._this);
		Run.Do("scene Loading");
		// the Loading scene must clear Localization._this.
		Assert.Null(Localization._this);
	}
}
