using UnityEngine;

/// <summary>
/// Stand-in for the web game portal's API: awards, score submission and the portal's branding
/// logo. Each call is printed with Debug.Log.
/// </summary>
public class SpilGamesAPI {

	public static bool QA_DEBUG = true;
	public static bool hasScores = true;
	// The portal's award count: award1 to award5.
	public static int awards = 5;

	private static SpilGamesAPI _instance;
	public static SpilGamesAPI instance {
		get {
			if (_instance == null) {
				_instance = new SpilGamesAPI();
			}
			return _instance;
		}
	}


	private void record(string call) {
		Debug.Log("SpilGamesAPI." + call);
	}

	public void AwardSubmit(string id) {
		record("AwardSubmit(" + id + ")");
	}

	public void ScoreSubmit(int score) {
		record("ScoreSubmit(" + score + ")");
	}

	public void showLogo() {
		record("showLogo()");
	}

	public void hideLogo() {
		record("hideLogo()");
	}
}
