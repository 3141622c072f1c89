/*
 * Runs the credits panel, which slides in from above the screen with a small bounce, carries the
 * logo, music, sound and home buttons, and slides back out once the game leaves the CREDITS state.
 * The static active flag is true only while the panel sits still at the centre.
 */
using UnityEngine;

public class CreditsControl : MonoBehaviour {
	private GameController _gc;

	public GameObject sfxBtnPF;
	public GameObject musicBtnPF;
	public GameObject homeBtnPF;
	public GameObject logoBtnPF;
	public GameObject restoreBtnPF;

	private GameObject _btnSFX;
	private GameObject _btnMusic;
	private GameObject _btnHome;
	private GameObject _ralnozoBtn;
	private GameObject _restoreBtn;
	private Vector3 _curPos;
	private bool _slideIn;
	private bool _slideOut;
	private float _vy;
	private float _height;
	private float _speed = 8;
	/// <summary>
	/// Static, so it reflects the most recently created panel; set in Start, the slide-in and
	/// slideOut.
	/// </summary>
	public static bool active;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
		_height = this.GetComponent<Renderer> ().bounds.size.y;
		_curPos = this.transform.position;
		_curPos.x = 0;
		// Starts half its height above the top edge, out of view.
		_curPos.y = _gc.edgeTop + (_height*0.5f);
		this.transform.position = _curPos;
		_vy = -_speed;
		_slideIn = true;
		_slideOut = false;
		active = false;
		addButtons ();
	}

	private void addButtons(){
		_ralnozoBtn = Instantiate (logoBtnPF) as GameObject;
		_ralnozoBtn.transform.parent = this.gameObject.transform;
		_ralnozoBtn.name = BasicButton.RALNOZO;
		_ralnozoBtn.transform.localPosition = new Vector3 (0, 0.6f, 0);

		// Music and sound buttons share x -0.8 and stack at y 1.17 and 0.85 because the same
		// vector is reused.
		Vector3 position = new Vector3 (-0.8f, 1.17f, 0);
		_btnMusic = Instantiate (musicBtnPF) as GameObject;
		_btnMusic.transform.parent = this.gameObject.transform;
		_btnMusic.name = BasicButton.MUSIC;
		_btnMusic.transform.localPosition = position;

		position.y = 0.85f;
		_btnSFX = Instantiate (sfxBtnPF) as GameObject;
		_btnSFX.transform.parent = this.gameObject.transform;
		_btnSFX.name = BasicButton.SFX;
		_btnSFX.transform.localPosition = position;

		//return information button
		position.y = -1f;
		position.x = 0.5f;
		_btnHome = Instantiate (homeBtnPF) as GameObject;
		_btnHome.transform.parent = this.gameObject.transform;
		_btnHome.name = BasicButton.HOME;
		_btnHome.transform.localPosition = position;

		// On web the home button is centred and no restore button is made; on other platforms
		// restore takes x -0.5 beside home at 0.5.
		if (GameSettings.getPlatform () == GameSettings.PlatformTypes.web) {
			position.x = 0;
			_btnHome.transform.localPosition = position;

		}else{
			//restore button
			position.x = -0.5f;
			_restoreBtn = Instantiate (restoreBtnPF) as GameObject;
			_restoreBtn.transform.parent = this.gameObject.transform;
			_restoreBtn.name = BasicButton.RESTORE_PURCHASE;
			_restoreBtn.transform.localPosition = position;
		}

	}

	// Update is called once per frame
	void Update () {
		_curPos = this.transform.position;
		if (_slideIn) {
			_curPos.y += _vy * Time.deltaTime;
			// Below y 0.7 the downward speed shrinks by 30 units/s each second, giving an
			// overshoot below 0 before it settles moving upward.
			if (_curPos.y < 0.7f){
				_vy += Time.deltaTime*30f;
			}
			if (_vy >= 0 && _curPos.y >= 0){
				_slideIn = false;
				_curPos.y = 0;	
				active = true;
			}
			this.transform.position = _curPos;
		} else if (_slideOut) {
			// Starting from -2 set in slideOut, velocity gains 10 units/s each second, so the
			// panel dips for 0.2 s before rising.
			_vy += Time.deltaTime * 10;
			_curPos.y += _vy * Time.deltaTime;
			this.transform.position = _curPos;
		
			// Removed only once its whole renderer is above the top edge.
			if (this.GetComponent<Renderer>().bounds.min.y > _gc.edgeTop){	
				cleanUp();
			}			
		} else {
			// Idle phase: leaves as soon as the state is anything other than CREDITS.
			if (_gc.state != _gc.CREDITS) {
				slideOut();
			}
		}

		
	}

	private void cleanUp() {
		if (_btnMusic != null) {
			Destroy (_btnMusic);
		}
		if (_btnSFX != null){
			Destroy (_btnSFX);
		}
		if (_btnHome != null){
			Destroy (_btnHome);
		}
		if (_btnSFX != null){
			Destroy (_btnSFX);
		}
		if (_restoreBtn != null){
			Destroy (_restoreBtn);
		}
		Destroy (this.gameObject);
    }	

	private void slideOut(){
		_slideIn = false;
		_slideOut = true;
		_vy = -2;
		active = false;
	}
}
