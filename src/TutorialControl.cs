using UnityEngine;

/// <summary>
/// Shows a looping tutorial hint once the bird first lands, fading in at 0.05 alpha per frame and
/// fading out then destroying itself once the bird is on the ground with a score above zero.
/// </summary>
public class TutorialControl : MonoBehaviour {

	private GameController _gc;
	public Sprite[] sprites;
	private int _index;
	private int fps = 15;
	private float _fGap;
	private float _t;
	private SpriteRenderer _sr;
	private bool _animate;
	private float _alpha;
	protected bool _fadeOut;
	private GameObject _bird;
	private BirdControl _bc;

	// Use this for initialization
	void Awake () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_index = 0;
		// At 15 fps each frame lasts about 0.0667 seconds; starting _t at one gap delays the first
		// sprite swap by that much.
		_fGap = 1f/fps;
		_t = _fGap;
		_animate = false;

		// Turn off during pre-title screen
		_sr.enabled = false;

		// to fade in, turn this alpha to 0
		_alpha = 0f;
		_sr.color = new Color(1f, 1f, 1f, _alpha);
	}
	
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {

		////// Check for bird and hold off on updates until we have reference to Bird
		if(_bird==null){
			// Waits a frame after getting the bird so _bc is set before any later step reads it.
			_bird = _gc.GetBird();

			_bc = _bird.GetComponent<BirdControl>();
			return;
		}

		//// Check if it's time to being animation
		if(!_animate){
			if(_bc.onGround){
				_animate = true;

				// Turn on
				_sr.enabled = true;
			}
		}else if(_bc.onGround && GameController.score>0){
			// Once set, fading out is never cancelled; the object is destroyed when alpha reaches
			// zero.
			_fadeOut = true;
		}

		//// Stop following steps until animated
		if(!_sr.enabled){
			return;
		}


		//////// Update Fading
		fadeManager();


		//////// Update Animation
		frameManager();
	}

	private void fadeManager () {
		if(!_fadeOut){
			// Fade in...
			if(_alpha<1f){
				_alpha+=0.05f;
				_sr.color = new Color(1f, 1f, 1f, _alpha);
			}else{
				_alpha = 1f;
			}
		}else{
			// Fade out...
			if(_alpha>0f){
				_alpha-=0.05f;
				_sr.color = new Color(1f, 1f, 1f, _alpha);
			}else{
				Destroy(this.gameObject);
			}

		}

	}

	private void frameManager () {
		bool ready = false;

		_t-=Time.deltaTime;
		// Loops so a long frame skips several sprites and keeps the animation in step with real
		// time.
		while(_t<0){
			_t += _fGap;
			_index++;
			ready = true;
		}
		
		// Wraps after the loop, so a skip past the end restarts at sprite zero rather than
		// indexing out of range.
		if(_index>=sprites.Length){
			_index=0;
		}

		if(ready){
			_sr.sprite = sprites[_index];
		}
	}

}
