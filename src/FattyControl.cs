/*
 * Controls a heavy enemy that rides one or more ropes, following their curve. It squirms while the
 * grounded bird stands level with it. Update refreshes _curPos, tests whether the bird shares its
 * rope, and picks IDLE or SQUIRM. On one squirm frame it nudges toward the bird; it then follows
 * each live rope's curve, advances the animation, and checks the death line and bottom edge. A
 * boosting bird above it, or sinking near the death line, switches it to DEAD, after which it only
 * falls. Seeing the grounded bird on both sides during squirm awards an achievement.
 */
using UnityEngine;
using System.Collections.Generic;

public class FattyControl : BasicObject {

	private GameController _gc;
	private SpriteRenderer _sr;

	public Sprite[] idleSprites;
	public Sprite[] squirmSprites;
	public Sprite[] deadSprites;
	private Sprite[] _curSprites;

	private int fps = 15;

	private int _sIndex;
	private bool _animLooped;
	private float _fGap;
	private float _t;

	private int _displayState;
	private int IDLE = 0;
	private int SQUIRM = 1;
	private int DEAD = 2;
	
	private List<GameObject> _ropes =  new List<GameObject>();
	private Vector3 _curPos;
	private float _vy = 1;
	private float _vx;
	
	
	private bool _sameRope = false;
	
	private GameObject _bird;
	private BirdControl _bc;
	
	private bool _birdIsRight = false;
	private bool _birdIsLeft = false;
	private GameObject _deathLine;
	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		
		_fGap = 1 / (float)fps;
		_t = _fGap;
		
		// Sets the body's extents: distBtm -0.35 is the offset used to rest its bottom on the
		// rope.
		this.distBtm = -0.35f;
		this.distLeft = -0.35f;
		this.distRight = 0.35f;
		this.distTop = 0f;
		
		_displayState = IDLE;
		_curSprites = idleSprites;
		displayFrameManager ();
		
