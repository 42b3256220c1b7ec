// The scenes of the game, built in code as the Unity editor would have wired them, with blank placeholder art:
// meshes, textures and clips that carry only a name.
using System.IO;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Every method here builds objects into whichever scene is being loaded. The scene methods
	/// call Common first and then add their own parts. The helpers return the piece they just made,
	/// so callers can wire it into a component's fields.
	/// </summary>
	public static class Build
	{
		/// <summary>
		/// This is the layer for GUI objects and Obj's default layer. Program.Command projects
		/// objects on this layer through the camera tagged CameraGUI and all others through
		/// MainCamera, so world objects must pass layer 0.
		/// </summary>
		public const int GUI = 8;

		// digit meshes: "0" to "9", red "r0" to "r9", gray "g0" to "g9", in the order of MGUINumberColor
		public static readonly Mesh[] digits = new Mesh[30];

		static Build()
		{
			// i / 10 picks the prefix and i % 10 the digit: i = 13 gives "r3" and i = 25 gives
			// "g5".
			for (int i = 0; i < 30; i++) digits[i] = new Mesh(new[] { "", "r", "g" }[i / 10] + (i % 10));
		}

		/// <summary>
		/// Maps each scene name to the method that builds it. All forty level names share Level, so
		/// every level is built the same way. The two final scenes differ only by the picture their
		/// lambda passes.
		/// </summary>
		public static void Register()
		{
			Host.scenes["Logo"] = Logo;
			Host.scenes["Menu"] = Menu;
			Host.scenes["SelectLevel"] = SelectLevel;
			Host.scenes["Loading"] = Loading;
			for (int i = 1; i <= 40; i++) Host.scenes["Level" + i] = Level;
			Host.scenes["FinalFirst"] = () => Final("final first");
			Host.scenes["FinalMaxEnd"] = () => Final("final max end");
		}

		/// <summary>
		/// Makes a named object at a position relative to parent. A mesh name adds a MeshFilter
		/// holding a new mesh of that name, plus a MeshRenderer; without one the object has no
		/// renderer.
		/// </summary>
		public static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string mesh = null, int layer = GUI)
		{
			GameObject g = new GameObject(name);
			g.layer = layer;
			// The parent is set before localPosition, so x, y and z are taken in the parent's
			// space.
			g.transform.parent = parent;
			g.transform.localPosition = new Vector3(x, y, z);
			if (mesh != null)
			{
				g.AddComponent<MeshFilter>().mesh = new Mesh(mesh);
				g.AddComponent<MeshRenderer>();
			}
			return g;
		}

		/// <summary>
		/// Makes a quad whose mesh is named after the object unless a mesh is given. With show
		/// false the renderer starts disabled, and Program.Shown reports nothing for it until a
		/// script enables it.
		/// </summary>
		public static Renderer Quad(string name, float x, float y, float z, Transform parent = null, string mesh = null, bool show = true)
		{
			Renderer r = Obj(name, x, y, z, parent, mesh ?? name).renderer;
			r.enabled = show;
			return r;
		}

		/// <summary>
		/// Makes a renderer with no mesh that shows a texture through a material named after the
		/// object. A null texture shows in Look as "(blank)".
		/// </summary>
		public static Renderer Picture(string name, float x, float y, float z, Texture texture, Transform parent = null)
		{
			Renderer r = Obj(name, x, y, z, parent).AddComponent<MeshRenderer>();
			r.material = new Material(name);
			r.material.mainTexture = texture;
			return r;
		}

		/// <summary>
		/// The Collider lets the object take mouse clicks. T lets callers get a BookButton or
		/// another MGUIButton subclass back typed.
		/// </summary>
		public static T Button<T>(string name, float x, float y, float z, Transform parent = null, string mesh = null) where T : MGUIButton
		{
			GameObject g = Obj(name, x, y, z, parent, mesh ?? name);
			g.AddComponent<Collider>();
			return g.AddComponent<T>();
		}

		/// <summary>
		/// The child "digit", with mesh "0", is the template the line gets, along with all thirty
		/// digit meshes, six places and 0.3 spacing. Program.Shown counts only children named
		/// "digit(Clone)", so the template itself is never read as a shown digit.
		/// </summary>
		public static MGUINumberCollectionLine Number(string name, float x, float y, float z, Transform parent = null)
		{
			GameObject g = Obj(name, x, y, z, parent);
			GameObject digit = Obj("digit", 0, 0, 0, g.transform, "0");
			MGUINumberCollectionLine n = g.AddComponent<MGUINumberCollectionLine>();
			n.number = digit;
			n.meshNumbers = digits;
			n.length = 6;
			n.space = 0.3f;
			digit.transform.localScale = new Vector3(0.3f, 0.4f, 1);
			return n;
		}

		public static TextMesh Text(string name, float x, float y, float z, Transform parent = null)
		{
			return Obj(name, x, y, z, parent).AddComponent<TextMesh>();
		}

		public static AudioClip Clip(string name, float length = 1f)
		{
			return new AudioClip(name, length);
		}

		// what every scene has: the cameras, GameInitializing, TimePause, ScreenFade and ControllerInput
		public static void Common()
		{
			// The main camera sits on layer 0 and the GUI camera on the GUI layer. Their tags are
			// the ones Program.Command looks up when it aims a click.
			GameObject main = Obj("Main Camera", 0, 0, 0, null, null, 0);
			main.tag = "MainCamera";
			main.AddComponent<Camera>();
			GameObject gui = Obj("GUI Camera", 0, 0, 0);
			gui.tag = "CameraGUI";
			gui.AddComponent<Camera>();
			Obj("GameInitializing", 0, 0, 0).AddComponent<GameInitializing>();
			Obj("TimePause", 0, 0, 0).AddComponent<TimePause>();
			GameObject fade = Obj("ScreenFade", 0, 0, 0.5f, null, "black");
			fade.transform.localScale = new Vector3(14, 10, 1);
			fade.renderer.enabled = false;
			fade.AddComponent<ScreenFade>().startFade = true;
			Obj("ControllerInput", 0, 0, 0).AddComponent<ControllerInput>();
		}

		public static void Logo()
		{
			Common();
			SceneLogo logo = Obj("SceneLogo", 0, 0, 0).AddComponent<SceneLogo>();
			logo.rendererMat = Picture("Logo", 0, 0, 5, null);
			// scanFile is true exactly when a Logo folder exists under Application.dataPath. Only
			// when it is false are the two named textures put into listLogo.
			logo.scanFile = Directory.Exists(Path.Combine(Application.dataPath, "Logo"));
			if (!logo.scanFile)
			{
				logo.listLogo.Add(new Texture("logo studio"));
				logo.listLogo.Add(new Texture("logo publisher"));
			}
			logo.nexSceneName = Scenes.NameMenu;
		}

		public static void Menu()
		{
			Common();
			Music(ControllerMusic.MusicTheme.Menu);
			Obj("Localization", 0, 0, 0).AddComponent<Localization>()._playerName = "Player";
			Material title = Picture("Title", 0, 3, 5, null).material;
			// languages and banks are given in the same order, English first. Both banks point at
			// the one Title material and differ only in the texture they carry.
			Multilanguage m = Obj("Multilanguage", 0, 0, 0).AddComponent<Multilanguage>();
			m.deffault = SystemLanguage.English;
			m.languages = new[] { SystemLanguage.English, SystemLanguage.Russian };
			m.banks = new[] { Bank("English", title, "title en"), Bank("Russian", title, "title ru") };
			Text("MenuText", 0, 0, 5).text = "the menu's panels are not in the project: scene SelectLevel";
		}

		public static MultilanguageBank Bank(string name, Material material, string texture)
		{
			MultilanguageBank b = Obj("Bank" + name, 0, 0, 0).AddComponent<MultilanguageBank>();
			b.materials = new[] { material };
			b.textures = new[] { new Texture(texture) };
			return b;
		}

		/// <summary>
		/// Creates the music controller for a theme, with clip lengths in seconds. stopInEndScene
		/// is true for every theme except Menu, so of the scenes built here only Level sets it.
		/// </summary>
		public static void Music(ControllerMusic.MusicTheme theme)
		{
			ControllerMusic c = Obj("ControllerMusic", 0, 0, 0).AddComponent<ControllerMusic>();
			c.theme = theme;
			c.clipMenu = Clip("menu theme", 60);
			c.clipGamePlaySummer = Clip("summer theme", 60);
			c.clipGamePlayWinter = Clip("winter theme", 60);
			c.clipGamePlayDesert = Clip("desert theme", 60);
			c.clipSlow = Clip("slow theme", 30);
			c.clipTimeOver = Clip("time over");
			c.clipGameOver = Clip("game over");
			c.clipWin = Clip("win theme", 10);
			c.clipAmbienceSummer = Clip("summer ambience", 30);
			c.clipAmbienceWinter = Clip("winter ambience", 30);
			c.clipAmbienceDesert = Clip("desert ambience", 30);
			c.stopInEndScene = theme != ControllerMusic.MusicTheme.Menu;
		}

		public static void SelectLevel()
		{
			Common();
			Music(ControllerMusic.MusicTheme.Menu);
			// Camera.main is found only because Common, called first, made the camera tagged
			// MainCamera.
			Camera.main.gameObject.AddComponent<SceneSelectLevelCamFx>();
			SceneSelectLevel s = Obj("SceneSelectLevel", 0, 0, 0).AddComponent<SceneSelectLevel>();
			s.buttons = new MGUIButton[] { Button<MGUIButton>("Play", 5, -3.5f, 5), Button<MGUIButton>("Back", -5.5f, -4.2f, 5) };
			foreach (MGUIButton b in s.buttons) b.blockButton = true;
			s.buttonsBooks = new MGUIButton[40];
			for (int i = 0; i < 40; i++)
			{
				// Books go eight to a row, 1.2 apart: i = 9 lands in column 1, row 1, at x -4.8, y
				// 2.8. The 40 books fill five rows.
				BookButton b = Button<BookButton>("Book" + (i + 1), -6 + i % 8 * 1.2f, 4 - i / 8 * 1.2f, 5, null, "book");
				b.ButtonID = i;
				b.bookTransform = b.transform;
				b.effectChickPoint = new Mesh("book marked");
				s.buttonsBooks[i] = b;
			}
			s.trLevelInfo = Obj("LevelInfo", 5, 0, 6).transform;
			s.trLevelMetka = Quad("LevelMetka", 0, 0, 6, null, "metka").transform;
			s.levelRenders = new Renderer[8];
			string[] names = { "LevelScreen", "LevelFrame", "RecordLabel", "LevelLabel", "LevelPanel", "TotalLabel", "RecordFrame", "TotalFrame" };
			// Slot 0 is the textured level screen, also kept as levelScreen. Slots 1 to 7 are
			// quads stepping down by 0.5 from y 1.5 to -1.5, all local to trLevelInfo.
			for (int i = 0; i < 8; i++)
				s.levelRenders[i] = i == 0 ? Picture(names[i], 0, 1, 0, null, s.trLevelInfo) : Quad(names[i], 0, 2 - i * 0.5f, 0.1f, s.trLevelInfo);
			s.levelScreen = s.levelRenders[0];
			s.levelTextures = new Texture[41];
			// Index n holds "level n+1" for n from 0 to 39, and index 40 holds the locked picture.
			for (int i = 0; i < 41; i++) s.levelTextures[i] = new Texture(i < 40 ? "level " + (i + 1) : "level locked");
			s.levelStar = Quad("LevelStar", 1, 1, 0, s.trLevelInfo, "star", false);
			s.levelTextExpert = Quad("LevelExpert", 1, 0.5f, 0, s.trLevelInfo, "expert", false);
			s.levelTextEnd = Quad("LevelEnd", 1, 0, 0, s.trLevelInfo, "finished", false);
			s.levelTextNoEnd = Quad("LevelNoEnd", 1, 0, 0, s.trLevelInfo, "not finished", false);
			s.levelTextLocked = Quad("LevelLocked", 1, 0, 0, s.trLevelInfo, "locked", false);
			s.levelNomber = Text("LevelNomber", 0, 2.5f, 0, s.trLevelInfo);
			s.levelScores = Text("LevelScores", 0, -1, 0, s.trLevelInfo);
			s.levelScoresAll = Text("LevelScoresAll", 0, -1.5f, 0, s.trLevelInfo);
			// A hidden quad with a disabled collider, placed at z 4 over the Play button, which
			// sits at z 5.
			s.renderFadeBut = Quad("PlayLocked", 5, -3.5f, 4, null, "play locked", false);
			s.renderFadeBut.gameObject.AddComponent<Collider>().enabled = false;

			// The characters must be built in this scene because HistoryDialogController.Start
			// reads GUICharactersGame._this.buttons to hook up its Next buttons.
			GUICharactersGame c = Characters();
			HistoryDialogController h = Obj("HistoryDialogController", 0, 0, 0).AddComponent<HistoryDialogController>();
			// The four arrays are read in step by line number, so they must keep the same length;
			// here that is three lines.
			h.faces = new[] { Faces.Director, Faces.Girl, Faces.Banker };
			h.positions = new[] { GUICharactersPosition.Left, GUICharactersPosition.Right, GUICharactersPosition.Left };
			h.texts = new[] { new Mesh("history 1"), new Mesh("history 2"), new Mesh("history 3") };
			h.materials = new[] { new Material("dialog"), new Material("dialog"), new Material("dialog") };
		}

		// the two sides, index 0 the right one and 1 the left one, as GUICharactersPosition counts them
		public static GUICharactersGame Characters()
		{
			GameObject g = Obj("GUICharacters", 0, 0, 0);
			string[] sides = { "Right", "Left" };
			Renderer[] face = new Renderer[2], text = new Renderer[2], fon = new Renderer[2], buttons = new Renderer[2];
			for (int i = 0; i < 2; i++)
			{
				// Index 0, the right side, goes to x 4.5; index 1, the left side, goes to x -4.5.
				float x = i == 0 ? 4.5f : -4.5f;
				face[i] = Quad("Face" + sides[i], x, -3, 3, null, "face");
				fon[i] = Quad("Dialog" + sides[i], x, 0, 3.2f, null, "dialog");
				text[i] = Quad("DialogText" + sides[i], x, 0, 3.1f, null, "text");
				buttons[i] = Button<MGUIButton>("Next" + sides[i], x, -1.5f, 3).renderer;
			}
			GUICharactersGame c = g.AddComponent<GUICharactersGame>();
			c.face = face;
			c.dialogText = text;
			c.dialogFon = fon;
			c.buttons = buttons;
			c.faceMeshFilter = new[] { face[0].GetComponent<MeshFilter>(), face[1].GetComponent<MeshFilter>() };
			c.dialogTextMeshFilter = new[] { text[0].GetComponent<MeshFilter>(), text[1].GetComponent<MeshFilter>() };
			c.meshesFaces = new Mesh[9];
			// meshesFaces[i] is named after Faces value i + 1, so index 0 holds value 1 and index
			// 8 holds value 9.
			for (int i = 0; i < 9; i++) c.meshesFaces[i] = new Mesh("face " + (Faces)(i + 1));
			return c;
		}

		public static void Loading()
		{
			Common();
			// global:: is needed because inside Build the bare name Loading means this method, not
			// the Loading component class.
			global::Loading l = Obj("Loading", 0, 0, 0).AddComponent<global::Loading>();
			// The three dots sit 0.5 apart and start hidden. The four backgrounds sit at z 9,
			// behind the rest at z 5.
			l.dots = new[] { Quad("Dot1", -0.5f, -3, 5, null, "dot", false), Quad("Dot2", 0, -3, 5, null, "dot", false), Quad("Dot3", 0.5f, -3, 5, null, "dot", false) };
			l.fones = new Renderer[4];
			for (int i = 0; i < 4; i++) l.fones[i] = Quad("Background" + (i + 1), 0, 0, 9, null, "loading background " + (i + 1));
			l.ver = Text("Version", 5, -4.5f, 5);
			l.ver.text = "v1.0";
		}

		public static void Final(string picture)
		{
			Common();
			Music(ControllerMusic.MusicTheme.Menu);
			Quad("Final", 0, 0, 5, null, picture);
		}

		public static void Level()
		{
			Common();
			Music(ControllerMusic.MusicTheme.GamePlaySummer);
			Obj("ControllerSound", 0, 0, 0).AddComponent<ControllerSound>().soundBase = new[] { Clip("cash") };
			Obj("TimerPlaying", 0, 0, 0).AddComponent<TimerPlaying>();
			// After 10 seconds ControllerRent calls Train._this.Go(); the Train built at the end
			// of this method is what that call reaches.
			Obj("ControllerRent", 0, 0, 0).AddComponent<ControllerRent>().timeRent = 10;
			// Layer 0 marks the building as a world object; it sits at z 50, like the jobs.
			Obj("BuildingWorkCenter", 0, -2, 50, null, "work center", 0).AddComponent<BuildingWorkCenter>();

			GUIBank bank = Obj("GUIBank", 0, 0, 0).AddComponent<GUIBank>();
			bank.listElements = new GUIElementBank[4];
			for (int i = 0; i < 4; i++)
			{
				// Four counters for Goods values 1 to 4, spaced 1.8 apart: i = 2 sits at x -2.4.
				MGUINumberCollectionLine n = Number("Bank" + (Goods)(i + 1), -6 + i * 1.8f, 4.5f, 5);
				bank.listElements[i] = n.gameObject.AddComponent<GUIElementBank>();
				bank.listElements[i].number = n;
			}
			GameObject scores = Obj("Scores", 4.5f, 4.5f, 5);
			scores.AddComponent<Scores>().num = Number("ScoresNumber", 0, 0, 0, scores.transform);

			GUILevelTimer timer = Obj("GUILevelTimer", 0, 0, 0).AddComponent<GUILevelTimer>();
			// GUILevelTimer shrinks the line from its starting Size to zero over these 120
			// seconds; after 30 seconds it is at three quarters.
			timer.timeLevel = 120;
			timer.line = Quad("TimerLine", 0, 4.5f, 5, null, "timer line").gameObject.AddComponent<MGUILine>();
			timer.line.transform.localScale = new Vector3(3, 0.2f, 1);

			// The trees cost nothing and give 5 Wood. The sawmill takes 5 Wood and gives 25 Cash.
			Job trees = Job("JobTrees", -3, new Goods[0], new int[0], new[] { Goods.Wood }, new[] { 5 });
			Job sawmill = Job("JobSawmill", 3, new[] { Goods.Wood }, new[] { 5 }, new[] { Goods.Cash }, new[] { 25 });
			BalanceMission balance = Obj("BalanceMission", 0, 0, 0).AddComponent<BalanceMission>();
			balance.gameObject.tag = "BalanceMission";
			// Block 0 asks for both jobs, with showLeft on; block 1 asks for 20 Cash.
			BalanceMissionBlock jobs = new BalanceMissionBlock(), cash = new BalanceMissionBlock();
			jobs.activate = jobs.showLeft = true;
			jobs.jobs = new[] { trees, sawmill };
			jobs.text = new Mesh("mission build");
			cash.activateGoods = true;
			cash.goods = Goods.Cash;
			cash.goodsCount = 20;
			cash.text = new Mesh("mission cash");
			balance.block = new[] { jobs, cash };
			// Mission ids 0 and 1 are the positions of the jobs block and the cash block in
			// balance.block.
			Mission("MissionJobs", 0, 3.5f);
			Mission("MissionCash", 1, 2.5f);

			ControllerFx fx = Obj("ControllerFx", 0, 0, 0).AddComponent<ControllerFx>();
			// listType and listPref are parallel: Framework pairs with the fireworks prefab and
			// Dust with the dust prefab.
			fx.listType = new[] { FxType.Framework, FxType.Dust };
			fx.listPref = new[] { Fireworks(), Host.Prefab(Obj("Dust", 0, 0, 0, null, "dust", 0)) };
			Obj("ControllerGamePref", 0, 0, 0).AddComponent<ControllerGamePref>().prefFXGoodsAdd = GoodsAdd();
			MGUIPanelLoader loader = Obj("MGUIPanelLoader", 0, 0, 0).AddComponent<MGUIPanelLoader>();
			// There are eleven slots indexed by MGUIPanels. Only the Congratulations slot is
			// filled; the other ten stay null.
			loader.prefPanels = new GameObject[11];
			loader.prefPanels[(int)MGUIPanels.Congratulations] = Congratulations();
			Train();
		}

		/// <summary>
		/// Makes a clickable world job at z 50 on layer 0, with a Collider so that Job.OnMouseDown
		/// fires. PriceBarter is added before Job because Job.Awake fetches it with GetComponent.
		/// payGoods/payCount and barterGoods/barterCount are parallel pairs.
		/// </summary>
		public static Job Job(string name, float x, Goods[] pay, int[] payCount, Goods[] barter, int[] barterCount)
		{
			GameObject g = Obj(name, x, -2, 50, null, name, 0);
			g.AddComponent<Collider>();
			PriceBarter p = g.AddComponent<PriceBarter>();
			p.payGoods = pay;
			p.payCount = payCount;
			p.barterGoods = barter;
			p.barterCount = barterCount;
			Job j = g.AddComponent<Job>();
			j.pointer = Quad(name + "Pointer", 0, 1, 0, g.transform, "pointer", false);
			return j;
		}

		public static MissionBlock Mission(string name, int id, float y)
		{
			// Each mission row is a button scaled to 2.5 by 0.8 at x -5. Its number, text, red
			// pixel, label and hidden close line sit at the same y, just in front of it at z 4.5
			// or 4.4.
			MGUIButton b = Button<MGUIButton>(name, -5, y, 5, null, "mission");
			b.transform.localScale = new Vector3(2.5f, 0.8f, 1);
			MissionBlock m = b.gameObject.AddComponent<MissionBlock>();
			m.blockID = id;
			m.num = Number(name + "Number", 1.5f, y, 4.5f);
			m.text = Quad(name + "Text", -5, y, 4.5f, null, "text").GetComponent<MeshFilter>();
			m.pixel = Quad(name + "Pixel", -6.5f, y, 4.5f, null, "pixel red").GetComponent<MeshFilter>();
			m.pixelGreen = new Mesh("pixel green");
			m.renderLeft = Quad(name + "Left", 0.8f, y, 4.5f, null, "left");
			m.lineClose = Quad(name + "Close", -5, y, 4.4f, null, "line close", false);
			// listRender holds the button, text and left-label renderers; the pixel and the close
			// line are not in it.
			m.listRender = new[] { b.renderer, m.text.renderer, m.renderLeft };
			return m;
		}

		public static GameObject Fireworks()
		{
			FxFireworks f = Obj("FxFireworks", 0, 0, 0, null, null, 0).AddComponent<FxFireworks>();
			// The firework object becomes a prefab for prefFireworks, and then the FxFireworks
			// object itself is returned as a prefab.
			f.prefFireworks = Host.Prefab(Obj("Firework", 0, 0, 0, null, "firework", 0));
			f.clipStart = Clip("fireworks start");
			f.clipBoom = new[] { Clip("boom") };
			return Host.Prefab(f.gameObject);
		}

		public static GameObject GoodsAdd()
		{
			GameObject g = Obj("FXGoodsAdd", 0, 0, 0);
			FXGoodsAdd f = g.AddComponent<FXGoodsAdd>();
			// goodsMeshIco and meshIco are parallel: index 1, Wood, gets the mesh "ico Wood".
			f.goodsMeshIco = new[] { Goods.Cash, Goods.Wood, Goods.Stone, Goods.Water };
			f.meshIco = new Mesh[4];
			for (int i = 0; i < 4; i++) f.meshIco[i] = new Mesh("ico " + f.goodsMeshIco[i]);
			f.icoMeshFilter = Quad("FXGoodsAddIco", -0.4f, 0, 0, g.transform, "ico").GetComponent<MeshFilter>();
			f.number = Number("FXGoodsAddNumber", 0, 0, 0, g.transform);
			return Host.Prefab(g);
		}

		/// <summary>
		/// Builds the Congratulations panel prefab. The panel quad at z 2 carries a Collider, and
		/// its children sit at negative local z, in front of it.
		/// </summary>
		public static GameObject Congratulations()
		{
			GameObject g = Obj("Congratulations", 0, 0, 2, null, "congratulations");
			g.AddComponent<Collider>();
			GUICongratulations c = g.AddComponent<GUICongratulations>();
			c.button = Button<MGUIButton>("Next", 0, -3, -0.5f, g.transform);
			string[] lines = { "ScoreLevel", "ScoreGoods", "ScoreFast", "ScoreTime", "ScoreTotal", "ScoreAll" };
			c.numbers = new MGUINumberCollectionLine[6];
			// Six score numbers, 0.6 apart starting from y 2: ScoreTotal, at i = 4, sits at y
			// -0.4.
			for (int i = 0; i < 6; i++) c.numbers[i] = Number(lines[i], 1, 2 - i * 0.6f, -0.2f, g.transform);
			// Good and Expert share one spot and both start hidden.
			c.text = new[] { Quad("TextGood", 0, 3, -0.2f, g.transform, "good", false), Quad("TextExpert", 0, 3, -0.2f, g.transform, "expert", false) };
			c.rendersHideOnEasy = new[] { Quad("LabelFast", -1, 0.8f, -0.2f, g.transform, "label fast"), Quad("LabelTime", -1, 0.2f, -0.2f, g.transform, "label time") };
			// renders holds the panel's own renderer, which exists because Obj got the mesh
			// "congratulations", plus the two labels hidden on easy.
			c.renders = new[] { g.renderer, c.rendersHideOnEasy[0], c.rendersHideOnEasy[1] };
			c.renderIsRecord = Quad("Record", 2.5f, -1, -0.2f, g.transform, "record", false);
			c.clipShock = Clip("shock");
			c.fxConfit = Host.Prefab(Obj("Confetti", 0, 0, 1, null, "confetti"));
			c.starRender = Quad("Star", 3, 2.5f, -0.3f, g.transform, "star", false);
			c.starTransform = c.starRender.transform;
			c.starTransform.localScale = new Vector3(3, 3, 1);
			FxFireworksOnScreen f = Obj("FireworksOnScreen", 0, 0, 0, null, null, 0).AddComponent<FxFireworksOnScreen>();
			f.prefFireworks = Host.Prefab(Obj("Firework", 0, 0, 0, null, "firework", 0));
			f.clipBoom = new[] { Clip("boom") };
			c.prefFxFireworksOnScreen = Host.Prefab(f.gameObject);
			return Host.Prefab(g);
		}

		public static Train Train()
		{
			Train t = Obj("TrainController", 0, 0, 0, null, null, 0).AddComponent<Train>();
			t.gameObject.tag = "Train";
			t.trDirection = Obj("TrainDirection", -8, 0, 60, null, null, 0).transform;
			t.trDirection.gameObject.AddComponent<Animation>();
			t.trTrain = Obj("Train", -100, 0, 0, null, "locomotive", 0).transform;
			// The locomotive's wheel clip is registered as "Moving", and each wagon's as "Take
			// 001".
			t.trTrain.gameObject.AddComponent<Animation>().AddClip(new AnimationClip("wheels", 1), "Moving");
			t.vagonsDirection = new Transform[2];
			Transform[] wagons = new Transform[3];
			Renderer[] cargo = new Renderer[3];
			for (int i = 0; i < 3; i++)
			{
				wagons[i] = Obj("Wagon" + (i + 1), -100, 0, 0, null, "wagon", 0).transform;
				wagons[i].gameObject.AddComponent<Animation>().AddClip(new AnimationClip("wagon wheels", 1), "Take 001");
				cargo[i] = Quad("Cargo" + (i + 1), 0, 0.5f, 0, wagons[i], "cargo");
				// Only the first two wagons get a direction transform with an Animation; the third
				// gets none.
				if (i < 2) (t.vagonsDirection[i] = Obj("WagonDirection" + (i + 1), -8, 0, 60, null, null, 0).transform).gameObject.AddComponent<Animation>();
			}
			// Wagon 2 appears in both vagons and vagonsRnd. The seven renders are the locomotive,
			// the three wagons and their three cargo quads.
			t.vagons = new[] { wagons[0], wagons[1] };
			t.vagonsRnd = new[] { wagons[1], wagons[2] };
			t.renders = new[] { t.trTrain.renderer, wagons[0].renderer, wagons[1].renderer, wagons[2].renderer, cargo[0], cargo[1], cargo[2] };
			// One 10-second path clip through three points on z 60, running from x -8 to x 8.
			t.clipDirections = new[] { new AnimationClip("path", 10, new Vector3(-8, 0, 60), new Vector3(0, 0, 60), new Vector3(8, 0, 60)) };
			t.smokeBlack = Obj("SmokeBlack", 0, 0, 0, t.trTrain, null, 0).AddComponent<ParticleSystem>();
			t.smokeWhite = Obj("SmokeWhite", 0, 0, 0, t.trTrain, null, 0).AddComponent<ParticleSystem>();
			t.clipTootSmall = new[] { Clip("toot small") };
			t.clipTootWaiting = new[] { Clip("toot waiting") };
			t.clipStopVapor = Clip("stop vapor");
			t.clipTootBig = Clip("toot big");
			t.clipMove = Clip("train move");
			t.clipStoping = Clip("train stopping");
			// The stoppers sit at x -3 and x 3 on the train's line at z 60, with train speeds 0.3
			// and 0.6.
			Stopper("StopperStation", -3, 0.3f);
			Stopper("StopperBridge", 3, 0.6f);
			return t;
		}

		public static TrainStopper Stopper(string name, float x, float speed)
		{
			GameObject g = Obj(name, x, 0, 60, null, null, 0);
			g.tag = "TrainStopper";
			TrainStopper s = g.AddComponent<TrainStopper>();
			s.activate = s.playSound = true;
			s.speedTrain = speed;
			return s;
		}
	}
}
