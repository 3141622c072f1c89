using UnityEngine;

public class SaveData : MonoBehaviour {
	public static void saveHighScore(int score){//=========save high score
		PlayerPrefs.SetInt("highScore", score);
	}
	/// <summary>
	/// Returns 0 when no high score has been saved yet.
	/// </summary>
	public static int getHighScore(){//=========return current highscore
		return PlayerPrefs.GetInt("highScore");
	}
	public static void saveTodayHighScore(int score){//=========save daily high score
		PlayerPrefs.SetInt("todayHighscore", score);
	}
	public static int getTodayHighScore(){//=========get today's high score
		return PlayerPrefs.GetInt("todayHighscore");
	}
	public static void setDayLastPlayed(int dayOfYear){//=======record the last day played
		PlayerPrefs.SetInt ("dayLastPlayed", dayOfYear);
	}
	public static int getLastPlayedDay(){//===========get last day played
		// GetInt gives 0 for a missing key, so this returns 0 before any day is stored.
		return PlayerPrefs.GetInt ("dayLastPlayed");
	}
	public static void clearAllSaveData(){//=======clear all save data
		// Removes every PlayerPrefs key, achievements and scores included.
		PlayerPrefs.DeleteAll ();
	}
	/// <summary>
	/// Shares its key space with setAchievementScore; using the same name for both makes one
	/// overwrite the other.
	/// </summary>
	public static void setAchievementUnlocked(string achievement, int val){
		//val = 1 to unlocked
		//val = 0 for not unlocked
		//val coorelates with bit 0 and 1
		PlayerPrefs.SetInt (achievement, val);
	}
	public static int isAchievementUnlocked(string achievement){//==========flag to see if achievement was unlocked
		return PlayerPrefs.GetInt (achievement);
	}
	public static void setAchievementScore(string achievement, int score){//=======save achievement's required score
		PlayerPrefs.SetInt (achievement, score);
	}
	public static int getAchievementScore(string achievement){//while not needed, getting the score per achievement
		return PlayerPrefs.GetInt (achievement);
	}
}
