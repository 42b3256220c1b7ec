/*
 * Plays scenes through the stub host: start logos, fades between scenes, level selection, goods
 * and prices, missions, the level timer and scores, the result screen and the train. Each test
 * loads a scene with Run.Start or Host.Load, advances time with "wait" commands in Run.Do, then
 * reads the shown state from the text "look" returns or from the game's static classes. Profile
 * values and static switches such as Scenes.DEMO_MODE are set directly to reach rarer paths.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests
{
	// the first start of the program, with a resolution saved
	private static void StartWithSavedResolution(int width, int height)
	{
		Run.Start();
		Profile.SetInt(Profile.Keys.ResolutionWidth, width, false);
		Profile.SetInt(Profile.Keys.ResolutionHeight, height, false);
		Run.Static(typeof(GameInitializing), "isOneLoad", false);
		Host.Load("Logo");
	}

	[Fact]
	public void Start_AppliesSavedResolutionAndLogosLeadToMenu()
	{
		StartWithSavedResolution(1280, 1024);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(1024, Screen.height);
		// The studio logo shows at 1 s, the publisher's at 4.5 s, and Menu is loaded by 9.5 s.
		Assert.Contains("Logo: texture logo studio", Run.Do("wait 1", "look"));
		Assert.Contains("Logo: texture logo publisher", Run.Do("wait 3.5", "look"));
		Run.Do("wait 5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Start_Rules_UnknownResolutionKeyAndLogoFiles()
	{
		StartWithSavedResolution(2560, 1080);
		// 2560x1080 is not in Display.Resolutions, so the default 800x600 is used and the saved
		// height is rewritten to 600.
		Assert.Equal(800, Screen.width);
		Assert.Equal(600, Profile.GetInt(Profile.Keys.ResolutionHeight, false));

		// a key skips the logo at once
		Run.Do("wait 1", "key", "wait 1");
		Assert.Contains("Logo: texture logo publisher", Run.Do("look"));

		// logo files in <dataPath>/Logo/
		Directory.CreateDirectory(Path.Combine(Run.dir, "Logo"));
		File.WriteAllText(Path.Combine(Run.dir, "Logo", "logo1.jpg"), "jpg");
		Host.Load("Logo");
		// The texture is expected under the file name without extension, so logo1.jpg shows as
		// logo1.
		Assert.Contains("Logo: texture logo1", Run.Do("wait 0.1", "look"));

		// none there: the next scene at once
		File.Delete(Path.Combine(Run.dir, "Logo", "logo1.jpg"));
		Host.Load("Logo");
		Run.Do("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void SceneSwitching_FadesThroughLoadingAndQuits()
	{
		Run.Start("Menu");
		Run.Do("wait 1");
		ScreenFade.SwitchScene("SelectLevel", true);
		// The fade is black by 0.3 s, Loading is on by 0.8 s, and SelectLevel follows at about 4.3
		// s in all.
		Assert.Contains("ScreenFade: black", Run.Do("wait 0.3", "look"));
		Run.Do("wait 0.5");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Contains("Dot1: dot", Run.Do("wait 0.5", "look"));
		Run.Do("wait 3");
		Assert.Equal("SelectLevel", Application.loadedLevelName);

		ScreenFade.QuitGame();
		Run.Do("wait 1.5");
		Assert.True(Host.quit);
		// Application.Quit calls PlayerPrefs.Save, which writes one tab-separated line a key, so
		// the file holds the key ActiveProfile.
		Assert.Contains("ActiveProfile", File.ReadAllText(Path.Combine(Run.dir, "prefs.txt")));
	}

	[Fact]
	public void LevelSelect_HistoryThenBooksPlayAndBack()
	{
		Run.Start("SelectLevel");
		// On a first visit a history dialog opens and Play does not leave the scene; two page
		// clicks take it from page 1 to page 3.
		string look = Run.Do("wait 0.5", "click Play", "look");
		Assert.Contains("DialogTextLeft: history 1", look);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Run.Do("click NextLeft", "click NextRight");
		Assert.Contains("DialogTextLeft: history 3", Run.Do("look"));
		look = Run.Do("click NextLeft", "click Book1", "wait 0.3", "look");
		Assert.DoesNotContain("DialogText", look);
		Assert.Contains("Book1: book marked", look);
		Assert.Contains("LevelNomber: \"1\"", look);
		Assert.Contains("LevelNoEnd: not finished", look);

		// Book7 is locked: its screen and Play show locked, Book1 loses its mark, and Play stays
		// in SelectLevel.
		look = Run.Do("click Book7", "wait 0.3", "look");
		Assert.Contains("LevelScreen: texture level locked", look);
		Assert.Contains("PlayLocked: play locked", look);
		Assert.Contains("Book1: book\n", look);
		Run.Do("click Play", "wait 1");
		Assert.Equal("SelectLevel", Application.loadedLevelName);

		Run.Do("click Book1", "wait 0.3", "click Play", "wait 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run.Do("wait 3.5");
		Assert.Equal("Level1", Application.loadedLevelName);

		// a later visit starts unblocked; Back goes to the menu
		Host.Load("SelectLevel");
		Assert.DoesNotContain("DialogText", Run.Do("wait 0.2", "look"));
		Run.Do("click Back", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelect_DemoLimitAndFinishedBook()
	{
		Run.Start();
		// The history is marked seen and level 1 set as finished, fast-finished and worth 150, so
		// Book1 shows the score and a star.
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true, true);
		Profile.GetLineBool(Profile.Keys.LevelOpen, true);
		Profile.SetLineBool(Profile.Keys.LevelOpen, 1, true, 40, true);
		Profile.SetLineBool(Profile.Keys.LevelEnd, 0, true, 40, true);
		Profile.SetLineBool(Profile.Keys.LevelFastEnd, 0, true, 40, true);
		Profile.SetLineInt(Profile.Keys.LevelScores, 0, 150, 40, true);
		Profile.SetInt(Profile.Keys.PlayerScores, 150, true);
		Host.Load("SelectLevel");
		string look = Run.Do("wait 0.2", "click Book1", "wait 0.3", "look");
		Assert.Contains("LevelScores: \"150\"", look);
		Assert.Contains("LevelStar: star", look);
		Assert.DoesNotContain("LevelNoEnd", look);

		// With a demo limit of one level, Play on Book2 keeps SelectLevel; the finally block
		// restores the static switches so later tests see normal values.
		Scenes.DEMO_MODE = true;
		Scenes.DEMO_COUNT_LEVEL = 1;
		try
		{
			Run.Do("click Book2", "wait 0.3", "click Play", "wait 1");
			Assert.Equal("SelectLevel", Application.loadedLevelName);
		}
		finally
		{
			Scenes.DEMO_MODE = false;
			Scenes.DEMO_COUNT_LEVEL = 10;
		}
	}

	[Fact]
	public void Goods_MissingShownRedThenPaidJobsFillTheBank()
	{
		Run.Start("Level1");
		Run.Do("wait 0.5");
		// Starting the sawmill without wood shows the wood count red, and the red goes after 1.2
		// s.
		Assert.Contains("BankWood: 0 (red)", Run.Do("click JobSawmill", "look"));
		Assert.Contains("BankWood: 0\n", Run.Do("wait 1.2", "look"));
		// Trees add 5 wood and pulse the bank icon to 1.2 scale, back to 1 after 0.5 s.
		Assert.Contains("BankWood: 5\n", Run.Do("click JobTrees", "look"));
		Assert.Equal(1.2f, Host.Find("BankWood").transform.localScale.x, 3);
		Run.Do("wait 0.5");
		Assert.Equal(1f, Host.Find("BankWood").transform.localScale.x, 3);
		string look = Run.Do("click JobSawmill", "look");
		Assert.Contains("BankWood: 0\n", look);
		Assert.Contains("BankCash: 5\n", look);
		Assert.Contains("Sound: cash", look);
	}

	[Fact]
	public void Goods_Rules_NoGoodsListAndPrices()
	{
		Run.Start("Level1");
		int updates = 0;
		EventHandler count = () => updates++;
		GUIInfo.eventUpdate += count;
		Bank.IncGoods(Goods.Wood, 3);
		GUIInfo.eventUpdate -= count;
		Assert.Equal(1, updates);
		Bank.IncGoods(Goods.Cash, 10);
		Goods[] g;
		int[] c;
		// The bank holds 3 wood and 10 cash; for needs of 5 wood, 10 cash and 2 stone the
		// shortfall is 2 wood and 2 stone, cash being met.
		Bank.GetNoGoodsList(new[] { Goods.Wood, Goods.Cash, Goods.Stone }, new[] { 5, 10, 2 }, out g, out c);
		Assert.Equal(new[] { Goods.Wood, Goods.Stone }, g);
		Assert.Equal(new[] { 2, 2 }, c);
		Assert.False(Bank.IsGoods(new[] { Goods.Wood, Goods.Cash }, new[] { 3, 11 }));
		Assert.True(Bank.IsGoods(new[] { Goods.Wood, Goods.Cash }, new[] { 3, 10 }));

		Price p = Run.Get<Price>("JobSawmill");
		// The sawmill's price is not met by 3 wood but is by 5; PayDec takes all 5, and PayIncNoFX
		// makes the wood display read 5 again.
		Assert.False(p.IsPrice());
		Bank.IncGoods(Goods.Wood, 2);
		Assert.True(p.IsPrice());
		p.PayDec();
		Assert.Equal(0, Bank.GetValue(Goods.Wood));
		p.PayIncNoFX();
		Assert.Equal("5", Run.Shown("BankWood"));

		// a new level starts with an empty bank
		Host.Load("Level2");
		Assert.Equal(0, Bank.GetValue(Goods.Wood));
	}

	[Fact]
	public void Missions_PointersOnHoverAndLevelFinished()
	{
		Run.Start("Level1");
		string look = Run.Do("wait 0.2", "hover MissionJobs", "look");
		Assert.Contains("JobTreesPointer: pointer", look);
		// Hovering the jobs mission points at JobTrees and shows 2 jobs and a cash goal of 20;
		// hovering elsewhere removes every pointer.
		Assert.Contains("MissionJobsNumber: 2", look);
		Assert.Contains("MissionCashNumber: 20", look);
		Assert.DoesNotContain("Pointer", Run.Do("hover BankCash", "look"));

		look = Run.Do("click JobTrees", "look");
		Assert.Contains("MissionJobsNumber: 1", look);
		Assert.DoesNotContain("Congratulations", look);
		Run.Do("click JobTrees");
		Assert.Contains("MissionJobsNumber: 1", Run.Do("look"));

		look = Run.Do("click JobSawmill", "wait 0.1", "look");
		Assert.Contains("MissionJobsPixel: pixel green", look);
		Assert.Contains("MissionCashClose: line close", look);
		Assert.NotNull(Host.Find("Congratulations(Clone)"));
		// Once the missions are met the end time is frozen: a further second leaves it unchanged.
		float t = GUILevelTimer.GetFullTimeEnd();
		Run.Do("wait 1");
		Assert.Equal(t, GUILevelTimer.GetFullTimeEnd());
	}

	[Fact]
	public void TimerAndScores_RedZoneFractionPartsAndRecords()
	{
		Run.Start("Level1");
		Run.Get<GUILevelTimer>("GUILevelTimer").timeLevel = 4;
		Run.Do("wait 2.1");
		// With a 4 s level, at 2.1 s GetFullTimeEnd lies between 0.45 and 0.55, and fast play is
		// still worth 100.
		Assert.InRange(GUILevelTimer.GetFullTimeEnd(), 0.45f, 0.55f);
		Assert.InRange(Host.Find("TimerLine").transform.localScale.x, 1.3f, 1.7f);
		Assert.Equal(100, Scores.GetScores(ScoresType.FastGame));
		Bank.IncGoods(Goods.Wood, 4);
		Scores.AddOnLevel(30);
		Assert.Equal("30", Run.Shown("ScoresNumber"));
		// 4 wood are worth 20 free-goods scores, and the level total sums the level's 30, the
		// goods' 20, the fast 100 and the free time.
		Assert.Equal(20, Scores.GetScores(ScoresType.FreeGoods));
		Assert.Equal(30 + 20 + 100 + Scores.GetScores(ScoresType.FreeTime), Scores.GetScoresOnThisLevel());
		Assert.Contains("label: 0:02", Run.Do("look"));

		Run.Do("wait 2.5");
		// At 4.6 s the timer is in the red zone, fast and free-time scores drop to 0 and the total
		// is 30 + 20 = 50; the level counts as a record, while IsLevelRecord(50) does not.
		Assert.True(GUILevelTimer.GetRedZone());
		Assert.Equal(0, Scores.GetScores(ScoresType.FastGame));
		Assert.Equal(0, Scores.GetScores(ScoresType.FreeTime));
		Assert.Equal(50, Scores.GetScoresOnThisLevel());
		Assert.True(Scores.IsLevelRecord());
		Assert.False(Scores.IsLevelRecord(50));

		// no-time mode counts the level and the goods only
		Profile.SetBool(Profile.Keys.GameModeNoTime, true, true);
		Assert.Equal(50, Scores.GetScoresOnThisLevel());
		// Index 3 of the line is level 4, so both the global sum and level 4 read 70.
		Profile.SetLineInt(Profile.Keys.LevelScores, 3, 70, 40, true);
		Assert.Equal(70, Scores.GetGlobalScores());
		Assert.Equal(70, Scores.GetScoresOnLevel(4));
	}

	[Fact]
	public void LevelResult_TalliesSavesAndNextLoadsLevel2()
	{
		Run.Start("Level1");
		Run.Do("wait 1", "click JobTrees", "click JobSawmill");
		// The tally waits: one second after the win only the win music plays, and by seven seconds
		// the star, expert, record and totals show.
		string look = Run.Do("wait 1", "look");
		Assert.DoesNotContain("ScoreTotal", look);
		Assert.Contains("Music: win theme", look);
		look = Run.Do("wait 6", "look");
		Assert.Contains("Star: star", look);
		Assert.Contains("TextExpert: expert", look);
		Assert.Contains("Record: record", look);
		Assert.Contains("ScoreGoods: 25", look);
		int total = Scores.GetScoresOnThisLevel();
		Assert.Contains("ScoreTotal: " + total, look);

		// Level 2 is opened, level 1 marked ended and fast-ended, and the level total is stored as
		// its score and as the player's.
		Assert.Equal("11", string.Concat(System.Array.ConvertAll(Profile.GetLineBool(Profile.Keys.LevelOpen, true), b => b ? "1" : "0")).Substring(0, 2));
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelEnd, true)[0]);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[0]);
		Assert.Equal(total, Scores.GetScoresOnLevel(1));
		Assert.Equal(total, Profile.GetInt(Profile.Keys.PlayerScores, true));

		Run.Do("click Next", "wait 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run.Do("wait 3.5");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelResult_Rules_NextSceneAfterLastDemoAndAllFast()
	{
		// After Level40 the next scene is FinalFirst; with a demo limit of 5, Level5 leads to
		// Menu.
		Run.Start("Level40");
		Run.Do("wait 0.1");
		Scenes.NextLevelScene();
		Run.Do("wait 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("FinalFirst", Loading.Level);

		Host.Load("Level5");
		Run.Do("wait 0.1");
		Scenes.DEMO_MODE = true;
		Scenes.DEMO_COUNT_LEVEL = 5;
		Scenes.NextLevelScene();
		Scenes.DEMO_MODE = false;
		Scenes.DEMO_COUNT_LEVEL = 10;
		Run.Do("wait 1");
		Assert.Equal("Menu", Loading.Level);

		for (int i = 0; i < 40; i++) Profile.SetLineBool(Profile.Keys.LevelFastEnd, i, true, 40, true);
		Host.Load("Level7");
		Run.Do("wait 0.1");
		Scenes.NextLevelScene();
		Run.Do("wait 1");
		// With every level fast-ended, Level7 leads first to FinalMaxEnd, then the same move goes
		// on to Level8.
		Assert.Equal("FinalMaxEnd", Loading.Level);
		Host.Load("Level7");
		Run.Do("wait 0.1");
		Scenes.NextLevelScene();
		Run.Do("wait 1");
		Assert.Equal("Level8", Loading.Level);
	}

	[Fact]
	public void Train_RentTimerPathStoppersAndRestart()
	{
		Run.Start("Level1");
		Renderer train = Host.Find("Train").renderer;
		Run.Do("wait 9.8");
		Assert.False(train.enabled);
		Run.Do("wait 0.4");
		Assert.True(train.enabled);
		Transform dir = Run.Get<Train>("TrainController").trDirection;
		AnimationState state = dir.animation["Direction0"];
		float slowest = 9, fastest = 0;
		// Up to 1000 frames of 0.02 s, stopped when the direction animation halts or the train
		// hides; speed is sampled near x = -3, where it must drop below 1, and near the centre,
		// where it must exceed 1.
		for (int i = 0; i < 1000 && state.speed > 0 && train.enabled; i++)
		{
			Host.Frame(0.02f);
			if (System.Math.Abs(dir.position.x + 3) < 0.5f) slowest = System.Math.Min(slowest, state.speed);
			if (dir.position.x > -1 && dir.position.x < 1) fastest = System.Math.Max(fastest, state.speed);
		}
		Assert.True(slowest < 1f);
		Assert.True(fastest > 1f);
		Assert.Contains("Sound: train stopping", Run.Do("wait 8", "look"));
		Assert.False(train.enabled);
		Run.Do("wait 2.5");
		Assert.True(train.enabled);

		// a finished level sends no more trains
		ControllerRent.Get().FinishedLevel();
		Run.Do("wait 20");
		Assert.False(train.enabled);
	}
}
