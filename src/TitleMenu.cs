using UnityEngine;

public class TitleMenu : BasicUI
{
	private GameController _gc;
	
	public GameObject copyrightPF;
	private GameObject _copyright;
	
	public GameObject logoPF;
	private GameObject _logo;
	
	public GameObject touchPF;
	private GameObject _touch;
	
	public GameObject licensingIOSPF;
	private GameObject _licensingIOS;
	
	public GameObject licensingGooglePlayPF;
	private GameObject _licensingGooglePlay;
    
    public GameObject licensingPlayMoreGamesPF;
	private GameObject _licensingPlayMoreGames;


	public GameObject licensingLogoPF;
	private GameObject _licensingLogo;
	
	
	/// <summary>
	/// Seconds between the steps counted in startGame.
	/// </summary>
	private float _gap = 0.25f;
	private float _time;
	private int _triggered;
	
	private bool _clicked;
	
	public GameObject btnGooglePlusPF;
	private GameObject _googlePlus;
	
	
	void Start()
	{
		// This needs an object tagged GameController in the scene.
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>() ;
		init();
	}
	
	
	private void init()
	{
		_clicked = false;
		Vector3 pos = new Vector3(0,0,0);

		pos.y = _gc.edgeBtm + 0.08f;
		_copyright=  (GameObject) Instantiate(copyrightPF, pos, Quaternion.identity);
		 
		pos.x = -0.01f;
		pos.y = -0.22f;
		_logo=  (GameObject) Instantiate(logoPF, pos, Quaternion.identity);
		
		pos.x = 0;
		pos.y = -1.1f;
		_touch=  (GameObject) Instantiate(touchPF, pos, Quaternion.identity);
		
		pos.x = -0.7f;
		pos.y = -1.3f;
		_licensingGooglePlay= (GameObject) Instantiate(licensingGooglePlayPF, pos, Quaternion.identity);
		_licensingGooglePlay.name = "ButtonLicensingGooglePlay";
		
		pos.x = -0.7f;
		pos.y = -1.13f;
		_licensingIOS= (GameObject) Instantiate(licensingIOSPF, pos, Quaternion.identity);
		_licensingIOS.name = "ButtonLicensingIOS";
		
		pos.x = 0.7f;
		pos.y = -1.13f;
		_licensingPlayMoreGames= (GameObject) Instantiate(licensingPlayMoreGamesPF, pos, Quaternion.identity);
		_licensingPlayMoreGames.name = "ButtonLicensingPlayMoreGames";
		
		pos.x = -0.45f;
		pos.y = 1.21f;
		_licensingLogo= (GameObject) Instantiate(licensingLogoPF, pos, Quaternion.identity);

		
		if(GameSettings.getPlatform() == GameSettings.PlatformTypes.android)
		{
			// The Google Plus button exists only on Android. It is parented to the menu, so its
			// position is local.
			_googlePlus = Instantiate(btnGooglePlusPF);
			_googlePlus.transform.parent = this.gameObject.transform;
			_googlePlus.name = BasicButton.GOOGLE_PLUS;
			pos.x = -0.8f;
			pos.y = _gc.edgeTop - 0.2f;
			_googlePlus.transform.localPosition = pos;
		}
		
		//sounds
		SoundManager.PlayMusic(SoundManager.SoundMusicTypes.menu_music, 0.6f, 0.0f);
		SoundManager.PlaySFX(SoundManager.SFXTypes.birds_ambiance, 0.5f, 1.0f, true, false);

        // In a web build this runs script in the host page; the typeof checks make it do nothing
        // when the adapter or its method is absent.
        Application.ExternalEval("if(typeof SpilGamesAPIAdapter != 'undefined'&&typeof SpilGamesAPIAdapter.showBrandingLogo != 'undefined')SpilGamesAPIAdapter.showBrandingLogo();");
	}
	
	
	
	/// <summary>
	/// Hit tests treat a point as inside when its x and y fall within the renderer's world bounds,
	/// edges included, and they ignore z. Each call finds the button by tag.
	/// </summary>
	private bool cogIntersect(Vector3 v3)
	{
		GameObject btn = GameObject.FindWithTag("Cog");
		if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
		if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
		if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
		if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;
		
		return true;
	}
	
	private bool licensingIOSIntersect(Vector3 v3)
	{
		GameObject btn = GameObject.FindWithTag("licensingIOS");
		if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
		if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
		if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
		if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;
		
		return true;
	}
    private bool licensingPlayMoreGamesIntersect(Vector3 v3)
    {
        GameObject btn = GameObject.FindWithTag("licensingPlayMoreGames");
        if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
        if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
        if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
        if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;

        return true;
    }
	private bool licensingGooglePlayIntersect(Vector3 v3)
	{
		GameObject btn = GameObject.FindWithTag("licensingGooglePlay");
		if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
		if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
		if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
		if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;
		
		return true;
	}
	
	private bool licensingLogoIntersect(Vector3 v3)
	{
		GameObject btn = GameObject.FindWithTag("licensingLogo");
		if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
		if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
		if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
		if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;
		
		return true;
	}
	
