using UnityEngine;

/// <summary>
/// Stand-in for the licensing portal's links (App Store, Google Play, more games): no browser
/// here, so each link asked for is printed.
/// </summary>
public class DaltavikGamesAPI {

	private static DaltavikGamesAPI _instance;
	public static DaltavikGamesAPI instance {
		get {
			if (_instance == null) {
				_instance = new DaltavikGamesAPI();
			}
			return _instance;
		}
	}


	private void record(string call) {
		Debug.Log("DaltavikGamesAPI." + call);
	}

	public void OpenAppStoreLink() {
		record("OpenAppStoreLink()");
	}

	public void OpenGooglePlayLink() {
		record("OpenGooglePlayLink()");
	}

	public void ShowDaltavikMoreGames() {
		record("ShowDaltavikMoreGames()");
	}
}
