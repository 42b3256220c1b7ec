/*
 * Computes level scores from play state and saved profile data. The instance keeps the points
 * earned in the current level and shows them. GetScores builds the other parts, such as goods
 * held, speed bonus and time left, and combines them into totals. The record checks compare a
 * stored level score with the current total.
 */
using UnityEngine;

public class Scores : MonoBehaviour {
	public MGUINumberCollectionLine num;

	private int scoresOnLevel;
	private static Scores _this;
	
	/// <summary>
	/// Points per fast finish, full time, and per unit of goods held.
	/// </summary>
	private static int SCORE_FASTGAME = 100;
	private static int SCORE_FULLTIME = 100;
	private static int SCORE_GOODS = 5;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	public static void AddOnLevel(int scores) {
		_this.scoresOnLevel += scores;
		_this.num.SetNumber(_this.scoresOnLevel);
	}
	
	public static int GetScores(ScoresType t) {
		// If no instance exists, the Level request falls through every branch and returns 0.
		if(_this != null && t == ScoresType.Level) {
			return _this.scoresOnLevel;
		}
		else if(t == ScoresType.FreeGoods) {
			// Counts every good in the Bank at 5 points a unit. Example: 10 Cash and 4 of another
			// good give 70.
			int count = 0;
			foreach(int i in Bank.GetList.Values) {
				count += i * SCORE_GOODS;
			}
			
			return count;
		}
		else if(t == ScoresType.FastGame) {
			// The bonus applies only in timed mode and outside the red zone. GameModeNoTime
			// defaults to true.
			if(!GUILevelTimer.GetRedZone() && !Profile.GetBool(Profile.Keys.GameModeNoTime, true)) {
				return SCORE_FASTGAME;
			}
			else {
				return 0;
			}
		}
		else if(t == ScoresType.FreeTime) {
			// Example: if GetFullTimeEnd returns 0.25, this gives 75.
			return (int)(SCORE_FULLTIME * (1f - GUILevelTimer.GetFullTimeEnd()));
		}
		else if(t == ScoresType.Global) {
			int[] ints = Profile.GetLineInt(Profile.Keys.LevelScores, true);
			int count = 0;
			foreach(int i in ints) {
				count += i;
			}
			return count;
		}
		else if(t == ScoresType.NewCalcLevel) {
			return GetScores(ScoresType.Level) + GetScores(ScoresType.FreeGoods) +
				GetScores(ScoresType.FastGame) + GetScores(ScoresType.FreeTime);
		}
		else if(t == ScoresType.NewCalcGlobal) {
			return GetScores(ScoresType.NewCalcLevel) + GetScores(ScoresType.Global);
		}
		else if(t == ScoresType.NewCalcLevelNoTime) {
			return GetScores(ScoresType.Level) + GetScores(ScoresType.FreeGoods);
		}
		else if(t == ScoresType.NewCalcGlobalNoTime) {
			return GetScores(ScoresType.NewCalcLevelNoTime) + GetScores(ScoresType.Global);
		}
		return 0;
	}
	
	public static int GetScoresOnThisLevel() {
		int score = 0;
		// Timed mode adds the fast-game and free-time parts.
		if(!Profile.GetBool(Profile.Keys.GameModeNoTime, true)) {
			score = GetScores(ScoresType.NewCalcLevel);
		}
		else {
			score = GetScores(ScoresType.NewCalcLevelNoTime);
		}
		return score;
	}
	
	public static int GetGlobalScores() {
		return GetScores(ScoresType.Global);
	}
	
	/// <summary>
	/// Levels count from 1, so level 1 reads element 0.
	/// </summary>
	public static int GetScoresOnLevel(int l) {
		int[] records = Profile.GetLineInt(Profile.Keys.LevelScores, true);
		return records[l-1];
	}
	
	public static bool IsLevelRecord() {
		int recordOnLevel = GetScoresOnLevel(Scenes.GetNomberLevel());
		int scoresOnLevel = GetScoresOnThisLevel();
		return recordOnLevel < scoresOnLevel;
	}
	
	public static bool IsLevelRecord(int oldS) {
		int scoresOnLevel = GetScoresOnThisLevel();
		return oldS < scoresOnLevel;
	}
}
