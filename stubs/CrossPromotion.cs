using UnityEngine;

/// <summary>
/// Stand-in for the cross-promotion plugin's more-games page: no browser here, so each opening is
/// printed.
/// </summary>
public class CrossPromotion {

	private static CrossPromotion _instance;
	public static CrossPromotion instance {
		get {
			if (_instance == null) {
				_instance = new CrossPromotion();
			}
			return _instance;
		}
	}


	public void OpenMoreRalnozo() {
		Debug.Log("CrossPromotion.OpenMoreRalnozo()");
	}
}
