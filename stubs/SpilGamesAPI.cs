using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the web game portal's API: awards, score submission and the portal's branding
/// logo. Calls are recorded in calls and printed with Debug.Log; awards are kept once each.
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

	public List<string> calls = new List<string>();
	public List<string> awarded = new List<string>();
	public bool logoShown;

	private void record(string call) {
		calls.Add(call);
		Debug.Log("SpilGamesAPI." + call);
	}

	public void AwardSubmit(string id) {
		record("AwardSubmit(" + id + ")");
		if (!awarded.Contains(id)) {
			awarded.Add(id);
		}
	}

	public void ScoreSubmit(int score) {
		record("ScoreSubmit(" + score + ")");
	}

	public void showLogo() {
		logoShown = true;
		record("showLogo()");
	}

	public void hideLogo() {
		logoShown = false;
		record("hideLogo()");
	}
}
