using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the mobile game-services plugin: leaderboards, achievements, analytics, social
/// share, exit dialog, sign-in, video ads and in-app billing. Nothing leaves the machine: every call
/// is printed with Debug.Log. Billing always answers unpaid.
/// </summary>
public static class GameServices {

	public enum SocialServices { Facebook, Twitter, Generic }

	private static Dictionary<string, int> _bestScores = new Dictionary<string, int>();
	private static List<string> _achievements = new List<string>();
	private static bool _signedIn;

	private static void record(string call) {
		Debug.Log("GameServices." + call);
	}

	public static void SubmitScore(string board, int score) {
		record("SubmitScore(" + board + ", " + score + ")");
		if (!_bestScores.ContainsKey(board) || score > _bestScores[board]) {
			_bestScores[board] = score;
		}
	}

	public static void ShowLeaderboard(string board) {
		int best;
		_bestScores.TryGetValue(board, out best);
		record("ShowLeaderboard(" + board + "): best " + best);
	}

	public static void UnlockAchievement(string id) {
		record("UnlockAchievement(" + id + ")");
		if (!_achievements.Contains(id)) {
			_achievements.Add(id);
		}
	}

	public static void ShowAchievements() {
		record("ShowAchievements(): " + string.Join(", ", _achievements));
	}

	public static void TrackScreenView(string name) {
		record("TrackScreenView(" + name + ")");
	}

	public static void TrackEvent(string category, string action, string label) {
		record("TrackEvent(" + category + ", " + action + ", " + label + ")");
	}

	public static void SocialShareWithScreenshot(SocialServices service, string message) {
		record("SocialShareWithScreenshot(" + service + ", " + message + ")");
	}

	// The player confirms the exit, and the game hears it as the plugin's message would tell it.
	public static void ShowExitConfirm() {
		record("ShowExitConfirm()");
		GameObject.FindWithTag("GameController").GetComponent<GameController>().ExternalQuit();
	}

	public static bool IsPlayerSignedIn() {
		record("IsPlayerSignedIn(): " + _signedIn);
		return _signedIn;
	}

	public static void ForceSignIn() {
		_signedIn = true;
		record("ForceSignIn()");
	}

	public static void ForceSignOut() {
		_signedIn = false;
		record("ForceSignOut()");
	}

	// The purchase is never made.
	public static void RemoveAdsInApp() {
		record("RemoveAdsInApp(): not paid");
	}

	public static void RestoreInApp() {
		record("RestoreInApp(): nothing bought");
	}

	// The stand-in's video needs no download, so one is always ready.
	public static bool IsVideoAdAvailable() {
		record("IsVideoAdAvailable(): True");
		return true;
	}

	// The video ends at once, and its completion goes to the game as the plugin's message would.
	public static void ShowVideoAd() {
		record("ShowVideoAd()");
		GameObject.FindWithTag("GameController").GetComponent<GameController>().continueGame();
	}
}
