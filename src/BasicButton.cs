using UnityEngine;

/// <summary>
/// Identifies its action from the GameObject name in Start and runs it on a full press and release
/// over the sprite.
/// </summary>
public class BasicButton : MonoBehaviour {

	protected GameController _gc;
	
	// SFX Values
	protected GameObject _master;

	protected MenuControl _mc;

	// Follow up behaviors for clicks
	public static string LICENSING_IOS = "licensingIOS";
	public static string LICENSING_GOOGLE_PLAY = "licensingGooglePlay";
	public static string LICENSING_PLAY_MORE_GAMES = "licensingPlayMoreGames";
	public static string LICENSING_LOGO = "licensingLogo";
	public static string PLAY = "play";
	public static string RETRY = "retry";
	public static string CONTINUE = "cont";
	public static string HOME = "home";
	public static string FACEBOOK = "facebook";
	public static string TWITTER = "twitter";
	public static string SHARE = "share";
	public static string SFX = "sfx";
	public static string MUSIC = "music";
	public static string CONTINUE_NO = "cont_no";
	public static string CONTINUE_YES = "cont_yes";
	public static string CONTINUE_YES_AD = "cont_yes_ad";
	public static string SCORES = "scores";
	public static string ACHIEVE = "achievements";
	public static string GOOGLE_PLUS = "google_plus";
	public static string RALNOZO = "ralnozo";
	public static string STORE_APPLE = "apple_store";
	public static string STORE_GOOGLE = "google_store";
	public static string REMOVE_ADS = "remove_ads";
	public static string RESTORE_PURCHASE = "restore_purchase";
	public static string SUBMIT_SCORE = "submit_score";
	public static string SCORE_NEXT = "next_score";
	public static string SCORE_PREV = "prev_score";
	protected string _type;

	// Swappable sprites for different states - drag in inspector
	public Sprite up_sprite;
	public Sprite over_sprite;
	public Sprite alt_up_sprite;
	public Sprite alt_over_sprite;

	// Determine if the mouse over state is valid for user clicks
	protected bool _isOver;

	// Determines if the sfx or music are active - or if some other dual button state
	protected bool _alt;

	// Used to help determine click state, where they are over the button on mouse down
	protected bool _clickAvail;

	// Reference to self sprite renderer to make swapping state easier
	protected SpriteRenderer _sr;

	// Used to prevent over clicking on pause continue
	public bool dormant;
	
	// Use this for initialization
	void Start () {

		// Get the GameController GameObject
		_master = GameObject.FindWithTag("GameController");
		_gc = _master.GetComponent<GameController>();

		// Set ref to self sprite renderer
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_sr.sprite = up_sprite;
		_isOver = false;

		// Set sfx state var for toggling, used by buttons SFX and Music
		if(gameObject.name=="ButtonLicensingIOS"){_type = LICENSING_IOS;}
		else if(gameObject.name=="ButtonLicensingGooglePlay") {_type = LICENSING_GOOGLE_PLAY;}
		else if(gameObject.name=="ButtonLicensingPlayMoreGames") {_type = LICENSING_PLAY_MORE_GAMES;}
		else if(gameObject.name=="ButtonLicensingLogo") {_type = LICENSING_LOGO;}
		else if(gameObject.name=="ButtonPlay") {
			_type = PLAY;
			// Only the play button looks up the menu, so a missing Menu tag breaks just that
			// button.
			_mc = GameObject.FindWithTag("Menu").GetComponent<MenuControl>();
		}else if(gameObject.name=="ButtonScores") {_type = SCORES;}
		else if(gameObject.name=="ButtonAchievements") {_type = ACHIEVE;}
		else if(gameObject.name=="ButtonGooglePlus") {_type = GOOGLE_PLUS;}
		else if(gameObject.name=="ButtonRalnozo") {_type = RALNOZO;}
		else if(gameObject.name==SFX){
			_type = SFX;
			if(SoundManager.getSFXMute()){
				// Alt sprites show the muted state.
				_alt = true;
			}
			updateGraphic();
		}
		
		else if(gameObject.name==MUSIC){
			_type = MUSIC;
			if(SoundManager.getMusicMute()){
				_alt = true;
			}
			updateGraphic();
		}
		
		else{_type = gameObject.name;}

		// Update the graphic here in case alt offset is needed
		updateGraphic();
	}
	