		_birdIsRight = false;
		_birdIsLeft = false;
		
	}
	
	/// <summary>
	/// Called with the rope ends, and uses only the left end's y. Subtracting distBtm sets y to the
	/// rope y plus 0.35, so the bottom sits on the rope. The id is what Update compares with the
	/// bird's ropeID when the bird restarts.
	/// </summary>
	public void SetUp (Vector3 leftEndV3, Vector3 rightEndV3, List<GameObject> ropes, int ropeID) {
		_ropes = ropes;
		_curPos = transform.localPosition;
		_curPos.y = leftEndV3.y - distBtm;
		transform.localPosition = _curPos;
		id = ropeID;
	}
	
	// Update is called once per frame
	void Update () {
		if (_gc.isPaused) return;
		_curPos = transform.localPosition;
		if (_displayState == DEAD) { // if already dead
			_curPos.x -= _vx * Time.deltaTime;
			_curPos.y += _vy * Time.deltaTime;
			_vy -= Time.deltaTime * 10; // G
			transform.localPosition = _curPos;
			this.offTheBottomDetection();
			return;
		}
		// Evaluated before _bird is fetched, so on the first live frame it returns false.
		_sameRope = sameRopeDetection ();
		if (_bird == null) {
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}
		if (_bc.hasRestarted && this.id == _bc.ropeID) {
			Destroy(this.gameObject);
		}
		if (_sameRope) {
			if (_displayState != SQUIRM) {
				updateDisplayState (SQUIRM);
			}else{
				// While frame 3 shows, each Update shifts the body 0.01 toward the bird and
				// records which side the bird was on. The shifts add up across those frames.
				if (_sIndex == 3) { // the frame that helps the bird brake to a stop, when the bird is on the ground
						if (_bird.transform.localPosition.x > _curPos.x) {
							_curPos.x += 0.01f;
							_birdIsRight = true;
						}else{
							_curPos.x -= 0.01f;
							_birdIsLeft = true;
						}
				}
				// Once the bird has been seen on both sides and is grounded, the achievement fires
				// and both flags reset to count a fresh pass.
				if (_birdIsRight && _birdIsLeft && _bc.onGround) {
					Achievements.achievementHandler(Achievements.id_hurdleabigbird);
					_birdIsLeft = false;
					_birdIsRight = false;
				}
				transform.localPosition = _curPos;
			}
		}else{
			if (_displayState != IDLE) {
				updateDisplayState (IDLE);
			}
		}
		// Passes the position through each live rope's yFromX in list order, each taking the
		// previous result. If any rope remains, y is then raised by 0.35 so the bottom rests on
		// it. With no live ropes, y is left as it was.
		bool hasRopes = false;
		for (int i = 0; i < _ropes.Count; i++) {
			GameObject rope = _ropes[i];
			if (rope != null) {
				hasRopes = true;
				_curPos = rope.GetComponent<RopeDisplay>().yFromX(_curPos);
			}
		}
		if (hasRopes) _curPos.y -= distBtm;
		transform.localPosition = _curPos;
		
		displayFrameManager ();
		deathLineDetect ();
		this.offTheBottomDetection();
	}
	
	public void boostKillDetect (Vector3 detectionPositon) {
		if (!_gc.boostBird) return;
		// Unlike the flyer, it is knocked off only when the bird is above its centre.
		if (_bird.transform.localPosition.y > transform.localPosition.y && _displayState != DEAD) {
			updateDisplayState (DEAD);
			_vx = transform.localPosition.x < _bird.transform.localPosition.x ? 1 : -1;
			_gc.createImpactAnim (detectionPositon);
			this.playRicochetSFX();

		}
	}
	
	// Stay rather than Enter: a boosting bird rises into the body from below, and boostKillDetect
	// only knocks it off once the bird is above it.
	private void OnTriggerStay2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			if (bc.invincible) {
				boostKillDetect (transform.localPosition);
			}else if (!bc.isDead) {
				bc.contactWith (tag, transform.localPosition);
			}
		}
	}
	
	private void playRicochetSFX() {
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
	
	/// <summary>
	/// The bird shares the rope when it is alive, grounded, and within 0.4 vertically of the body's
	/// centre. For example, 0.35 above counts and 0.45 does not.
	/// </summary>
	private bool sameRopeDetection () {
		if (_bird == null) {
			return false;
		}else if (_bc.isDead) {
			return false;
		}else if (!_bc.onGround) {
			return false;
		}
		Vector3 birdPos = _bird.transform.localPosition;
		float yDiff = birdPos.y - _curPos.y;
		if (Mathf.Abs (yDiff) < 0.4f) {
			return true;
		}
		return false;
	}
	
	private void displayFrameManager() {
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
			// Plays the strain sounds only when frame 3 is newly drawn, so they play once per
			// squirm cycle: one of three clips, plus a quieter fourth clip layered on top.
			if (_sIndex == 3 && _displayState == SQUIRM) {// 3 for creatubg an effect when the squirm hits the bird
				int rand = Utils.randomDistribution (1, 3, 1);
				if (rand == 1) {
					SoundManager.PlaySFX(SoundManager.SFXTypes.strain_1, 0.3f, Utils.varyPitch());
				}else if (rand == 2) {
					SoundManager.PlaySFX(SoundManager.SFXTypes.strain_2, 0.3f, Utils.varyPitch());
				}else{
					SoundManager.PlaySFX(SoundManager.SFXTypes.strain_3, 0.3f, Utils.varyPitch());
				}
				SoundManager.PlaySFX(SoundManager.SFXTypes.strain_4, 0.1f, Utils.varyPitch());
			}
		}
	}
	
	
	/// <summary>
	/// Also sets the animation speed: squirm runs at 20 fps (0.05 s per frame), and idle and dead
	/// at 15 fps.
	/// </summary>
	private void updateDisplayState(int nextState) {
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;
		_animLooped = false;
		
		if (_displayState == IDLE) {
			_curSprites = idleSprites;
			fps = 15;
			_fGap = 1 / (float)fps;
		}else  if (_displayState == SQUIRM) {
			_curSprites = squirmSprites;
			fps = 20;
			_fGap = 1 / (float)fps;
		}else if (_displayState == DEAD) {
			_curSprites = deadSprites;
			fps = 15;
			_fGap = 1 / (float)fps;
		}
		_sr.sprite = _curSprites[_sIndex];
	}
	
	private void deathLineDetect() {
		if (_deathLine == null) {
			_deathLine = _gc.getDeathLine();
		}
		// Dies once its centre is within 0.25 above the death line, and only once.
		if (_deathLine.transform.localPosition.y+0.25f > this.transform.localPosition.y && _displayState != DEAD) {
			this.updateDisplayState(DEAD);
		}
	}
	
	
	private void offTheBottomDetection() {
		// Destroys the body only when the sprite's top edge has dropped below the bottom edge.
		float maxY = GetComponent<Renderer>().bounds.max.y;
		
		if (maxY < _gc.edgeBtm) {
			Destroy(this.gameObject);
		}
	}
}
