/// <summary>
/// Unlocks each achievement once, keeps it with SaveData and reports it to the game services.
/// Also counts this game's score, ropes, bugs and leaves, added to the running totals at game over.
/// </summary>
public static class Achievements {

	/// <summary>
	/// Each id serves both as the SaveData key and as the id sent to GameServices, so renaming one
	/// changes both.
	/// </summary>
	public static string id_twoatatime = "twoatatime";
	public static string id_wormfood = "wormfood";
	public static string id_waitaminute = "waitaminute";
	public static string id_hurdleabigbird = "hurdleabigbird";
	public static string id_getoutofmyway = "getoutofmyway";
	public static string id_flytwice = "flytwice";
	public static string id_crazyflyer = "crazyflyer";
	public static string id_garbagecollector = "garbagecollector";

	private static int _score = 0;
	private static int _ropeCount = 0;
	private static int _bugCount = 0;
	private static int _leafCount = 0;

	public static void achievementHandler(string id){//=======unlock once
		// The saved flag is checked first, so GameServices hears of each id only once per save. A
		// value of 1 marks it unlocked.
		if(SaveData.isAchievementUnlocked(id) == 1){
			return;
		}
		SaveData.setAchievementUnlocked(id, 1);
		GameServices.UnlockAchievement(id);
	}

	public static void scoreHandler(int score){
		// This stores rather than adds: the last score passed in is what saveGrindNumbers adds.
		_score = score;
	}

	public static void ropeCountHandler(){
		_ropeCount++;
	}

	public static void bugCountHandler(){
		_bugCount++;
	}

	public static void leafCountHandler(){
		_leafCount++;
	}

	public static void saveGrindNumbers(){//=======add this game's counts to the totals, then drop them so they are added once
		SaveData.setAchievementScore("total_score", SaveData.getAchievementScore("total_score") + _score);
		SaveData.setAchievementScore("total_ropes", SaveData.getAchievementScore("total_ropes") + _ropeCount);
		SaveData.setAchievementScore("total_bugs", SaveData.getAchievementScore("total_bugs") + _bugCount);
		SaveData.setAchievementScore("total_leaves", SaveData.getAchievementScore("total_leaves") + _leafCount);
		resetGrindNumbers();
	}

	/// <summary>
	/// Calling this on its own drops the current game's counts without saving them.
	/// </summary>
	public static void resetGrindNumbers(){
		_score = 0;
		_ropeCount = 0;
		_bugCount = 0;
		_leafCount = 0;
	}
}
