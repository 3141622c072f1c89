/*
 * Pause overlay that drops from above the top edge, bounces into place at y = 0 and pauses the
 * music. When the GameController stops being paused, it makes its retry, continue and home buttons
 * dormant, restarts the music and rises off the top. It destroys itself and its buttons once fully
 * above the top edge, or immediately if the game returns to the start menu.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour
{
	private GameController _gc;
	public GameObject homePF;
	public GameObject homeGooglePF;
	public GameObject nextPF;
	public GameObject retryPF;
	private GameObject _btnHome;
	private GameObject _btnNext;
	private GameObject _btnRetry;

	private Vector3 _curPos;
	private bool _slideIn;
	private bool _slideOut;
	private float _vy;
	private float _height;
	private float _speed = 8;

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		addButtons ();

		_height = GetComponent<Renderer> ().bounds.size.y;

		// start off screen
		_curPos = transform.position;
		_curPos.x = 0;
		_curPos.y = _gc.edgeTop + _height * 0.5f;
		transform.position = _curPos;

		_vy = -_speed;

		_slideIn = true;
	
		SoundManager.pauseMusic ();
	}
	
	void addButtons ()
	{
		// RETRY
		Vector3 pos = new Vector3 (0, 0, 0);
		_btnRetry = Instantiate (retryPF) as GameObject;
		_btnRetry.name = BasicButton.RETRY;
		_btnRetry.transform.parent = gameObject.transform;
		_btnRetry.transform.localPosition = pos;
		// CONTINUE
		pos.x = 0.7f;
		_btnNext = Instantiate (nextPF) as GameObject;
		_btnNext.name = BasicButton.CONTINUE;
		_btnNext.transform.parent = gameObject.transform;
		_btnNext.transform.localPosition = pos;
		// HOME
		pos.x = -0.7f;

		// Android uses a different home-button prefab; both are renamed HOME so they are handled
		// alike.
		if(GameSettings.getPlatform () == GameSettings.PlatformTypes.android)
		{
			_btnHome = Instantiate (homeGooglePF) as GameObject;
		}
		else{
			_btnHome = Instantiate (homePF) as GameObject;
		}

		_btnHome.name = BasicButton.HOME;
		_btnHome.transform.parent = gameObject.transform;
		_btnHome.transform.localPosition = pos;
	}

	void Update ()
	{
		// The _slideOut check makes slideOut, and so restartMusic, run only once.
		if (!_gc.isPaused && !_slideOut) {
			slideOut ();
		}

		movementControl ();
	
		if (_gc.state == _gc.START_MENU) {
			cleanUp ();
		}
	}

	void movementControl ()
	{
		// While paused, the overlay advances a fixed 0.02 per frame instead of elapsed time. Its
		// motion is then tied to frame rate, e.g. about 1.2 time units per second at 60 fps.
		float td = _gc.isPaused ? 0.02f : Time.deltaTime;
	
		_curPos = transform.position;
	
		if (_slideIn) {
			_curPos.y += _vy * td;
		
			// Same braking as the menu panel: below y 0.8, _vy gains 30 per step-second until the
			// panel snaps to 0 when moving up at or above it.
			if (_curPos.y < 0.8f) {
				_vy += td * 30;
			}
		
			if (_vy >= 0 && _curPos.y >= 0) {
				_slideIn = false;
				_curPos.y = 0;
			}
		
			transform.position = _curPos;
		} else if (_slideOut) {
			// _vy starts at -2 from slideOut and gains 15 per second, so the overlay dips for
			// about 0.13 s and then accelerates upward.
			_vy += td * 15;
			_curPos.y += _vy * td;
		
			transform.position = _curPos;
		
			if (GetComponent<Renderer> ().bounds.min.y > _gc.edgeTop) {
				cleanUp ();
			}
		}
	}

	void cleanUp ()
	{
		if (_btnHome != null) {
			Destroy (_btnHome);
		}

		if (_btnNext != null) {
			Destroy (_btnNext);
		}

		if (_btnRetry != null) {
			Destroy (_btnRetry);
		}

		Destroy (gameObject);
	}

	void slideOut ()
	{
		_slideIn = false;
		_slideOut = true;

		_vy = -2f;

		_btnRetry.GetComponent<BasicButton> ().dormant = true;
		_btnNext.GetComponent<BasicButton> ().dormant = true;
		_btnHome.GetComponent<BasicButton> ().dormant = true;

		SoundManager.restartMusic ();
	}
}
