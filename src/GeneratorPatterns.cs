using UnityEngine;

/// <summary>
/// The level patterns. A row is five comma-separated columns, left to right: "-" is empty, a
/// number is a GameController R_ code (1 fly, 2 moving fly, 3 worm, 4 spider, 6 walker, 7 still
/// bird, 9 flyer, 10 double flyer, 11 fatty, 12 chaser, 13 fly-by, 14 rubbish). Fatties and still
/// birds are kept to the middle three columns, as their x is scaled by 1.5.
/// </summary>
public class GeneratorPatterns : MonoBehaviour {

	private string[] _startSet = {"-,1,-,-,-", "-,-,-,3,-", "-,-,2,-,-", "-,4,-,-,-"};

	private string _halfObj = "-,-,1,-,-";

	// levels 1 to 4, rows with bugs
	private string[][] _foodRows = {
		new string[] {"-,1,-,-,-", "-,-,-,3,-", "-,-,2,-,-", "-,1,-,6,-", "-,-,4,-,-"},
		new string[] {"-,2,-,-,-", "-,-,3,-,6", "6,-,-,1,-", "-,-,4,7,-"},
		new string[] {"-,1,-,9,-", "-,-,4,-,13", "-,3,-,-,6", "-,-,2,11,-"},
		new string[] {"-,2,-,9,-", "-,-,1,-,13", "-,4,-,-,14", "-,-,3,11,-"}
	};

	// levels 1 to 4, rows without bugs
	private string[][] _bareRows = {
		new string[] {"-,-,-,-,-", "-,-,6,-,-", "6,-,-,-,-"},
		new string[] {"-,-,7,-,-", "-,6,-,-,-", "-,-,-,9,-"},
		new string[] {"-,-,11,-,-", "-,10,-,-,-", "-,-,7,-,6"},
		new string[] {"-,-,11,-,-", "13,-,-,10,-", "-,-,14,-,-", "-,6,-,9,-"}
	};

	private string[][] _chaserSets = {
		new string[] {"-,-,12,-,-", "-,1,-,-,-"},
		new string[] {"-,-,12,-,-", "-,-,-,2,-"},
		new string[] {"-,-,12,-,-", "-,9,-,-,-"},
		new string[] {"-,-,12,-,-", "-,10,-,-,13"}
	};

	public string[] GetStartSet(){
		return _startSet;
	}

	public string[] GetSet3(int level, bool withFood){//=======three rows drawn from the level's rows with or without bugs
		string[] rows = withFood ? _foodRows[level - 1] : _bareRows[level - 1];
		string[] set = new string[3];
		for(int i = 0; i < set.Length; i++){
			set[i] = rows[Utils.randomDistribution(0, rows.Length - 1, 1)];
		}
		return set;
	}

	public string[] GetChaserSet(int level){
		return _chaserSets[level - 1];
	}

	public string GetHalfObj(){
		return _halfObj;
	}
}