	private bool GooglePlusIntersect(Vector3 v3)
	{
		GameObject btn = GameObject.FindWithTag("GooglePlus");
		// Only this test allows the tagged object to be missing, since the button is spawned only
		// on Android.
		if (btn == null) return false;
		
		if (v3.x < btn.GetComponent<Renderer>().bounds.min.x) return false;
		if (v3.x > btn.GetComponent<Renderer>().bounds.max.x) return false;
		if (v3.y < btn.GetComponent<Renderer>().bounds.min.y) return false;
		if (v3.y > btn.GetComponent<Renderer>().bounds.max.y) return false;
		
		return true;
	}
	
	
	void Update()
	{
		// Branding is hidden whenever the menu is leaving or the game is in the credits state, and
		// shown otherwise, re-evaluated every frame.
		if (_clicked || _gc.state == _gc.CREDITS)
		{
            Application.ExternalEval("if(typeof SpilGamesAPIAdapter != 'undefined'&&typeof SpilGamesAPIAdapter.hideBrandingLogo != 'undefined')SpilGamesAPIAdapter.hideBrandingLogo();");
            return;
		}
		else
		{
            Application.ExternalEval("if(typeof SpilGamesAPIAdapter != 'undefined'&&typeof SpilGamesAPIAdapter.showBrandingLogo != 'undefined')SpilGamesAPIAdapter.showBrandingLogo();");
		}
		
		
		// Input is ignored while the pop-up ad's sprite is visible.
		if (_gc.popUpAd.GetComponent<SpriteRenderer>().enabled) return;
		
		if(Input.GetMouseButtonDown(0))
        {
            Vector3 clickPos = (Camera.main.ScreenToWorldPoint(Input.mousePosition));
 
			// A click on any button triggers nothing in this method; only clicks elsewhere start
			// the exit.
			if (cogIntersect(clickPos) || GooglePlusIntersect(clickPos)
			 	|| licensingIOSIntersect(clickPos) || licensingGooglePlayIntersect(clickPos)
                || licensingPlayMoreGamesIntersect(clickPos)
			 	|| licensingLogoIntersect(clickPos))
			{
			} else {
				if (!_clicked)
				{
					// The countdown starts a full _gap before the first startGame step fires.
					_time = _gap;
					_clicked = true;
					//sound
					SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1.0f, 1.0f, false, false);
					SoundManager.fadeMusic(0.0f, 0.1f);
				}
			}
        } 
        
		if (Input.GetKeyDown("space"))
		{
			if (!_clicked) 
			{
				_time = _gap;
				_clicked = true;
				//sound
				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1.0f, 1.0f, false, false);
				SoundManager.fadeMusic(0.0f, 0.1f);
			}
		}
		
		//transition effect
		if (_clicked){
			// The logo moves to the Transition sorting layer, presumably so it draws with the
			// transition.
			_logo.GetComponent<Renderer>().sortingLayerName = "Transition";
			_gc.addTransition(this);
			startGame();
		}
	}
	
	private void startGame(){
        Application.ExternalEval("if(typeof SpilGamesAPIAdapter != 'undefined'&&typeof SpilGamesAPIAdapter.hideBrandingLogo != 'undefined')SpilGamesAPIAdapter.hideBrandingLogo();");

		// The countdown runs on frame time. When it reaches 0, _gap is added rather than assigned,
		// so any overshoot carries into the next wait.
		_time -= Time.deltaTime;
		
		if (_time <= 0.0f)
		{
			_time += _gap;
			if (_triggered == 0)
			{
				
			}
			else if (_triggered == 1)
			{
				_copyright.GetComponent<FadeControl>().remove(0.05f);
			}
			else //new game
			{
				_gc.startNewGame();
				// The menu destroys itself straight after asking the controller for a new game.
				Destroy(this.gameObject);
			}
			_triggered++;
			
		}
	}
	
	public override void cleanUp()
	{
        Application.ExternalEval("if(typeof SpilGamesAPIAdapter != 'undefined'&&typeof SpilGamesAPIAdapter.hideBrandingLogo != 'undefined')SpilGamesAPIAdapter.hideBrandingLogo();");

		// The null checks skip pieces that have already been destroyed; _logo is not destroyed
		// here because slideOut removes it once it leaves the screen.
		if (_licensingIOS != null)          Destroy(_licensingIOS);
		if (_licensingGooglePlay != null)   Destroy(_licensingGooglePlay);
        if (_licensingPlayMoreGames != null)   Destroy(_licensingPlayMoreGames);
		if (_licensingLogo != null)	        Destroy(_licensingLogo);
		
		if (_copyright != null)		        Destroy(_copyright);
		if (_touch != null)			        Destroy(_touch);
		if (_googlePlus != null)	        Destroy(_googlePlus);
		
		SoundManager.PlaySFX(SoundManager.SFXTypes.whoosh, 0.8f, 0.8f, false, false);
		_logo.GetComponent<TitleSliderControl>().slideOut();
		_gc.startNewGameHandler();
		Destroy(this.gameObject);
	}
}
