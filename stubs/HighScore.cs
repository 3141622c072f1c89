using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the online score board, kept in memory and empty at start. Submit adds an entry in
/// score order (best first, an equal score after the older one); Retrieve fills highScores with the
/// page of up to ten entries from a 1-based rank. Both answer at once and set their flag.
/// </summary>
public class HighScore {

	public class Entry {
		public int rank;
		public string userName;
		public int value;
	}

	private static HighScore _instance;
	public static HighScore instance {
		get {
			if (_instance == null) {
				_instance = new HighScore();
			}
			return _instance;
		}
	}

	public List<Entry> highScores = new List<Entry>();
	public bool isSubmitted;
	public bool isLoaded;
	private List<Entry> _board = new List<Entry>();

	// One board: mode is only printed.
	public void Submit(string name, int score, int mode) {
		Debug.Log("HighScore.Submit(" + name + ", " + score + ", " + mode + ")");
		int i = 0;
		while (i < _board.Count && _board[i].value >= score) {
			i++;
		}
		_board.Insert(i, new Entry { userName = name, value = score });
		for (i = 0; i < _board.Count; i++) {
			_board[i].rank = i + 1;
		}
		PlayerPrefs.SetInt("lastScoreSubmitted", score);
		isSubmitted = true;
	}

	public void Retrieve(int fromRank) {
		int start = Mathf.Min(fromRank - 1, _board.Count);
		highScores = _board.GetRange(start, Mathf.Min(10, _board.Count - start));
		Debug.Log("HighScore.Retrieve(" + fromRank + "): " + highScores.Count + " entries");
		isLoaded = true;
	}
}
