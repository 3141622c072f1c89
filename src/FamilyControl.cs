/*
 * Runs a state machine for a boy and a girl who share one sprite renderer. They run in from an
 * edge to the centre, wait, idle, run out or throw, and a fight animation can play at the centre.
 * Update spends the _wait pause unless the controller's throwRubbish flag is raised, then runs
 * stateManager, movementManager and displayFrameManager. Entering a throw state clears
 * throwRubbish, and the end of the throw animation calls GenerateRubbish. The direction is kept
 * both in _vx and in the sign of the x scale.
 */
using UnityEngine;

public class FamilyControl : MonoBehaviour {

	private GameController _gc;
	private SpriteRenderer _sr;

	public Sprite[] boyWaitSprites;
	public Sprite[] boyThrowSprites;
	public Sprite[] boyRunSprites;
	public Sprite[] boyIdleSprites;

	public Sprite[] girlWaitSprites;
	public Sprite[] girlThrowSprites;
	public Sprite[] girlRunSprites;
	public Sprite[] girlIdleSprites;
	
	public Sprite[] boyGirlPlaySprites;
	
	private Sprite[] _curSprites;

	private int fps = 15;

	private int _sIndex;
	private bool _animLooped;
	private float _fGap;
	private float _t;

	private int _displayState;
	/// <summary>
	/// OFF_SCREEN is the state in which displayFrameManager does nothing, so the character stays
	/// parked out of view.
	/// </summary>
	private const int OFF_SCREEN = -1;
	
	private const int BOY_WAIT = 0;
	private const int BOY_RUN_OUT = 1;
	private const int BOY_RUN_IN = 2;
	private const int BOY_THROW = 3;
	private const int BOY_IDLE = 4;

	private const int GIRL_WAIT = 5;
	private const int GIRL_RUN_OUT = 6;
	private const int GIRL_RUN_IN = 7;
	private const int GIRL_THROW = 8;
	private const int GIRL_IDLE = 9;
	
	private const int BOY_GIRL_FIGHT = 10;
	
	
	private float _wait;
	
	private float _halfWidth;
	
	private Vector3 _curPos;
	private float _vx;

	private float _runSpeed = 2;
	
	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		
		_sIndex = 0;
		
		_fGap = 1 / (float)fps;
		_t = _fGap;
		
		// Half the sprite width, read from the renderer bounds at start. It is used to park the
		// character just past an edge.
		_halfWidth = this.GetComponent<Renderer>().bounds.size.x * 0.5f;
		
		_displayState = OFF_SCREEN;
		
		_curPos = transform.position;
		// Starts hidden just past the left edge with a 3 s delay. Clearing throwRubbish here means
		// only a flag raised afterwards can cut that delay short.
		_curPos.x = _gc.edgeLeft - _halfWidth;
		transform.position = _curPos;
		_wait = 3.0f;
		_gc.throwRubbish = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Spends _wait as a pause before any stateManager step, and a raised throwRubbish skips
		// the rest of it. Wait states act on the first Update after the pause runs out.
		if (_wait > 0 && !_gc.throwRubbish) {
			_wait -= Time.deltaTime;
			return;
		}
		
