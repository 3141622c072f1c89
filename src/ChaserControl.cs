/*
 * An enemy that SetUp places on a span of ropes. It idles until it is below the screen's top edge
 * while the bird lives, then runs along the ropes toward the bird's x and leaps when the bird is
 * just above it. Each Update moves _curPos, then either follows the jump arc or snaps onto the
 * ropes through RopeDisplay.yFromX, steps the current sprite array at 15 frames a second, and
 * checks the death line and the bottom edge. Touching an invincible bird while
 * GameController.boostBird is set, or sinking to the death line, switches it to DEAD: it falls in
 * an arc and is destroyed once wholly below the bottom edge.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy on its rope that, once on screen, laughs and runs along the rope after the bird, leaps at
/// it when it passes close above, and falls off once killed.
/// </summary>
public class ChaserControl : BasicObject {

	private GameController _gc;
	private SpriteRenderer _sr;

	public Sprite[] idleSprites;
	public Sprite[] runSprites;
	public Sprite[] jumpSprites;
	public Sprite[] deadSprites;
	private Sprite[] _curSprites;

	/// <summary>
	/// At 15 frames a second, _fGap is 1/15 s, about 0.067 s per frame.
	/// </summary>
	private int fps = 15;

	private int _sIndex;
	private float _fGap;
	private float _t;

	private int _displayState;
	private int IDLE = 0;
	private int RUN = 1;
	private int JUMP = 2;
	private int DEAD = 3;

	private List<GameObject> _ropes = new List<GameObject>();
	private Vector3 _leftPoint;
	private Vector3 _rightPoint;
	private Vector3 _curPos;
	private float _groundY;
	/// <summary>
	/// This is the upward speed for a fall; each death path sets it to 1 again.
	/// </summary>
	private float _vy = 1;
	private float _vx;
	/// <summary>
	/// The run speed is in units per second: at 60 frames a second that is about 0.013 per frame.
	/// </summary>
	private float _runSpeed = 0.8f;
	/// <summary>
	/// With gravity at 10, a leap at 3 rises 3²/(2·10) = 0.45 units and returns in 0.6 s.
	/// </summary>
	private float _jumpSpeed = 3f;

	private GameObject _bird;
	private BirdControl _bc;
	private GameObject _deathLine;

	void Awake () {
		// Awake runs when the object is created, so these are set before SetUp or Start read them.
		distBtm = -0.25f;
		distLeft = -0.2f;
		distRight = 0.2f;
	}

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_sr = GetComponent<Renderer>() as SpriteRenderer;

		_fGap = 1 / (float)fps;
		// Starting _t at one gap holds the first frame for a full 1/15 s.
		_t = _fGap;

		// This must come after _sr is set, because updateDisplayState writes _sr.sprite.
		updateDisplayState(IDLE);
	}

	public void SetUp (Vector3 leftEndV3, Vector3 rightEndV3, List<GameObject> ropes) {
		_ropes = ropes;
		_leftPoint = leftEndV3;
		_rightPoint = rightEndV3;
		_curPos = transform.localPosition;
		// distBtm is negative, so subtracting it stands the body on the rope.
		_curPos.y = leftEndV3.y - distBtm;
		transform.localPosition = _curPos;
	}

	void Update () {
		// While paused, nothing moves, animates or checks for death.
		if (_gc.isPaused) return;
		_curPos = transform.localPosition;
		// A dead chaser falls under gravity 10. Since _vx is 1 when it was left of the bird, it
		// drifts left, away from the bird.
		if (_displayState == DEAD) {
			_curPos.x -= _vx * Time.deltaTime;
			_curPos.y += _vy * Time.deltaTime;
			_vy -= Time.deltaTime * 10;
			transform.localPosition = _curPos;
			offTheBottomDetection();
			return;
		}
		if (_bird == null) {
			// The bird is fetched once and kept, along with its BirdControl.
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}
		Vector3 birdPos = _bird.transform.localPosition;

		if (_displayState == IDLE) {
			// The chase starts once it is on screen and the bird is alive.
			if (!_bc.isDead && transform.position.y < _gc.edgeTop) {
				updateDisplayState(RUN);
				SoundManager.PlaySFX(SoundManager.SFXTypes.crazy_laugh, 0.6f, Utils.varyPitch(), false, true);
			}
		} else if (_displayState == RUN) {
			// After the bird dies, the chaser goes back to idle and stays there, because the idle
			// check needs a live bird.
			if (_bc.isDead) {
				updateDisplayState(IDLE);
			} else {
				runMovement(birdPos.x);
				float dy = birdPos.y - _curPos.y;
				// Leaps when the bird is close above, within one rope gap.
				if (dy > 0.2f && dy < _gc.GetRopeGap() && Mathf.Abs(birdPos.x - _curPos.x) < 0.3f) {
					jump();
				}
			}
		}

		// This runs after the state checks, so a leap begun this frame already takes gravity this
		// frame. _groundY is the rope height from the last followRopes.
		if (_displayState == JUMP) {
			_vy -= Time.deltaTime * 10;
			_curPos.y += _vy * Time.deltaTime;
			if (_curPos.y <= _groundY) {
				_curPos.y = _groundY;
				updateDisplayState(RUN);
			}
		} else {
			// Idle and running chasers are pinned to the ropes; a leaping one is not.
			followRopes();
		}
		transform.localPosition = _curPos;

		displayFrameManager();
		// The death line and bottom edge are tested at the new position.
		deathLineDetect();
		offTheBottomDetection();
	}

	private void runMovement (float birdX) {
		float dist = birdX - _curPos.x;
		// The 0.05 dead zone keeps it from turning back and forth when it is right under the bird.
		if (Mathf.Abs(dist) < 0.05f) {
			return;
		}
		Vector3 s = transform.localScale;
		// As with the starving birds, scale x 1 faces left.
		if (dist < 0) {
			_curPos.x -= _runSpeed * Time.deltaTime;
			s.x = 1;
		} else {
			_curPos.x += _runSpeed * Time.deltaTime;
			s.x = -1;
		}
		transform.localScale = s;
		// With rope ends at x -1 and 1, the origin stays within -0.8 to 0.8, so the body's sides
		// stay on the span.
		_curPos.x = Mathf.Clamp(_curPos.x, _leftPoint.x - distLeft, _rightPoint.x - distRight);
	}

	private void jump () {
		_vy = _jumpSpeed;
		updateDisplayState(JUMP);
		// The sign of the random value picks one of two leap sounds.
		if (Utils.randomPosOrNeg() > 0) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.chaser_jump_1, 0.5f, Utils.varyPitch());
		} else {
			SoundManager.PlaySFX(SoundManager.SFXTypes.chaser_jump_2, 0.5f, Utils.varyPitch());
		}
	}

	private void followRopes () {
		bool hasRopes = false;
		// Each rope still present passes the result of the one before to yFromX, so a later rope
		// in the list has the last say.
		for (int i = 0; i < _ropes.Count; i++) {
			GameObject rope = _ropes[i];
			if (rope != null) {
				hasRopes = true;
				_curPos = rope.GetComponent<RopeDisplay>().yFromX(_curPos);
			}
		}
		// The bottom offset is applied once, after all the ropes. With no ropes left, y is kept as
		// it is and becomes the new ground.
		if (hasRopes) _curPos.y -= distBtm;
		_groundY = _curPos.y;
	}

	public void boostKillDetect (Vector3 detectionPositon) {
		// Without an active boost, even a touch from an invincible bird does nothing.
		if (!_gc.boostBird) return;
		if (_displayState != DEAD) {
			updateDisplayState(DEAD);
			_vy = 1;
			// It is knocked away from the bird: when left of the bird, _vx is 1, and the dead
			// branch moves it left.
			_vx = transform.localPosition.x < _bird.transform.localPosition.x ? 1 : -1;
			_gc.createImpactAnim(detectionPositon);
			playRicochetSFX();
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			// A boosting bird is invincible and knocks the chaser off instead.
			if (bc.invincible) {
				// Its own position is passed as the point where the impact effect appears.
				boostKillDetect(transform.localPosition);
			} else if (!bc.isDead) {
				// This passes the object's own tag, "Crawler" from the scene setup.
				bc.contactWith(tag, transform.localPosition);
			}
		}
	}

	private void playRicochetSFX () {
		// Results 1 to 3 pick the first three ricochets; any other value plays the fourth.
		int tmp = Utils.randomDistribution(1, 4, 1);
		if (tmp == 1) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_1, 0.6f, 1f);
		} else if (tmp == 2) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_2, 0.6f, 1f);
		} else if (tmp == 3) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_3, 0.6f, 1f);
		} else {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_4, 0.6f, 1f);
		}
	}

	private void displayFrameManager () {
		bool updateSprite = false;
		_t -= Time.deltaTime;
		// A long frame can step several frames: with dt 0.15 and _t 0.067, _t reaches -0.083 and
		// then two steps bring it back positive.
		while (_t < 0f) {
			_t += _fGap;
			_sIndex++;
			updateSprite = true;
		}
		// Every state loops, the dead frames included. The sprite is rewritten only if the index
		// actually moved.
		if (_sIndex >= _curSprites.Length) {
			if (_sIndex != 0) updateSprite = true;
			_sIndex = 0;
		}
		if (updateSprite) {
			_sr.sprite = _curSprites[_sIndex];
		}
	}

	private void updateDisplayState (int nextState) {
		// A state change shows frame 0 at once and restarts the frame timer.
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;

		if (_displayState == IDLE) {
			_curSprites = idleSprites;
		} else if (_displayState == RUN) {
			_curSprites = runSprites;
		} else if (_displayState == JUMP) {
			_curSprites = jumpSprites;
		} else if (_displayState == DEAD) {
			_curSprites = deadSprites;
		}
		_sr.sprite = _curSprites[_sIndex];
	}

	private void deathLineDetect () {
		if (_deathLine == null) {
			_deathLine = _gc.getDeathLine();
		}
		// It dies once its origin is within 0.25 above the death line's local y.
		if (_deathLine.transform.localPosition.y+0.25f > transform.localPosition.y && _displayState != DEAD) {
			_vy = 1;
			updateDisplayState(DEAD);
		}
	}

	private void offTheBottomDetection () {
		// It is destroyed only when the top of its sprite bounds is below the bottom edge, so it
		// is fully off screen.
		float maxY = GetComponent<Renderer>().bounds.max.y;
		if (maxY < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
