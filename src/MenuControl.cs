/*
 * Runs the game-over menu panel: it starts just above the top edge, waits out a pause, then drops
 * and settles at y = 0 with a small bounce. Start builds the score displays and a
 * platform-specific set of buttons as children. Once the panel settles, it plays and activates the
 * play button and asks the GameController to clear old game objects. When the play button object
 * is gone, it starts a new game and falls off the bottom. After passing _endPos it destroys its
 * buttons, all its children and itself.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
	private GameController _gc;
	protected SpriteRenderer _sr;
	/// <summary>
	/// Seconds Update waits before doing anything; delayStart replaces it, and displayScores adds
	/// it to the score slide-in delay.
	/// </summary>
	private float _pause = 1f;
	/// <summary>
	/// Initial downward speed of the slide-in, in world units per second.
	/// </summary>
	private float speed = 8;

	public GameObject logoPF;
	public GameObject playBtnPF;
	public GameObject scoreDisplayPF;
	public GameObject highScoreDisplayPF;
	public GameObject newScorePF;
	public GameObject btnFacebookPF;
	public GameObject btnTwitterPF;
	public GameObject btnSharePF;
	public GameObject btnGooglePlusPF;
	public GameObject removeAdsPF;
	public GameObject moreRalnozoPF;
	public GameObject availMobileBtnPF;
	public GameObject appStoreApplePF;
	public GameObject appStoreGooglePF;
	public GameObject scoreBtnPF;
	public GameObject achievementsBtnPF;
	public GameObject freeIconPF;
	public GameObject bestPF;

	private GameObject _star;
	private GameObject _btnPlay;
	private GameObject _btnRemoveAds;
	private GameObject _btnMoreRalnozo;
	private GameObject _btnAvailMobile;
	private GameObject _btnStoreApple;
	private GameObject _btnStoreGoogle;
	private GameObject _btnScores;
	private GameObject _btnAchievement;
	private GameObject _freeIcon;
	private GameObject _best;

	private ScoreDisplayController _sdc;
	/// <summary>
	/// Lowest y the panel may reach before cleanUp runs: half its height below the bottom edge, so
	/// it is fully off screen.
	/// </summary>
	private Vector3 _endPos;
	private float _vy;
	private bool _slideIn;
	private bool _slideOut;
	private Vector3 _curPos;
	private float _height;
	private float _screenWidth;
	private float _screenHeight;
	/// <summary>
	/// Guards the AdsManager end-of-game call so it fires once per menu, on the first frame after
	/// the pause.
	/// </summary>
	private bool _dispatchedEndOGame;

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;
	
		// The panel's own height is used both to park it just above the top edge and to compute
		// _endPos below the bottom edge.
		_height = GetComponent<Renderer> ().bounds.size.y;
		_screenWidth = _gc.edgeRight - _gc.edgeLeft;
		_screenHeight = _gc.edgeTop - _gc.edgeBtm;

		// start off screen
		Vector3 v3 = transform.position;
		v3.x = 0;
		v3.y = _gc.edgeTop + _height * 0.5f;
		transform.position = v3;

		_slideIn = true;
		// The panel falls at this speed until it drops below y 0.7, where Update starts braking
		// it.
		_vy = -speed;
	
		_endPos = new Vector3 (0, _gc.edgeBtm - _height * 0.5f, 0);

		// Both run before the first Update, so every child exists while the panel is still off
		// screen and moves in with it.
		displayScores ();
		displayButtons ();

		if (_gc.newHighScore) {
			addNewStarAnim ();
		}
	
		SoundManager.PlaySFX (SoundManager.SFXTypes.birds_ambiance, 0.6f, 1, true);
	
		_dispatchedEndOGame = false;
	}

	void displayButtons ()
	{
		// The play button sits centred below the score row; every platform branch below adds the
		// rest.
		Vector3 pos = new Vector3 (0, -0.74f, 0);
		_btnPlay = Instantiate (playBtnPF) as GameObject;
		_btnPlay.transform.parent = gameObject.transform;
		_btnPlay.transform.localPosition = pos;
		_btnPlay.name = BasicButton.PLAY;

		pos = new Vector3 (0, -0.05f, 0);

		// iOS and Android share the scores, achievements, more-apps and remove-ads buttons, and
		// differ only in their social buttons. Any other platform gets store links and a lower
		// best label instead.
		if (GameSettings.getPlatform () == GameSettings.PlatformTypes.ios) 
		{
				//default mobile stuff
				addMoblieVersionButtons ();
		
				// social media
				GameObject fBook = Instantiate (btnFacebookPF) as GameObject;
				fBook.transform.parent = gameObject.transform;
				fBook.name = BasicButton.FACEBOOK;
				pos.x = -0.74f;
				fBook.transform.localPosition = pos;

				GameObject tw = Instantiate (btnTwitterPF) as GameObject;
				tw.transform.parent = gameObject.transform;
				tw.name = BasicButton.TWITTER;
				pos.x = -0.3f;
				tw.transform.localPosition = pos;

				//best
				_best = Instantiate (bestPF) as GameObject;
				_best.transform.parent = gameObject.transform;
				_best.transform.localPosition = new Vector3 (0.75f, 0.7f, 0);
		} else if (GameSettings.getPlatform () == GameSettings.PlatformTypes.android) {
				//default mobile stuff
				addMoblieVersionButtons ();
		
				// social media
				GameObject share = Instantiate (btnSharePF) as GameObject;
				share.transform.parent = gameObject.transform;
				share.name = BasicButton.SHARE;
				pos.x = -0.54f;
				share.transform.localPosition = pos;

				GameObject gPlus = Instantiate (btnGooglePlusPF) as GameObject;
				gPlus.transform.parent = gameObject.transform;
				gPlus.name = BasicButton.GOOGLE_PLUS;
				pos.x = -0.8f;
				// The Google+ button is moved off the shared row to a y taken from the
				// GameController's top edge.
				pos.y = _gc.edgeTop - 0.2f;
				gPlus.transform.localPosition = pos;

				//best
				_best = Instantiate (bestPF) as GameObject;
				_best.transform.parent = gameObject.transform;
				_best.transform.localPosition = new Vector3 (0.75f, 0.7f, 0);

		}		
		else{
			// Placed at y 0.2 rather than 0.7 to match the web high-score position set in
			// displayScores.
			_best = Instantiate (bestPF) as GameObject;
			_best.transform.parent = gameObject.transform;
			_best.transform.localPosition = new Vector3 (0.75f, 0.2f, 0);

			// other apps banner
			_freeIcon = Instantiate (freeIconPF) as GameObject;
			_freeIcon.transform.parent = gameObject.transform;
			_freeIcon.transform.localPosition = new Vector3 (0.84f, -1.24f, 0);
			
			_btnAvailMobile = Instantiate (availMobileBtnPF) as GameObject;
			_btnAvailMobile.transform.parent = gameObject.transform;
			_btnAvailMobile.transform.localPosition = new Vector3 (0.04f, -1.24f, 0);
			_btnAvailMobile.name = BasicButton.RALNOZO;
			
			_btnStoreApple = Instantiate (appStoreApplePF) as GameObject;
			_btnStoreApple.transform.parent = gameObject.transform;
			_btnStoreApple.transform.localPosition = new Vector3 (-0.9f, -1.24f, 0);
			_btnStoreApple.name = BasicButton.STORE_APPLE;
			
			_btnStoreGoogle = Instantiate (appStoreGooglePF) as GameObject;
			_btnStoreGoogle.transform.parent = gameObject.transform;
			_btnStoreGoogle.transform.localPosition = new Vector3 (-0.64f, -1.24f, 0);
			_btnStoreGoogle.name = BasicButton.STORE_GOOGLE;
			
			_btnScores = Instantiate (scoreBtnPF) as GameObject;
			_btnScores.transform.parent = gameObject.transform;
			_btnScores.name = BasicButton.SCORES;
			_btnScores.transform.localPosition = new Vector3 (-0.74f, 0, 0);
		}
	}

	/// <summary>
	/// The scores and achievements buttons share the y -0.05 row with the social buttons, taking
	/// the right side at x 0.3 and 0.74.
	/// </summary>
	void addMoblieVersionButtons()
	{
		_btnMoreRalnozo = Instantiate (moreRalnozoPF) as GameObject;
		_btnMoreRalnozo.transform.parent = gameObject.transform;
		_btnMoreRalnozo.transform.localPosition = new Vector3 (-0.5f, -1.25f, 0);
		_btnMoreRalnozo.name = BasicButton.RALNOZO;
		
		_btnRemoveAds = Instantiate (removeAdsPF) as GameObject;
		_btnRemoveAds.transform.parent = gameObject.transform;
		_btnRemoveAds.transform.localPosition = new Vector3 (0.5f, -1.25f, 0);
		_btnRemoveAds.name = BasicButton.REMOVE_ADS;
		
		// Scores
		Vector3 pos = new Vector3 (0, -0.05f, 0);
		_btnScores = Instantiate (scoreBtnPF) as GameObject;
		_btnScores.transform.parent = gameObject.transform;
		_btnScores.name = BasicButton.SCORES;
		pos.x = 0.3f;
		_btnScores.transform.localPosition = pos;
		
		// achievements
		_btnAchievement = Instantiate (achievementsBtnPF) as GameObject;
		_btnAchievement.transform.parent = gameObject.transform;
		_btnAchievement.name = BasicButton.ACHIEVE;
		pos.x = 0.74f;
		_btnAchievement.transform.localPosition = pos;
	}

	void displayScores ()
	{
		GameObject scoreGO = Instantiate (scoreDisplayPF) as GameObject;
		// The score display goes on the GUI sorting layer; its digits are set three orders above
		// this panel's renderer, and the high score two above, so both draw over the panel.
		Renderer scoreSR = scoreGO.GetComponent<Renderer> ();
		scoreSR.sortingLayerName = "GUI";
		scoreGO.transform.parent = gameObject.transform;

		float tY = 0.69f;
		// Starts one unit left of the left edge so it can slide horizontally to x 0. The delay is
		// 1 s plus the pause read at Start, 2 s by default, so it arrives after the panel has had
		// time to fall.
		Vector3 v3 = new Vector3 (_gc.edgeLeft - 1, tY, 0);
		scoreGO.transform.localPosition = v3;

		AnimatedScoreDisplay asd = scoreGO.GetComponent<AnimatedScoreDisplay> ();
		asd.numToDisplay = GameController.score;
		asd.setDigitSortingLayer (GetComponent<Renderer> ().sortingOrder + 3);

		float delay = 1 + _pause;
		asd.slideIn (4, 0, new Vector3 (0, tY, 0), delay);
	
		GameObject highScoreGO = Instantiate (highScoreDisplayPF) as GameObject;
		highScoreGO.transform.parent = gameObject.transform;
		
		Vector3 sHighPos = new Vector3 (0.75f, 0.53f, 0);

		if(GameSettings.getPlatform () == GameSettings.PlatformTypes.web)
		{
			// On web the high score drops to y 0, matching the lower best label and star.
			sHighPos.y = 0;
		}
	
		highScoreGO.transform.localPosition = sHighPos;
	
		ScoreDisplayMenu sdHigh = highScoreGO.GetComponent<ScoreDisplayMenu> ();
		sdHigh.numToDisplay = GameController.scoreHigh;
		sdHigh.setDigitSortingLayer (GetComponent<Renderer> ().sortingOrder + 2);
	}

	void addNewStarAnim ()
	{
		_star = Instantiate (newScorePF) as GameObject;
		_star.transform.parent = gameObject.transform;

		// The star follows the high-score display: y 0.06 beside it on web, 0.55 elsewhere.
		if(GameSettings.getPlatform () == GameSettings.PlatformTypes.web)
		{
			_star.transform.localPosition = new Vector3 (0.75f, 0.06f, 0f);
		}
		else{
			_star.transform.localPosition = new Vector3 (0.75f, 0.55f, 0f);
		}
	}

	void Update ()
	{
		// While the pause counts down, nothing moves and no ad call happens.
		if (_pause > 0) {
			_pause -= Time.deltaTime;

		} else {
			if (!_dispatchedEndOGame) {
				_dispatchedEndOGame = true;
				AdsManager.instance.EndOfGame ();
			}

			_curPos = transform.position;

			if (_slideIn) {
				// Slide-in: the panel falls at _vy. Below y 0.7, _vy gains 30 per second, so it
				// brakes, overshoots and climbs back. From -8 it needs about 1.07 units to stop,
				// so starting at 0.7 it reaches roughly -0.37 before rising to 0, depending on
				// frame timing.
				_curPos.y += _vy * Time.deltaTime;

				if (_curPos.y < 0.7f) {
					_vy += Time.deltaTime * 30;
				}
			
				// The panel settles once it is moving up or stopped and is at or above 0. It snaps
				// to exactly 0, which also covers stopping above 0.
				if (_vy >= 0 && _curPos.y >= 0) {
						
					// _star exists only when addNewStarAnim ran for a new high score, so the
					// fanfare plays only then.
					if (_star != null) {
						SoundManager.PlaySFX (SoundManager.SFXTypes.high_score, 0.8f, 1, false);
					}
				
					_slideIn = false;
					_curPos.y = 0;
				
					_btnPlay.GetComponent<ButtonAnimated> ().animate ();
					// clear out old stuff
					_gc.cleanUpGameObjects ();
				
					_btnPlay.GetComponent<ButtonAnimated> ().activateButton ();
				}
			
				transform.position = _curPos;
			} else if (_slideOut) {
				// Slide-out: _vy starts at +2 from slideOut and loses 8 per second, so the panel
				// lifts briefly and then accelerates downward.
				_vy -= Time.deltaTime * 8;
				_curPos.y += _vy * Time.deltaTime;
				transform.position = _curPos;

			} else if (_btnPlay == null) {
				_gc.startNewGameHandler ();
				slideOut ();
			}
		
			// Checked every frame after the pause, but only a slide-out can carry the panel below
			// _endPos.
			if (_curPos.y < _endPos.y) {
				cleanUp ();
			}
		}
	}

	public void slideOut ()
	{
		_slideIn = false;
		_slideOut = true;

		_vy = 2f;
	
		// The logo prefab spawns at the panel's current position and is not parented, so it stays
		// behind while the panel falls.
		Instantiate (logoPF, transform.position, Quaternion.identity);
		if (_btnPlay != null) {
			_btnPlay.GetComponent<ButtonAnimated> ().dormant = true;
		}
	}

	void cleanUp ()
	{
		if (_btnPlay != null) {
			Destroy (_btnPlay);
		}
		if (_btnRemoveAds != null) {
			Destroy (_btnRemoveAds);
		}
		if (_btnMoreRalnozo != null) {
			Destroy (_btnMoreRalnozo);
		}
		if (_btnAvailMobile != null) {
			Destroy (_btnAvailMobile);
		}
		if (_btnStoreApple != null) {
			Destroy (_btnStoreApple);
		}
		if (_btnStoreGoogle != null) {
			Destroy (_btnStoreGoogle);
		}

		if (_freeIcon != null) {
			Destroy (_freeIcon);
		}
		if (_best != null) {
			Destroy (_best);
		}
	
		// GetComponentsInChildren also returns this object's own transform, so the loop already
		// queues the panel itself. Destroy takes effect at end of frame, so the later explicit
		// call is harmless.
		var t = gameObject.GetComponentsInChildren<Transform> ();
		foreach (var child in t) {
			if (child != null && child.gameObject != null) {
				Destroy (child.gameObject);
			}
		}

		Destroy (gameObject);
	}

	/// <summary>
	/// Must be called before the pause runs out to delay the drop. Calling it later puts Update
	/// back into waiting, which freezes the panel wherever it is.
	/// </summary>
	public void delayStart (float pauseTime)
	{
		_pause = pauseTime;
	}
}
