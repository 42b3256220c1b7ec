/*
 * Holds the scene names and the level-progression rules. Level scenes are named "Level" followed
 * by their number, and GetNomberLevel reads that number from the loaded scene's name. After a
 * level, SaveDataLevel stores completion, unlocking, the fast-end flag and record scores, and
 * NextLevelScene picks the scene to go to.
 */
using UnityEngine;

public class Scenes {

    public static bool DEMO_MODE = false;
    public static int DEMO_COUNT_LEVEL = 10;

	public static string NameMenu = "Menu";
	public static string NameHistory = "History";
	public static string NameFinalFirst = "FinalFirst";
    public static string NameFinalMaxEnd = "FinalMaxEnd";
	public static string NameSelectLevel = "SelectLevel";
    public static string NameDemoSpecialScreen = "DemoSpecialScreen";

	public static void NextLevelScene(){
	
		int nomberLevel = GetNomberLevel();

        // The order matters. The demo limit is checked first, then the last level goes to
        // FinalFirst. Next comes FinalMaxEnd, shown only the first time every level is fast-ended,
        // since its flag is then stored. Otherwise the game moves to the next level.
        if (DEMO_MODE && nomberLevel >= DEMO_COUNT_LEVEL)
        {
            ScreenFade.SwitchScene(Scenes.NameMenu, true);
        }
        else if (nomberLevel == Profile.MAX_LEVEL)
        {
            ScreenFade.SwitchScene(NameFinalFirst, true);
        }
        else if(!Profile.GetBool(Profile.Keys.FirstShowOverFastHistory,true) && IsFastEndAllLevel()){
            Profile.SetBool(Profile.Keys.FirstShowOverFastHistory,true,true);
            ScreenFade.SwitchScene(NameFinalMaxEnd, true);
        }
        else
        {
            ScreenFade.SwitchScene("Level" + (nomberLevel + 1), true);
        }
	
	}

	public static void SaveDataLevel(){
	
		int l = GetNomberLevel();

		// Profile arrays are zero-based: for "Level3", index 2 is marked ended and index 3, the
		// next level, is opened.
		Profile.SetLineBool(Profile.Keys.LevelEnd,l - 1,true,Profile.MAX_LEVEL,true);



		if(l != Profile.MAX_LEVEL && !Profile.GetLineBool(Profile.Keys.LevelOpen,true)[l])
			Profile.SetLineBool(Profile.Keys.LevelOpen,l,true,Profile.MAX_LEVEL,true);

		// The fast-end flag is set only outside no-time mode or on level 1, and only if the level
		// timer never reached its red zone.
		if(!Profile.GetBool(Profile.Keys.GameModeNoTime,true) || l == 1){
            if (!Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[l - 1] && !GUILevelTimer.GetRedZone())
                Profile.SetLineBool(Profile.Keys.LevelFastEnd, l - 1, true, Profile.MAX_LEVEL, true);

        }

		if(Scores.IsLevelRecord()){
			Profile.SetLineInt(Profile.Keys.LevelScores,l - 1,Scores.GetScoresOnThisLevel(),Profile.MAX_LEVEL,true);
			Profile.SetInt(Profile.Keys.PlayerScores,Scores.GetGlobalScores(),true);

		}
	
	}


    public static bool IsFastEndAllLevel()
    {

        bool[] levels = Profile.GetLineBool(Profile.Keys.LevelFastEnd, true);

        int levelsIsActive = 0;

        foreach (bool b in levels)
        {
            if (b)
                levelsIsActive++;
        }

        // Counts the true entries; MAX_LEVEL of them means every level was fast-ended.
        if (levelsIsActive >= Profile.MAX_LEVEL)
            return true;

        return false;

    }


	public static int GetNomberLevel(){
	
		string n = Application.loadedLevelName;
		
		string nl = string.Empty;
		
		// Skips the five characters of "Level", so "Level12" gives 12. int.Parse throws if the
		// rest is not a number, so this works only in level scenes.
		for(int i = 5; i < n.Length; i++)
		{
			nl += n[i];
		}
		
		return int.Parse(nl);
	
	}


}
