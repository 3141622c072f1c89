/*
 * Drives a flying enemy that paces left and right between the screen edges, plays a turn animation
 * when it reverses, and falls away once killed. On each unpaused frame, Update runs stateManager,
 * flyMovement, displayFrameManager, deathLineDetect and the bottom-edge check in that order. They
 * share _curPos as the working position, which is written back to the transform. The flyer dies
 * when a boosting bird touches it or when it sinks near the death line. After that, only the
 * ballistic fall and the bottom check run. The bird and its BirdControl are fetched on the first
 * live frame.
 */
using UnityEngine;

public class EmaciatedFlyer : BasicObject {

	private GameController _gc;
	private SpriteRenderer _sr;

	public Sprite[] flySprites;
	public Sprite[] turnSprites;
	public Sprite[] deadSprites;
	private Sprite[] _curSprites;

	private int fps = 15;

	private int _sIndex;
	private bool _animLooped;
	private float _fGap;
	private float _t;

	private int _displayState;
	private int FLY = 0;
	private int TURN = 1;
	private int DEAD = 2;

	private bool _isTurning;

	private float _vy = 1;
	
	
	
	private GameObject _bird;
	private BirdControl _bc;
	private Vector3 _curPos;
	private float _vx;
	private int _dx = 1;
	private float _accelX = 0.015f;
	private float _speed = 0.7f;
	private GameObject _deathLine;
	/// <summary>
	/// Sets the BasicObject extents on Awake, before Start runs. flyMovement adds distLeft and
	/// distRight to the position when it tests the screen edges.
	/// </summary>
	private void Awake () {
		this.distBtm = -0.5f;
		this.distLeft = -0.5f;
		this.distRight = 0.5f;
	}

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		
		// Sets the seconds per animation frame: at 15 fps, _fGap is about 0.0667. _t starts at one
		// full gap, so the first sprite advance comes one gap after spawn.
		_fGap = 1 / (float)fps;
		_t = _fGap;
		
		_displayState = FLY;
		_curSprites = flySprites;
		displayFrameManager ();
		
