using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the cross-promotion plugin's more-games page: no browser here, so each opening is
/// recorded in calls and printed.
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

	public List<string> calls = new List<string>();

	public void OpenMoreRalnozo() {
		calls.Add("OpenMoreRalnozo()");
		Debug.Log("CrossPromotion.OpenMoreRalnozo()");
	}
}
