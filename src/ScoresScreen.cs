/*
 * Builds the scores screen: home and paging buttons, the best score, ten table rows and, when the
 * stored high score beats the last submitted one, a name-entry panel. HighScore is asked for ranks
 * from 1. Update redraws the rows when HighScore flags isLoaded, re-requests the current page
 * after isSubmitted, and clears each flag. Typed letters build a capped name with a blinking
 * cursor. Once the controller leaves SCORES, the screen destroys its rows, panel and buttons, then
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoresScreen : MonoBehaviour {

	private GameController _gc;
	public GameObject homeBtnPF;
	private GameObject _btnHome;
	
	public GameObject freeIconPF;
	private GameObject _freeIcon;
	
	public GameObject availMobileBtnPF;

	public GameObject appStoreApplePF;
	public GameObject appStoreGooglePF;
	
	private GameObject _btnAvailMobile;
	
	private GameObject _btnStoreApple;
	private GameObject _btnStoreGoogle;
	
	public GameObject scoreDisplayPF;
	public GameObject scoreBestDisplayPF;
	private GameObject _scoreBest;

	public GameObject nextScorePF;
	private GameObject _nextBtn;

	public GameObject prevScorePF;
	private GameObject _prevBtn;

	public GameObject submitScorePF;
	private GameObject _submitPanel;
	private bool canSubmit = false;
	private bool readyToSubmit = false;
	protected int scorePage = 0;

	protected bool isFieldActive;
	protected bool oldBackSpace;
	
	private List<GameObject> _highScoreLines = new List<GameObject>();
	public GameObject highScoreLinePF;

	public int maxStringLength = 12;
	protected string playerName = string.Empty;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		

		// Both a new high score and a stored lastScoreSubmitted below it are needed here. The key
		// defaults to 0.
		if (_gc.newHighScore && PlayerPrefs.GetInt("lastScoreSubmitted", 0) < GameController.scoreHigh) {
			canSubmit = true;
		}

		Debug.Log("new high score " + _gc.newHighScore);
		
		addButtons();
		addBestScore();
		createScoreTableLines();
		
		// The second clause alone is enough, so the panel also appears for an older unsubmitted
		// high score.
		if (canSubmit || PlayerPrefs.GetInt("lastScoreSubmitted", 0)<GameController.scoreHigh ){
			addSubmitPanel();
		}

		HighScore.instance.Retrieve(1);
	}

	private void addButtons(){
		Vector3 v3 = new Vector3(0,-1.13f,0f);
		_btnHome = Instantiate(homeBtnPF) as GameObject;
		_btnHome.transform.parent = gameObject.transform;
		_btnHome.name = BasicButton.HOME;
		_btnHome.transform.localPosition = v3;


		// Paging arrows start hidden, and updateButtons shows them once scores load.
		v3.x = 0.9f;
		v3.y = 0.2f;
		_nextBtn = Instantiate(nextScorePF) as GameObject;
		_nextBtn.transform.parent = gameObject.transform;
		_nextBtn.name = BasicButton.SCORE_NEXT;
		_nextBtn.transform.localPosition = v3;
		_nextBtn.GetComponent<Renderer>().enabled = false;
		
		v3.x = -0.9f;
		_prevBtn = Instantiate(prevScorePF) as GameObject;
		_prevBtn.transform.parent = gameObject.transform;
		_prevBtn.name = BasicButton.SCORE_PREV;
		_prevBtn.transform.localPosition = v3;
		_prevBtn.GetComponent<Renderer>().enabled = false;
	}

	private void addCurScore(){
		GameObject go = Instantiate(scoreDisplayPF) as GameObject;
		go.GetComponent<Renderer>().sortingLayerName = "GUI";
		go.transform.parent = gameObject.transform;
	
		Vector3 tempV3 = new Vector3(_gc.edgeLeft - 1f, 0.69f, 0);
		go.transform.localPosition = tempV3;
		
		AnimatedScoreDisplay asd = go.GetComponent<AnimatedScoreDisplay>();
		asd.numToDisplay = GameController.score;
		asd.setDigitSortingLayer(GetComponent<Renderer>().sortingOrder + 3);
		
		float delay = 1f;
		asd.slideIn(4f, 0f, new Vector3(0, 0.69f, 0), delay);	
	}
	
	private void addBestScore(){
		_scoreBest = Instantiate(scoreBestDisplayPF) as GameObject;
		_scoreBest.transform.parent = gameObject.transform;
	
		Vector3 temp = new Vector3(0f, 0.82f, 0f);
		_scoreBest.transform.localPosition = temp;
		_scoreBest.GetComponent<SpriteRenderer>().sortingOrder = 9;
		ScoreDisplayMenu sdm = _scoreBest.GetComponent<ScoreDisplayMenu>();
		sdm.numToDisplay = GameController.scoreHigh;
		sdm.setDigitSortingLayer(9);	
	}

	private void createScoreTableLines(){
		Vector3 stepV3 = new Vector3(0f, 0.6f, 0f);
		// Rows are not parented to this screen. They run down from y 0.6 in 0.12 steps, so the
		// tenth sits at -0.48.
		for (int i = 0; i < 10; i++) {
			GameObject go = Instantiate(highScoreLinePF) as GameObject;
			go.transform.position = stepV3;
			_highScoreLines.Add(go);
			stepV3.y -= 0.12f;
		}
		
	}
	
	private void addSubmitPanel(){
		_submitPanel = Instantiate(submitScorePF)as GameObject;
		_submitPanel.transform.parent = gameObject.transform;
		_submitPanel.transform.localPosition = new Vector3(0f, -0.72f, 0f);	
	}

	void Update () {
		// After a submit, the page being viewed is reloaded. It starts at rank 1 + page*10, e.g.
		// page 2 starts at 21.
		if (HighScore.instance.isSubmitted) {
			HighScore.instance.Retrieve(1+(scorePage*10));
			HighScore.instance.isSubmitted = false;
		}
		if (HighScore.instance.isLoaded) {
			UpdateHighScoreTable();
			HighScore.instance.isLoaded = false;
		}
		// Typing mode lasts while the field has been clicked or the name is non-empty.
		if (isFieldActive || playerName != string.Empty) {
			// oldBackSpace holds the previous frame's key state, so backspace deletes one letter
			// per press. Holding it does not repeat.
			if(Input.GetKey(KeyCode.Backspace) && !oldBackSpace && playerName.Length>0){
				playerName = playerName.Remove(playerName.Length-1);
				oldBackSpace = true;
			}else{
				playerName += GetFormatedStringFromInput(Input.inputString);
				// The name is cut to maxStringLength, e.g. with 12 a 13-letter name keeps its
				// first 12.
				playerName = playerName.Substring(0, (playerName.Length > maxStringLength) ? maxStringLength : playerName.Length);
			}
			oldBackSpace = Input.GetKey(KeyCode.Backspace);
			
			if (_submitPanel != null){
				TextMesh txtMesh = _submitPanel.GetComponent<SubmitController>().nameTxt.GetComponent<TextMesh>();
				// time counts half-seconds since load, and even values add the cursor, so it
				// blinks once per second.
				int time = (int)(Time.timeSinceLevelLoad * 2);
				txtMesh.text = playerName;
				if ((time & 1) == 0){
					txtMesh.text += "|";
				}
			}
		}else{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Clicking inside the panel's collider turns typing mode on.
			if (_submitPanel != null && _submitPanel.GetComponent<Collider2D>() && _submitPanel.GetComponent<Collider2D>().OverlapPoint(pos)) {
				if (Input.GetMouseButtonDown(0)) {
					isFieldActive = true;
				}
			}
		}
		onRemoveHandler();
	}

	/// <summary>
	/// All ten rows are first reset to their rank and placeholders, then filled from however many
	/// entries arrived, so a short page keeps "..." rows.
	/// </summary>
	protected void UpdateHighScoreTable(){
		int offset = scorePage * 10;
		
		for (int i = 0; i < 10; i++){
			_highScoreLines[i].GetComponent<HighScoreLine>().displayRank((offset + i + 1).ToString() + ".");
			_highScoreLines[i].GetComponent<HighScoreLine>().displayName("...");
			_highScoreLines[i].GetComponent<HighScoreLine>().displayScore("...");
		}
		
		for (int i = 0; i < 10; i++){			
			if (i >= HighScore.instance.highScores.Count){
				break;
			}
			_highScoreLines[i].GetComponent<HighScoreLine>().displayRank(HighScore.instance.highScores[i].rank.ToString() + ". ");
			_highScoreLines[i].GetComponent<HighScoreLine>().displayName(HighScore.instance.highScores[i].userName.ToUpper());
			_highScoreLines[i].GetComponent<HighScoreLine>().displayScore(HighScore.instance.highScores[i].value.ToString());
		}
		updateButtons();
	}
	
	private void updateButtons(){
		if (scorePage > 0){
			_prevBtn.GetComponent<Renderer>().enabled = true;
		}else {
			_prevBtn.GetComponent<Renderer>().enabled = false;
		}
		// Next shows only when 10 or more entries came back, which says nothing about whether a
		// further page exists.
		if (HighScore.instance.highScores.Count < 10){
			_nextBtn.GetComponent<Renderer>().enabled = false;
		}else {
			_nextBtn.GetComponent<Renderer>().enabled = true;
		}
	}
	
	/// <summary>
	/// The page starts at rank page*10 + 1. The table redraws later, when HighScore reports it has
	/// loaded.
	/// </summary>
	public void viewNextScores(){
		scorePage += 1;
		HighScore.instance.Retrieve((scorePage*10) + 1);
	}
	public void viewPrevScores(){
		scorePage -= 1;
		if (scorePage < 0){
			scorePage = 0;
		}
		HighScore.instance.Retrieve((scorePage*10) + 1);
	}
	
	public void submitScore(){
		// Submits the stored best score, not the last run, under the typed name, and removes the
		// panel right away.
		HighScore.instance.Submit(playerName, GameController.scoreHigh, 0);
		if (_submitPanel != null){
			Destroy(_submitPanel);
		}
	}

	/// <summary>
	/// Only A–Z survive after uppercasing, e.g. "ab 1c" becomes "ABC".
	/// </summary>
	protected string GetFormatedStringFromInput(string input){
		input = input.ToUpper();
		string str = string.Empty;
		for (int i = 0; i < input.Length; i++) {
			if (input[i] >= 'A' && input[i] <= 'Z') {
				str += input[i];
			}
		}
		return str;
	}

	private void onRemoveHandler(){
		if (_gc.state != _gc.SCORES){
			if (_highScoreLines != null){
			
				for (int i = 0; i < _highScoreLines.Count; i++){
					Destroy(_highScoreLines[i]);
				}
			}
			
			if (_submitPanel != null){
				Destroy(_submitPanel);
			}
			if (_nextBtn != null){
				Destroy(_nextBtn);
			}
			if (_prevBtn != null){
				Destroy(_prevBtn);
			}
			if (_btnHome != null){
				Destroy(_btnHome);
			}
			Destroy(gameObject);
		}
	}
}