	// Update is called once per frame
	void Update () {

		// Press space on title screen to start
		if( (_type==PLAY) && (Input.GetKeyDown("space"))){
			// Space triggers play without any mouse checks; clickHandler still needs the renderer
			// enabled and the button not dormant.
			clickHandler();
		}

		Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(vectorIntersect(v3)){
			_isOver = true;
		}else{
			_isOver = false;
		}

		// A click needs the press to start over the button; the release may happen anywhere and
		// still fires.
		if(Input.GetMouseButtonDown(0)){

			// Only turn on if we're on down state when click happens
			if(_isOver){
				_clickAvail = true;
			}
		}else if(Input.GetMouseButtonUp(0) && _clickAvail){

			// Check for a valid click start

			// Show up sprite, regardless of whether we're still over button
			_isOver = false;

			// Update graphic, just in case latent states delay showing the up state sprite
			updateGraphic();

			// Trigger behavior
			clickHandler();

			// No more clicks
			_clickAvail = false;
		}

		// Update the graphic for safety sake - after we handle 'clicks'
		if(_clickAvail || GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
			updateGraphic();
		}
	}

	/**
	 * Pulled out to separate function to allow it to be overridden
	 * by extending classes that need different hit area logic
	 */
	virtual protected bool vectorIntersect(Vector3 v3){
		// Check bounds of the up sprite to see if rollOver is odd
		
		if(v3.x<_sr.bounds.min.x+.01f){return false;}
		if(v3.x>_sr.bounds.max.x-.01f){return false;}
		if(v3.y<_sr.bounds.min.y+.01f){return false;}
		if(v3.y>_sr.bounds.max.y-.01f){return false;}
		return true;
	}

	protected void updateGraphic () {
		if(_isOver){
			if(_alt){
				_sr.sprite = alt_over_sprite;
			}else{
				_sr.sprite = over_sprite;
			}
		}else{
			if(_alt){
				_sr.sprite = alt_up_sprite;
			}else{
				_sr.sprite = up_sprite;
			}
		}
	}

	virtual protected void clickHandler () {

		// Do nothing if we're not rendered - avoid overlapping buttons
		if(!GetComponent<Renderer>().enabled){return;}

		// Once set by the continue button, dormant blocks every click until other code clears it.
		if(dormant){return;}

		// Do action for specific button types
		if(_type==LICENSING_IOS) {
			Debug.Log("Licensing button ios");

			DaltavikGamesAPI.instance.OpenAppStoreLink();
		}

		else if(_type==LICENSING_GOOGLE_PLAY) {
			Debug.Log("Licensing button play");

			DaltavikGamesAPI.instance.OpenGooglePlayLink();
		}

		else if(_type==LICENSING_PLAY_MORE_GAMES) {
			Debug.Log("Licensing button more games");
			
			DaltavikGamesAPI.instance.ShowDaltavikMoreGames();
		}
		
		else if(_type==LICENSING_LOGO) {
		}

		else if(_type==PLAY){
			// Ignored while credits or scores are open so hidden play buttons behind those screens
			// cannot start a game.
			if(_gc.state != _gc.CREDITS && _gc.state!=_gc.SCORES){
				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
				_gc.startNewGameHandler();
			}
		}

		else if(_type==RETRY){

			// Turn off background music so replay means new playback
			SoundManager.stopMusic();
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			_gc.restartGame();
		
		}else if(_type==CONTINUE){
			// Set before pausing so repeated clicks cannot toggle the pause back off.
			dormant = true;

			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// Pause the game
			_gc.pauseToggle();

		}else if(_type==HOME){
			// Sounds are cleared only when paused, before the back sound, so the back sound still
			// plays.
			if(_gc.isPaused){
				SoundManager.stopAllSFX();
			}
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_back, 1f, 1f, false, false);

			// How to handle credit and high score screens
			if(_gc.state == _gc.CREDITS){
				_gc.hideCredits();
			}else if(_gc.state==_gc.SCORES){
				_gc.hideScores();
			}else{
				_gc.quitGame();
			}
			
		}else if(_type==SFX){
			// The click plays before toggling, so it is heard even when muting effects.
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			SoundManager.toggleSFX();
			// Reads the mute state back rather than flipping _alt, so the sprite always matches
			// the sound manager.
			_alt = SoundManager.getSFXMute();
			updateGraphic();
			
		}else if(_type==MUSIC){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			SoundManager.toggleMusic();
			_alt = SoundManager.getMusicMute();
			updateGraphic();
			
		}else if(_type==CONTINUE_NO){

			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_back, 1f, 1f, false, false);

			// Shutdown the mini while we trigger the scoring process
			_gc.gameOver();

