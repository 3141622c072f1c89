using UnityEngine;

/// <summary>
/// One line of the scores table: rank, name and score, each a TextMesh on a child named for it.
/// </summary>
public class HighScoreLine : MonoBehaviour {

	public void displayRank (string rank) {
		transform.Find("Rank").GetComponent<TextMesh>().text = rank;
	}

	public void displayName (string playerName) {
		transform.Find("Name").GetComponent<TextMesh>().text = playerName;
	}

	public void displayScore (string score) {
		transform.Find("Score").GetComponent<TextMesh>().text = score;
	}
}
