using UnityEngine;

public static class GameSettings {

	public enum PlatformTypes { ios, android, web };

	public static string IOS_LEADERBOARD = "ios_leaderboard";
	public static string GOOGLE_LEADERBOARD = "google_leaderboard";
	public static string WEB_LEADERBOARD = "webID";

	public static PlatformTypes getPlatform(){//=======platform the game runs on, as the host sets it
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return PlatformTypes.ios;
		}else if(Application.platform == RuntimePlatform.Android){
			return PlatformTypes.android;
		}
		// Anything but iPhone or Android, the editor and desktop included, is treated as web.
		return PlatformTypes.web;
	}
}