			// GA
			if(_gc.GetFairyCollected()){
				GameServices.TrackScreenView("Continue No - With Fairy");
			}else{
				GameServices.TrackScreenView("Continue No - Watch Ad");
			}

		}else if(_type==CONTINUE_YES){

			// Still Dead, but now things can reset and you just need to flap once to recharge gage/die this frame
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			_gc.continueGame();

			// GA
			GameServices.TrackScreenView("Continue Yes - With Fairy");

		}else if(_type==CONTINUE_YES_AD){
			SoundManager.stopAllSFX();
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			// Pause Unity, show Video Ad, on resume, start from last checkpoint
			GameServices.ShowVideoAd();
			// Set right after requesting the ad so the continue menu knows the video was shown.
			ContinueMenuControl.videoDisplayed = true;

			// GA
			GameServices.TrackScreenView("Continue Yes - Watch Advert");
			
		}else if(_type==FACEBOOK){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			var message = "Phew! Check out my score! "+GameController.score.ToString()+" in Cooped Up, awesome! #CoopepUp #Ralnozo www.ralnozo.com/mobile/get-app/?ref=coopedup";
			GameServices.SocialShareWithScreenshot(GameServices.SocialServices.Facebook, message);

		}else if(_type==TWITTER){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			var message = "Phew! Check out my score! "+GameController.score.ToString()+" in Cooped Up, awesome! #CoopepUp #Ralnozo www.ralnozo.com/mobile/get-app/?ref=coopedup";
			GameServices.SocialShareWithScreenshot(GameServices.SocialServices.Twitter, message);

		}else if(_type==SHARE){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			var message = "Phew! Check out my score! "+GameController.score.ToString()+" in Cooped Up, awesome! #CoopepUp #Ralnozo www.ralnozo.com/mobile/get-app/?ref=coopedup";
			GameServices.SocialShareWithScreenshot(GameServices.SocialServices.Generic, message);

		}else if(_type==SCORES){
			// Already on the scores screen, so nothing happens, not even the click sound.
			if(_gc.state == _gc.SCORES){return;}
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// Any platform not matched below keeps this id.
			var leaderboardId = GameSettings.WEB_LEADERBOARD;
			if(GameSettings.getPlatform()==GameSettings.PlatformTypes.ios){
				leaderboardId = GameSettings.IOS_LEADERBOARD;
			}else if(GameSettings.getPlatform()==GameSettings.PlatformTypes.android){
				leaderboardId = GameSettings.GOOGLE_LEADERBOARD;
			}else if(GameSettings.getPlatform()==GameSettings.PlatformTypes.web){
				leaderboardId = GameSettings.WEB_LEADERBOARD;
				// Only on web is the in-game scores screen opened as well as the leaderboard.
				_gc.openScores();
			}
			
			GameServices.ShowLeaderboard(leaderboardId);

		}else if(_type==GOOGLE_PLUS){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			if(GameServices.IsPlayerSignedIn()){
				GameServices.ForceSignOut();
			}else{
				GameServices.ForceSignIn();
			}
			
		}else if(_type==ACHIEVE){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameServices.ShowAchievements();
			
		}else if( (_type==RALNOZO) && (_gc.state != _gc.SCORES)){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				Application.ExternalEval("GameAPI.Branding.getLink('ralnozo').action();");
				GameServices.TrackEvent("Cross Promo", "more Ralnozo clicked", "web");
			}else{
				CrossPromotion.instance.OpenMoreRalnozo();
				GameServices.TrackEvent("Cross Promo", "more Ralnozo clicked", "mobile");
			}
		}else if( (_type==STORE_APPLE) && (_gc.state != _gc.SCORES)){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				DaltavikGamesAPI.instance.OpenAppStoreLink();
			}else{
				CrossPromotion.instance.OpenMoreRalnozo();
			}
		}else if( (_type==STORE_GOOGLE) && (_gc.state!=_gc.SCORES)){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				DaltavikGamesAPI.instance.OpenGooglePlayLink();
			}else{
				CrossPromotion.instance.OpenMoreRalnozo();
			}
		}else if(_type==REMOVE_ADS){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameServices.RemoveAdsInApp();
			GameServices.TrackEvent("In App Purchase", "Remove Ads", "mobile");

		}else if(_type==RESTORE_PURCHASE){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameServices.RestoreInApp();
		}else if(_type==SUBMIT_SCORE){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().submitScore();
		}else if(_type==SCORE_NEXT){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().viewNextScores();
		}else if(_type==SCORE_PREV){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().viewPrevScores();
		}
	}
}