		_curPos = transform.localPosition;
		Vector3 s = transform.localScale;
		if (_curPos.x < 0) {
			_dx = 1;
			s.x = -1;	
		}else{
			_dx = 1;
			s.x = -1;
		}
		transform.localScale = s;
	}
	
	/// <summary>
	/// Widens one side of the edge test to a full unit. When i is 0, distRight grows from 0.5 to 1,
	/// so the flyer turns half a unit sooner at the right edge. Any other value moves distLeft to
	/// -1 for the left edge.
	/// </summary>
	public void SetDoublieDists(int i) {
		if (i == 0) {
			this.distRight = 1f;
		}else{
			this.distLeft = -1f;
		}
	}
	
	void Update () {
		if (_gc.isPaused) return;
		_curPos = transform.localPosition;
		if (_displayState == DEAD) { // if already dead
			// _vx is subtracted here, so the ±1 set by boostKillDetect pushes the body away from
			// the bird. _vy starts at 1 and loses 10 per second, so the body rises for about 0.1 s
			// and then falls.
			_curPos.x -= _vx * Time.deltaTime;
			_curPos.y += _vy * Time.deltaTime;
			_vy -= Time.deltaTime * 10; // G
			transform.localPosition = _curPos;
			this.offTheBottomDetection();
			return;
		}
		if (_bird == null) {
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}
		// If the bird restarts on this flyer's rope id, the flyer is destroyed. The rest of this
		// Update still runs, because Destroy takes effect at the end of the frame.
		if (_bc.hasRestarted && this.id == _bc.ropeID) {
			Destroy(this.gameObject);
		}

		stateManager ();
		flyMovement ();
		transform.localPosition = _curPos;
		displayFrameManager ();
		deathLineDetect ();
		this.offTheBottomDetection();
	}
	
	
	public void boostKillDetect (Vector3 detectionPositon) {
		// Acts only while the controller reports a boosting bird. An already dead flyer is
		// skipped, so the impact animation and ricochet sound play once.
		if (!_gc.boostBird) return;
		if (_displayState != DEAD) {
			updateDisplayState (DEAD);
			// Gives a horizontal speed of magnitude 1. Its sign makes the dead branch of Update
			// move the body away from the bird's side.
			_vx = transform.localPosition.x < _bird.transform.localPosition.x ? 1 : -1;
			_gc.createImpactAnim (detectionPositon);
			this.playRicochetSFX();
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			// A boosting bird is invincible and knocks the flyer off instead.
			if (bc.invincible) {
				boostKillDetect (transform.localPosition);
			}else if (!bc.isDead) {
				bc.contactWith (tag, transform.localPosition);
			}
		}
	}
	
	private void playRicochetSFX() {
		// Maps the random draw to a ricochet clip: 1, 2 and 3 each pick their own clip, and any
		// other value plays the fourth.
		int tmp = Utils.randomDistribution (1, 4, 1);
		if (tmp == 1) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_1, 0.6f, 1f);
		}else if (tmp == 2) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_2, 0.6f, 1f);
		}else if (tmp == 3) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_3, 0.6f, 1f);
		}else{
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_4, 0.6f, 1f);
		}
	}
	private void stateManager () {
		if (_displayState == TURN) {
			if (_animLooped) {
				updateDisplayState (FLY);
			}
		}else if (_displayState == FLY) {
			// While the fly cycle shows frame 0, a flap plays, louder the closer the bird is
			// vertically. A gap of 0.3 gives volume 0.7, and a gap of 1 or more is silent. This
			// check runs on every Update that sees index 0.
			if (_sIndex == 0) {
				float yDiff = Mathf.Abs(transform.localPosition.y - _bird.transform.localPosition.y);
				if (yDiff < 1) {
					float volume = 1-yDiff;
					SoundManager.PlaySFX(SoundManager.SFXTypes.flyer_flap, volume, 1f);
				}
			}
		}
	}
	
	private void flyMovement () {
		// Adds 0.015 per frame toward _dx until the speed exceeds 0.7, then clamps it back to 0.7
		// with its sign kept. When _dx flips, the speed passes gradually through zero rather than
		// reversing at once. The step is per frame, so acceleration depends on frame rate.
		if (Mathf.Abs (_vx) > _speed) {
			if (_vx > 0) {
				_vx = _speed;
			}else{
				_vx = -_speed;
			}
		}else{
			_vx += _accelX * _dx;
		}
		
		_curPos.x += _vx * Time.deltaTime;
		
		// Adds the extents so the body's side, not its centre, meets the boundary. goLeft and
		// goRight return early when the flyer already heads that way, so lingering past an edge
		// starts only one turn.
		if (_curPos.x + distRight > _gc.edgeRight) {
			goLeft();
		}
		if (_curPos.x + distLeft < _gc.edgeLeft) {
			goRight();
		}
	}
	
	
	private void goLeft() {
		if (_dx < 0) return;
		updateDisplayState (TURN);
		_curSprites = turnSprites;
		_dx = -1;		
	}
	private void goRight() {
		if (_dx > 0) return;
		updateDisplayState (TURN);
		_curSprites = turnSprites;
		_dx = 1;
	}
	
	
	/// <summary>
	/// Advances the sprite index once for each whole _fGap of elapsed time, so a long frame can
	/// skip several sprites. Past the array's end, the index wraps to 0 and sets _animLooped, which
	/// stateManager reads to end a turn.
	/// </summary>
	private void displayFrameManager() {
		bool updateSprite = false;
		
		_t -= Time.deltaTime;
		
		while (_t < 0f) {
			_t += _fGap;
			_sIndex++;
			updateSprite = true;
		}
		
		if (_sIndex >= _curSprites.Length) {
			// Outside TURN, a wrap always redraws frame 0. In TURN, the redraw depends only on
			// whether the loop advanced this frame.
			if (_sIndex != 0 && _displayState != TURN) updateSprite = true;
			_sIndex = 0;
			
			_animLooped = true;
			
			
			if (_displayState == FLY) {
				float yDiff = Mathf.Abs(transform.localPosition.y - _bird.transform.localPosition.y);
				if (yDiff < 1) {
					float volume = 1-yDiff;
					SoundManager.PlaySFX(SoundManager.SFXTypes.flyer_flap, volume, Utils.varyPitch());
				}
			}else if (_displayState == TURN) {
				// Flips the scale only when the turn animation completes. A new heading of _dx 1
				// gives scale x of -1, so the mirror changes together with the last turn frame.
				Vector3 s = transform.localScale;
				s.x = -_dx;
				transform.localScale = s;
			}
		}
		
		if (updateSprite) {
			_sr.sprite = _curSprites[_sIndex];
		}
	}
	
	/// <summary>
	/// Restarts at the first sprite of the new state and shows it at once, with a full frame gap
	/// before the next advance.
	/// </summary>
	private void updateDisplayState(int nextState) {
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;
		_isTurning = false;
		_animLooped = false;
		
		if (_displayState == FLY) {
			_curSprites = flySprites;
		}else if (_displayState == TURN) {
			_curSprites = turnSprites;
		}else if (_displayState == DEAD) {
			_curSprites = deadSprites;
		}
		
		_sr.sprite = _curSprites[_sIndex];
	}
	
	
	private void deathLineDetect() {
		if (_deathLine == null) {
			_deathLine = _gc.getDeathLine();
		}
		// Kills the flyer once its centre is within 0.25 above the death line. For example, with
		// the line at y -3, it dies below y -2.75.
		if (_deathLine.transform.localPosition.y+0.25f > this.transform.localPosition.y && _displayState != DEAD) {
			this.updateDisplayState(DEAD);
		}
	}
	
	
	private void offTheBottomDetection() {
		// Destroys the flyer only once the sprite's top edge is below the bottom edge, so it has
		// fully left view.
		float maxY = GetComponent<Renderer>().bounds.max.y;

		if (maxY < _gc.edgeBtm) {
			Destroy(this.gameObject);
		}
	}
}
