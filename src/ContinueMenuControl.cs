/*
 * Builds the continue prompt that drops in from above the screen with a small bounce and holds
 * centred until it is told to leave. Start always adds a "no" button, then adds either a plain
 * "yes" button when the fairy was collected or an ad "yes" button when a video ad is available,
 * each with a matching message; otherwise it centres the lone "no" button. Update waits out an
 * initial pause, then runs the slide-in, idle and slide-out phases, and the idle phase triggers
 * the exit once the game reaches GAME_OVER. cleanUp removes the created children and the prompt
 * itself.
 */
using UnityEngine;

public class ContinueMenuControl : MonoBehaviour {
	private GameController _gc;
	public GameObject ContinueMessPF;
	public GameObject YesButtonPF;
	public GameObject YesAdButtonPF;
	public GameObject NoButtonPF;
	/// <summary>
	/// Static flag that Start resets to false each time a prompt is created.
	/// </summary>
	public static bool videoDisplayed ;

	private GameObject _yesBtn;
	private GameObject _noBtn;
	private GameObject _mess;

	private Vector3 _curPos;
	private bool _slideIn;
	private bool _slideOut;
	private float _vy;
	private float _height;
	private Vector3 _startPos;
	private Vector3 _endPos;
	/// <summary>
	/// Seconds to wait before any movement, so the prompt first appears only after one second.
	/// </summary>
	private float _pause = 1; 
	private float speed = 8;
	private bool _continue;
	private bool _adAvail = true;
	private GameObject _bird;
	private BirdControl _bc;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
		_height = this.GetComponent<Renderer> ().bounds.size.y;
		_curPos = this.transform.position;
		_curPos.x = 0;
		// Starts half its height above the top edge, so it begins just out of view.
		_curPos.y = _gc.edgeTop + (_height*0.5f);
		this.transform.position = _curPos;
		_startPos = _curPos;
		_slideIn = true;
		_vy = -speed;
		videoDisplayed = false;
		// Exit point half a height below the bottom edge, used when the prompt leaves downward.
		_endPos = new Vector3 (0, _gc.edgeBtm - (_height*0.5f), 0);

		addNoButton ();

		if (_gc.GetFairyCollected ()) {
			addYesButton ();
			addMessage(ContinueMess.BUG);
			GameServices.TrackScreenView ("Continue Screen Fairy Collected");
		} else if (GameServices.IsVideoAdAvailable ()) {
			addYesAdButton ();
			addMessage(ContinueMess.AD);
			GameServices.TrackScreenView ("Continue Screen Ad Avail");
		} else {
			// Without a "yes" option the "no" button moves from x -0.5 to the centre.
			_noBtn.transform.localPosition = new Vector3 (0, -0.7f, 0);
			addMessage (ContinueMess.NOT_AVAIL);
		}
	}

	private void addYesButton(){
		_yesBtn = Instantiate (YesButtonPF) as GameObject;
		_yesBtn.transform.parent = this.gameObject.transform;
		Vector3 position = new Vector3 (0.5f, -0.7f, 0);
		_yesBtn.transform.localPosition = position;
		_yesBtn.name = BasicButton.CONTINUE_YES;
	}

	private void addYesAdButton(){
		_yesBtn = Instantiate (YesAdButtonPF) as GameObject;
		_yesBtn.transform.parent = this.gameObject.transform;
		Vector3 position = new Vector3 (0.5f, -0.7f, 0);
		_yesBtn.transform.localPosition = position;
		_yesBtn.name = BasicButton.CONTINUE_YES_AD;
	}


	private void addNoButton(){
		_noBtn = Instantiate (NoButtonPF) as GameObject;
		_noBtn.transform.parent = this.gameObject.transform;
		Vector3 position = new Vector3 (-0.5f, -0.7f, 0);
		_noBtn.transform.localPosition = position;
		_noBtn.name = BasicButton.CONTINUE_NO;

	}

	private void addMessage(int spriteNum){
		_mess = Instantiate (ContinueMessPF) as GameObject;
		_mess.transform.parent = this.gameObject.transform;
		_mess.transform.localPosition = new Vector3 (0, 0.3f, 0);
		_mess.GetComponent<ContinueMess> ().SetSprite (spriteNum);
	}

	public void cleanUp(){
		if (_yesBtn != null) {
			Destroy (_yesBtn);
		}

		if (_noBtn != null) {
			Destroy (_noBtn);
		}

		if (_mess != null) {
			Destroy (_mess);
		}

		Destroy (this.gameObject);
	}

	/// <summary>
	/// A positive vy gets speed -10, so the prompt rises briefly and then falls out past _endPos;
	/// otherwise speed 10 carries it up past _startPos.
	/// </summary>
	public void slideOut(float vy){
		_slideIn = false;
		_slideOut = true;
		_vy = vy;
		if (_vy > 0) {
			speed = -10;
		} else {
			speed = 10;
		}
	}

	// Update is called once per frame
	void Update () {
		if (_pause > 0) {
			_pause -= Time.deltaTime;
			return;
		}

		_curPos = this.transform.position;
		if (_slideIn) {
			_curPos.y += _vy * Time.deltaTime;
			// Below y 0.7 the downward velocity is reduced by 30 units/s each second, so it
			// overshoots 0, turns around and settles when moving up through 0.
			if (_curPos.y < 0.7f){
				_vy += Time.deltaTime*30f;
			}
			if (_vy >= 0 && _curPos.y >= 0){
				_slideIn = false;
				_curPos.y = 0;	
			}
			this.transform.position = _curPos;
		} else if (_slideOut) {
			_vy += Time.deltaTime * speed;
			_curPos.y += _vy * Time.deltaTime;
			this.transform.position = _curPos;

			// The sign of speed picks which edge counts as off-screen.
			if (speed > 0) {
				if (_curPos.y > _startPos.y) {
					cleanUp ();
				}
			} else {
				if (_curPos.y < _endPos.y) {
					cleanUp ();
				}
			}

		} else {
			// Fetches the bird and its BirdControl once, on the first idle frame.
			if (_bird == null) {
				_bird = _gc.GetBird ();
				_bc = _bird.GetComponent<BirdControl> ();
			}
			if (_gc.state == _gc.GAME_OVER) {
				// Example: vy 2 with speed -10 rises for 0.2 s, then falls until below _endPos and
				// calls cleanUp.
				slideOut (2f);
			}
		}
	}
}
