/*
 * Drives single game parts against the stub host: profiles, display settings, mesh GUI buttons,
 * scroll and number widgets, and panel loading. Each test starts with Run.Start, most build a
 * small scene with Run.Scene and Build, then frames are stepped through Run.Do or Host.Frame and
 * checked through Run.Shown and Run.Get. Host.mouse, Host.button and Host.touches are set directly
 * to feed the Input stub, which derives a button press from the change since the previous frame.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class PartsTests
{
	[Fact]
	public void Profiles_DefaultsCreateRenameDeleteAndCheatcode()
	{
		// A fresh profile named "Gamer" is expected to hold 40 level slots with only the first
		// open, zero scores, multiclick on and music at full volume.
		Run.Start("Menu");
		Localization._this._playerName = "Gamer";
		Assert.Equal("Gamer", Profile.Name);
		bool[] open = Profile.GetLineBool(Profile.Keys.LevelOpen, true);
		Assert.Equal(40, open.Length);
		Assert.True(open[0]);
		Assert.False(open[1]);
		Assert.Equal(new int[40], Profile.GetLineInt(Profile.Keys.LevelScores, true));
		Assert.True(Profile.GetBool(Profile.Keys.GameModeMulticlick, true));
		Assert.Equal(1f, Profile.GetFloat(Profile.Keys.VolumeMusic, false));

		Profile.CreatePlayer("Anna", 3);
		Assert.Equal(3, Profile.ActiveProfile);
		Profile.SetLineInt(Profile.Keys.LevelScores, 2, 120, 40, true);
		Assert.Equal(new[] { 0, 0, 120, 0 }, Profile.GetLineInt(Profile.Keys.LevelScores, true).Take(4));
		Profile.SetInt(Profile.Keys.PlayerScores, 120, true);
		Assert.Equal(120, Profile.GetInt(Profile.Keys.PlayerScores, 3));
		// Slot 10 is refused and the active profile stays 3.
		Profile.ActiveProfile = 10;
		Assert.Equal(3, Profile.ActiveProfile);
		Profile.NameRename(3, "Bob");
		Profile.NameRename(5, "Nobody");
		// Names come back by slot, so "Bob" sits at index 3 and unused slots read as empty.
		Assert.Equal(new[] { "Gamer", "", "", "Bob", "" }, Profile.GetNames().Take(5));
		Assert.False(Profile.NameCorrect(""));

		// deleting the active profile makes the first one left active
		Profile.Delete(3);
		Assert.False(Profile.PlayerIs(3));
		Assert.Equal(0, Profile.ActiveProfile);
		Assert.Equal(0, Profile.GetInt(Profile.Keys.PlayerScores, 3));
		Assert.Equal("Gamer", Profile.Name);

		// the cheat code name opens every level
		Profile.CreatePlayer(Profile.CHEATCODE, 4);
		Assert.True(Profile.IsCheatcode());
		Assert.All(Profile.GetLineBool(Profile.Keys.LevelOpen, true), Assert.True);
	}

	[Fact]
	public void Display_ResolutionsByAspectReplaceEventPanelsAndFov()
	{
		Run.Start();
		// The list is grouped by aspect: the three 4:3 sizes, 1280x1024 at 5:4, then the two 16:9
		// sizes; 2560x1080 is not among them.
		Assert.Equal("640x480 800x600 1024x768 1280x1024 1280x720 1920x1080", string.Join(" ", Display.Resolutions().Select(r => r.width + "x" + r.height)));
		Assert.False(Display.ResolutionIs(2560, 1080));
		Run.Scene(() => Build.Obj("Panel", 0, 0, 5).AddComponent<MGUIFfixingPanelOnScreen>().point = MGUIFfixingPanelOnScreen.PointOnScreen.UpRight);
		Camera gui = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		Transform panel = Host.Find("Panel").transform;
		// Pinned up-right on the default 800x600 screen, the panel projects to the top-right
		// corner, (800, 600).
		Assert.Equal(new Vector3(800, 600, 5), gui.WorldToScreenPoint(panel.position));

		int replaced = 0;
		EventHandler count = () => replaced++;
		Display.EventReplaceResolution += count;
		Display.SetResolution(1280, 720, false);
		// The event fires only after a frame has run, not inside SetResolution.
		Assert.Equal(0, replaced);
		Run.Do("wait 0.04");
		Display.EventReplaceResolution -= count;
		Assert.Equal(1, replaced);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(new Vector3(1280, 720, 5), gui.WorldToScreenPoint(panel.position));

		// At 1280x720 the main camera's field of view is expected near 9.6, at 1280x1024 near
		// 13.6, to two decimals.
		Display.UpdateFOV();
		Assert.Equal(9.6f, Camera.main.fieldOfView, 2);
		Display.SetResolution(1280, 1024, false);
		Display.UpdateFOV();
		Assert.Equal(13.6f, Camera.main.fieldOfView, 2);
	}

	[Fact]
	public void MeshGui_ButtonHoverDescriptionPushAndBlock()
	{
		Run.Start();
		MGUIButton button = null;
		Run.Scene(() =>
		{
			button = Build.Button<MGUIButton>("Button", 0, 0, 5);
			button.effectOnButton = new Mesh("button lit");
			button.description = Build.Quad("Description", 0, 1, 5, null, "description", false).gameObject.AddComponent<MGUIDescriptionElement>();
			Build.Quad("Far", 3, 3, 5);
		});
		int pushes = 0, outs = 0;
		button.eventPushOnButton += b => pushes++;
		button.eventCursorOutButton += b => outs++;
		// Hovering swaps in the lit mesh at once, while the description waits: absent right away,
		// shown after 1.2 seconds.
		Run.Do("hover Button");
		Assert.Equal("button lit", Run.Shown("Button"));
		Assert.Null(Run.Shown("Description"));
		Run.Do("wait 1.2");
		Assert.Equal("description", Run.Shown("Description"));
		Run.Do("click Button");
		Assert.Equal(1, pushes);
		Assert.True(ControllerInput.IsMGUIContat);

		// A blocked button ignores the click, so pushes stays at 1.
		button.BlockButton = true;
		Run.Do("click Button");
		Assert.Equal(1, pushes);
		button.BlockButton = false;
		Run.Do("hover Far", "wait 0.1");
		Assert.Equal("Button", Run.Shown("Button"));
		Assert.Null(Run.Shown("Description"));
		Assert.True(outs >= 1);
		Assert.False(ControllerInput.IsMGUIContat);

		// touch mode: a tap on the button pushes it, with the mouse away, and counts as a key
		Run.Do("hover Button");
		// The button's screen point is taken from the hover, then the mouse moves to Far so only
		// the touch can reach the button.
		Vector3 tap = Host.mouse;
		Run.Do("hover Far");
		Run.Get<ControllerInput>("ControllerInput").touchMode = true;
		Host.touches = new[] { new Touch { position = new Vector2(tap.x, tap.y), phase = TouchPhase.Began } };
		Host.Frame(0.02f);
		Assert.Equal(2, pushes);
		Assert.True(ControllerInput.AnyKey);
	}

	[Fact]
	public void MeshGui_Rules_ScrollElementLineNumbersMeshListAndPanels()
	{
		Run.Start();
		Run.Scene(() =>
		{
			GameObject scroll = Build.Quad("Scroll", 0, 0, 5).gameObject;
			scroll.AddComponent<Collider>();
			scroll.AddComponent<MGUIButtonScroll>().SizeScroll = 2;
			GameObject element = Build.Quad("Element", 0, -3, 5).gameObject;
			element.AddComponent<MGUIElement>();
			Build.Quad("Child", 0, 0, 0, element.transform);
			Build.Quad("Line", 0, 3, 5).gameObject.AddComponent<MGUILine>();
			Build.Number("Number", -3, 2, 5).toLeft = true;
			Build.Quad("Frames", 3, 3, 5).gameObject.AddComponent<MeshList>().meshes = new[] { new Mesh("frame 0"), new Mesh("frame 1") };
			MGUIPanelLoader loader = Build.Obj("MGUIPanelLoader", 0, 0, 0).AddComponent<MGUIPanelLoader>();
			loader.prefPanels = new GameObject[11];
			// The array has 11 slots indexed by MGUIPanels values; Host.Prefab takes each panel
			// out of the scene so it exists only through instantiation.
			loader.prefPanels[(int)MGUIPanels.Options] = Host.Prefab(Build.Obj("Options", 1, 2, 3));
			loader.prefPanels[(int)MGUIPanels.Options].AddComponent<MGUIPanel>();
			loader.prefPanels[(int)MGUIPanels.Scores] = Host.Prefab(Build.Obj("Scores", 0, 0, 3));
		});
		MGUIButtonScroll s = Run.Get<MGUIButtonScroll>("Scroll");
		int moves = 0;
		s.eventMove += () => moves++;
		// Holding the button and moving the mouse 200 pixels right drags the scroll; after
		// release, another 0.1 s adds no moves.
		Run.Do("hover Scroll");
		Host.button = true;
		Run.Do("wait 0.02");
		Host.mouse += new Vector3(200, 0, 0);
		Run.Do("wait 0.5");
		Host.button = false;
		Run.Do("wait 0.1");
		int moved = moves;
		Assert.True(moved > 0);
		Assert.InRange(s.GetScrollLevel, 0.01f, 1f);
		Run.Do("wait 0.1");
		Assert.Equal(moved, moves);
		// The level is clamped to 0..1: 3 gives 1 and -1 gives 0.
		s.SetScrollLevel = 3;
		Assert.Equal(1f, s.GetScrollLevel);
		s.SetScrollLevel = -1;
		Assert.Equal(0f, s.GetScrollLevel);

		MGUIElement e = Run.Get<MGUIElement>("Element");
		// Hiding the children hides Child; showing the element still leaves it unshown, and
		// showing the children brings Child back.
		e.ShowChildrens = false;
		Assert.Null(Run.Shown("Child"));
		e.Show = true;
		Assert.Null(Run.Shown("Element"));
		e.ShowChildrens = true;
		Assert.Equal("Child", Run.Shown("Child"));

		MGUILine line = Run.Get<MGUILine>("Line");
		line.Size = 0.25f;
		Assert.Equal(new Vector3(0.25f, 1, 1), line.SizeVector3);

		MGUINumberCollectionLine n = Run.Get<MGUINumberCollectionLine>("Number");
		// 1234567 is capped at 999999 once a frame has passed; a colour then shows as a suffix in
		// brackets.
		n.SetNumber(1234567);
		Run.Do("wait 0.02");
		Assert.Equal("999999", Run.Shown("Number"));
		n.SetNumber(12, MGUINumberColor.Red);
		Assert.Equal("12 (red)", Run.Shown("Number"));
		n.SetColor(MGUINumberColor.Gray);
		Assert.Equal("12 (gray)", Run.Shown("Number"));
		n.Clear();
		Assert.Null(Run.Shown("Number"));

		MeshList frames = Run.Get<MeshList>("Frames");
		// There is no frame 2 among the two meshes, so frame 1 stays.
		frames.SetFrame(1);
		frames.SetFrame(2);
		Assert.Equal("frame 1", Run.Shown("Frames"));

		// The Options panel is parented to the GUI camera, keeps its prefab local position (1, 2,
		// 3) and receives the flag true and param 7.
		GameObject panel = MGUIPanelLoader.LoadPanel(MGUIPanels.Options, true, 7);
		Assert.Equal(GameObject.FindGameObjectWithTag("CameraGUI").transform, panel.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), panel.transform.localPosition);
		Assert.True(panel.GetComponent<MGUIPanel>().openOldPanel);
		Assert.Equal(7, panel.GetComponent<MGUIPanel>().param);
		MGUIPanelLoader.LoadPanel(MGUIPanels.Scores);
		// Loading Scores over it and then going back opens Options again, so two "Options(Clone)"
		// objects exist.
		MGUIPanelLoader.OpenOldPanel();
		Assert.Equal(2, Host.Objects.Count(g => g.name == "Options(Clone)"));
	}
}
