using UnityEngine;

/// <summary>
/// Stand-in for the interstitial ad network: LoadAd loads one ad, and the next break (a restart or
/// the end of a game) shows it if one is loaded. Each call is printed.
/// </summary>
public class AdsManager {

	private static AdsManager _instance;
	public static AdsManager instance {
		get {
			if (_instance == null) {
				_instance = new AdsManager();
			}
			return _instance;
		}
	}

	public bool adLoaded;

	private void record(string call) {
		Debug.Log("AdsManager." + call);
	}

	public void LoadAd() {
		adLoaded = true;
		record("LoadAd()");
	}

	public void RestartPressed() {
		record("RestartPressed()" + showAd());
	}

	public void EndOfGame() {
		record("EndOfGame()" + showAd());
	}

	private string showAd() {
		if (!adLoaded) {
			return ": no ad loaded";
		}
		adLoaded = false;
		return ": interstitial shown";
	}
}