		stateManager ();
		movementManager ();
		displayFrameManager ();
	}
	
	private void stateManager () {
		
		int dx = 0;
		int rand = 0;
		
		
		switch (_displayState) {
			case OFF_SCREEN:
				int x = Utils.randomDistribution (0, 2, 1); // 0, 1, 2
				if (x == 0) {
					this.updateDisplayState(BOY_RUN_IN);
					// Runs toward the centre: from x below 0 the direction is 1, so _vx becomes 2
					// and the character faces scale 1.
					dx = _curPos.x < 0 ? 1 : -1;
					_vx = dx * _runSpeed;
					transform.localScale = new Vector3(dx, 1, 1);
				}else if (x == 1) {
					this.updateDisplayState(GIRL_RUN_IN);
					dx = _curPos.x < 0 ? 1 : -1;
					_vx = dx * _runSpeed;
					transform.localScale = new Vector3(dx, 1, 1);
				}else{
					this.updateDisplayState(BOY_GIRL_FIGHT);
					// The fight plays centred at x 0 without moving.
					_curPos.x = 0;
					transform.position = _curPos;
				}
				break;
			case BOY_GIRL_FIGHT:
				// After one loop of the fight, the scale is flipped and the character is placed
				// just past that side. A previous scale of 1 becomes -1, giving x = -(halfWidth +
				// edgeRight), and the run-in then heads right.
				if (_animLooped) {
					Vector3 s = transform.localScale;
					s.x *= -1;
					transform.localScale = s;
					_curPos.x = (_halfWidth + _gc.edgeRight) * transform.localScale.x;
					transform.position = _curPos;
					if (Utils.randomPosOrNeg() > 0) {
						this.updateDisplayState(BOY_RUN_IN);						
					}else{
						this.updateDisplayState(GIRL_RUN_IN);
					}
					dx = _curPos.x < 0 ? 1 : -1;
					_vx = dx * _runSpeed;
					transform.localScale = new Vector3(dx, 1, 1);
				}
				break;
			case BOY_RUN_IN:
				// _vx times x is positive once the character has crossed x 0 in its direction of
				// travel. For example, running right at x 0.1 gives 2 × 0.1 > 0, so it stops near
				// the centre facing scale 1.
				if (_vx * _curPos.x > 0) {
					transform.localScale = new Vector3(1, 1, 1);
					if (_gc.throwRubbish) {
						this.updateDisplayState(BOY_THROW);
					}else{
						this.updateDisplayState(BOY_WAIT);
						// The pause is 1 s plus 0.2 s for each unit of the random draw.
						_wait = 1.0f + Utils.randomDistribution(0, 10, 1) * 0.2f;
					}
				}
				break;
			// Reached only after a pause. It throws if a throw is requested, otherwise a coin flip
			// chooses between idling and running out in a random direction.
			case BOY_WAIT:
				if (_gc.throwRubbish) {
					this.updateDisplayState(BOY_THROW);
				}else if (Utils.randomPosOrNeg() > 0) {
					this.updateDisplayState(BOY_IDLE);
				}else{
					this.updateDisplayState(BOY_RUN_OUT);
					rand = Utils.randomPosOrNeg();
					_vx = _runSpeed * rand;
					transform.localScale = new Vector3(rand, 1, 1);
				}
				break;
			case BOY_IDLE:
				// After one idle loop, either runs out or waits a fixed 1 s before deciding again.
				if (_animLooped) {
					if (Utils.randomPosOrNeg() > 0) {
						this.updateDisplayState(BOY_RUN_OUT);
						rand = Utils.randomPosOrNeg();
						_vx = _runSpeed * rand;
						transform.localScale = new Vector3(rand, 1, 1);
					}else{
						_wait = 1.0f;
						this.updateDisplayState(BOY_WAIT);
					}
				}
				break;
			case BOY_RUN_OUT:
				// Leaves once the whole sprite is past either edge. It then either hides with a
				// pause of 1 s plus 0.2 s per draw, or hands over to the girl entering from the
				// other side.
				if (_curPos.x - _halfWidth > _gc.edgeRight || _curPos.x + _halfWidth < _gc.edgeLeft) {
					if (Utils.randomPosOrNeg() > 0) {
						this.updateDisplayState(OFF_SCREEN);
						_wait = 1.0f + Utils.randomDistribution(0, 5, 1) * 0.2f;
					}else{
						this.updateDisplayState(GIRL_RUN_IN);
						// Re-enters from the side opposite the exit: leaving at x below 0 places
						// the girl just past the right edge, heading left.
						if (_curPos.x < 0) {
							_curPos.x = _gc.edgeRight + _halfWidth;
							dx = -1;							
						}else{
							_curPos.x = _gc.edgeLeft - _halfWidth;
							dx = 1;	
						}
						_vx = dx * _runSpeed;
						transform.localScale = new Vector3(dx, 1, 1);
						transform.position = _curPos;
					}
				}
				break;
			case GIRL_RUN_IN:
				if (_vx * _curPos.x > 0) {
					transform.localScale = new Vector3(1, 1, 1);
					if (_gc.throwRubbish) {
						this.updateDisplayState(GIRL_THROW);
					}else{
						this.updateDisplayState(GIRL_WAIT);
						_wait = 1.0f + Utils.randomDistribution(0, 10, 1) * 0.2f;
					}
				}
				break;
			case GIRL_WAIT:
				if (_gc.throwRubbish) {
					this.updateDisplayState(GIRL_THROW);
				}else if (Utils.randomPosOrNeg() > 0) {
					this.updateDisplayState(GIRL_IDLE);
				}else{
					this.updateDisplayState(GIRL_RUN_OUT);
					rand = Utils.randomPosOrNeg();
					_vx = _runSpeed * rand;
					transform.localScale = new Vector3(rand, 1, 1);
				}
				break;
			case GIRL_IDLE:
				if (_animLooped) {
					if (Utils.randomPosOrNeg() > 0) {
						this.updateDisplayState(GIRL_RUN_OUT);
						rand = Utils.randomPosOrNeg();
						_vx = _runSpeed * rand;
						transform.localScale = new Vector3(rand, 1, 1);
					}else{
						_wait = 1.0f;
						this.updateDisplayState(GIRL_WAIT);
					}
				}
				break;
			case GIRL_RUN_OUT:
				if (_curPos.x - _halfWidth > _gc.edgeRight || _curPos.x + _halfWidth < _gc.edgeLeft) {
					if (Utils.randomPosOrNeg() > 0) {
						this.updateDisplayState(OFF_SCREEN);
						_wait = 1.0f + Utils.randomDistribution(0, 5, 1) * 0.2f;
					}else{
						this.updateDisplayState(BOY_RUN_IN);
						if (_curPos.x < 0) {
							_curPos.x = _gc.edgeRight + _halfWidth;
							dx = -1;							
						}else{
							_curPos.x = _gc.edgeLeft - _halfWidth;
							dx = 1;	
						}
						_vx = dx * _runSpeed;
						transform.localScale = new Vector3(dx, 1, 1);
						transform.position = _curPos;
					}
				}
				break;
			case BOY_THROW:
				if (_animLooped) {
					// Generates the rubbish after the throw animation finishes, then waits. _wait
					// is not refilled here, so the next step follows on the next Update unless it
					// is still positive.
					_gc.GenerateRubbish();
					this.updateDisplayState(BOY_WAIT);
				}
				break;
			case GIRL_THROW:
				if (_animLooped) {
					_gc.GenerateRubbish();
					this.updateDisplayState(GIRL_WAIT);
				}
				break;
		}
	}
	
	/// <summary>
	/// Resets the animation to frame 0 and restarts the timer. Entering a throw state also consumes
	/// the controller's throwRubbish request. OFF_SCREEN matches no branch, so the last state's
	/// sprites stay assigned while hidden.
	/// </summary>
	private void updateDisplayState(int nextState) {
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;
		_animLooped = false;
		
		if (_displayState == BOY_WAIT) {
			_curSprites = boyWaitSprites;
		}else if (_displayState == BOY_RUN_OUT || _displayState == BOY_RUN_IN) {
			_curSprites = boyRunSprites;
		}else if (_displayState == BOY_THROW) {
			_curSprites = boyThrowSprites;
			_gc.throwRubbish = false;
		}else if (_displayState == GIRL_WAIT) {
			_curSprites = girlWaitSprites;
		}else if (_displayState == GIRL_RUN_OUT || _displayState == GIRL_RUN_IN) {
			_curSprites = girlRunSprites;
		}else if (_displayState == GIRL_THROW) {
			_curSprites = girlThrowSprites;
			_gc.throwRubbish = false;
		}else if (_displayState == BOY_IDLE) {
			_curSprites = boyIdleSprites;
		}else if (_displayState == GIRL_IDLE) {
			_curSprites = girlIdleSprites;
		}else if (_displayState == BOY_GIRL_FIGHT) {
			_curSprites = boyGirlPlaySprites;
		}
		
		_sr.sprite = _curSprites[_sIndex];
	}
	
	/// <summary>
	/// Moves only in the four running states, at 2 units per second.
	/// </summary>
	private void movementManager() {
		_curPos = transform.position;
		
		if (_displayState == BOY_RUN_IN || _displayState == BOY_RUN_OUT || _displayState == GIRL_RUN_IN || _displayState == GIRL_RUN_OUT) {
			_curPos.x += _vx * Time.deltaTime;
		}
		transform.position = _curPos;

	}
	
	private void displayFrameManager() {
	
		// While hidden, the frame timer does not advance and the sprite does not change.
		if (_displayState == OFF_SCREEN) return;
	
		bool updateSprite = false;
		
		_t -= Time.deltaTime;
		
		while (_t < 0f) {
			_t += _fGap;
			_sIndex++;
			updateSprite = true;
		}
		
		if (_sIndex >= _curSprites.Length) {
			if (_sIndex != 0) updateSprite = true;
			_sIndex = 0;
			
			_animLooped = true;
				
		}
		
		if (updateSprite) {
			_sr.sprite = _curSprites[_sIndex];
		}
	}
}
