/*
 * A rope-walking enemy that patrols between the screen edges, turns to face the player bird when
 * they share a rope, pecks it, and can be sent after a worm. setUp places it and picks walking or
 * idle. Each Update then turns it, runs attackManager, moves it by state, snaps it onto every live
 * rope and advances the sprite animation. State changes go through updateDisplayState, which also
 * resets the frame timer and _animLooped, the flag ATTACK waits on. It dies when knocked by a
 * boosting bird or when it sinks near the death line, then falls in an arc and is destroyed once
 * fully below the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmaciateBird : BasicObject {

	GameController _gc;
	SpriteRenderer _sr;
	public Sprite[] walkSprites;
	public Sprite[] attackSprites;
	public Sprite[] deathSprites;
	public Sprite[] idleSprites;
	Sprite[] _curSprites;
	
	int _sIndex;
	bool _animLooped;
	
	int fps = 20;
	float _fGap;
	float _t;

	int _displayState;
	int ATTACK = 1;
	int WAIT = 2;
	int WORM_CHASE = 3;
	int DEAD = 4;
	/// <summary>
	/// Left at its default 0, which is also the starting value of _displayState.
	/// </summary>
	int WALK;
	 	
	int _dx = 1;
	float _walkSpeed = 0.4f;	
	float _runSpeed = 0.4f;
	/// <summary>
	/// Counted down in Update; while it is positive, walking freezes on frame 0.
	/// </summary>
	float _holdTime;

	bool _hasKilled;
	bool _sameRope;

	GameObject _bird;
	BirdControl _bc;

	Vector3 _grabPoint;
	Vector3 _leftPoint;
	Vector3 _rightPoint;
	Vector3 _curPos;
	List<GameObject> _ropes = new List<GameObject>(); 

	GameObject _worm;
	bool _chaseTheWorm;

	/// <summary>
	/// Vertical speed of the death fall: it starts upward at 1 and loses 10 per second.
	/// </summary>
	float _dy = 1;
	GameObject _deathLine;

	/// <summary>
	/// Seconds of delay before it turns toward the worm, counted only while it chases the worm off
	/// the bird's rope.
	/// </summary>
	float wormWait = 0.5f;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_fGap = 1f/fps;
		_t = _fGap;

		displayFrameManager();
		
		distBtm = -0.27f;
		distLeft = -0.1f;
		distRight = 0.1f;

		_curPos = transform.localPosition;
	}

	public void setUp(Vector3 leftPoint, Vector3 rightPoint, bool walking, List<GameObject> ropes, int rope_id){
		_ropes = ropes;
		_leftPoint = leftPoint; 
		_rightPoint = rightPoint;

		_curPos = transform.localPosition;

		id = rope_id;

		// One placed at positive x starts heading toward smaller x, and one at zero or below heads
		// the other way.
		if (_curPos.x > 0) {
			goLeft();
		}else{
			goRight();
		}

		// This is the same offset Update applies after snapping to a rope.
		_curPos.y -= distBtm;
		transform.localPosition = _curPos;

		_curSprites = walkSprites;

		if (walking) {
			_displayState = WALK;
			_curSprites = walkSprites;
		
		}else{
			_displayState = WAIT;
			_curSprites = idleSprites;
		}
	}

	public void giveWorm(GameObject worm){
		_worm = worm;
		_chaseTheWorm = true;
	}

	// Update is called once per frame
	void Update () {
		if (_gc.isPaused) {
			return;
		}
		_curPos = transform.localPosition;

		if (_displayState == DEAD) {
			// Falls backward against its facing at one unit per second while gravity bends the
			// arc.
			_curPos.x -= _dx* Time.deltaTime;
			_curPos.y += _dy* Time.deltaTime;
			_dy-= Time.deltaTime*10f;
			transform.localPosition = _curPos;
			offTheBottomDetection();
			return;
		}

		if (_bird == null) {
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}

		// Destroy takes effect at the end of the frame, so the rest of this Update still runs.
		if (_bc.hasRestarted && id == _bc.ropeID) {
			Destroy(gameObject);
		}

		// can't kill the player if he/she is on a diff rope
		_sameRope = sameRopeDetection();

		if (_worm == null) {
			_chaseTheWorm = false;
		}
		// The player on the same rope takes priority over the worm.
		if (_chaseTheWorm && !_sameRope) {
			if(wormWait > 0){
				wormWait -= Time.deltaTime;

			}else{
				if(_displayState != WORM_CHASE && _displayState != ATTACK){
					updateDisplayState(WORM_CHASE);
				}
				Vector3 wormPos = _worm.transform.localPosition;

				if(wormPos.x < _curPos.x){
					if(_dx > 0){
						goLeft();
					}
				}else{
					if(_dx < 0){
						goRight();
					}
				}
			}
		}else{
			directionManager();
			if (_holdTime > 0) {
				_holdTime -= Time.deltaTime;
			}
		}

		attackManager();

		if(_displayState == WALK){
			crawlMovement();
		}else if(_displayState == ATTACK){
			if(_animLooped){
				if(_chaseTheWorm){
					updateDisplayState(WAIT);
				}else{
					updateDisplayState(WALK);
				}
			}
		}else if(_displayState == WAIT){ // waiting
			if(_sameRope){
				updateDisplayState(WALK);
			}
		}else if(_displayState == WORM_CHASE){
			chaseWormMovement();
		}

		// Each live rope's yFromX receives the position left by the previous one; if no rope is
		// left, y stays as it was and no offset is applied.
		bool onAnyRope = false;
		for (int i = 0; i < _ropes.Count; i++) {
			GameObject goRope = _ropes[i];
			if(goRope != null){
				onAnyRope = true;
				_curPos = goRope.GetComponent<RopeDisplay>().yFromX(_curPos);
			}
		}
		if (onAnyRope) {
			_curPos.y -= distBtm;
		}
		transform.localPosition = _curPos;
		
		displayFrameManager();
		deathLineDetect();
		offTheBottomDetection();
	}

	public void boostKillDetect(Vector3 detectionPositon){
		// bird dead
		if (!_gc.boostBird) {
			return;
		}
		if(_displayState != DEAD){
			updateDisplayState(DEAD);
			_gc.createImpactAnim(detectionPositon);
			playRicochetSFX();
		}
	}

	// Its pecks kill through attackManager; a touch only matters to a boosting, invincible bird,
	// which knocks it off.
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "PlayerBird" && other.GetComponent<BirdControl>().invincible){
			boostKillDetect(transform.localPosition);
		}
	}

	void playRicochetSFX(){
		// Any result other than 1, 2 or 3 plays the fourth ricochet.
		int i = Utils.randomDistribution (1,4,1);
		if(i == 1){
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_1, 0.6f, 1f, false);
		}else if(i == 2){
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_2, 0.6f, 1f, false);
		}else if(i == 3){
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_3, 0.6f, 1f, false);
		}else{
			SoundManager.PlaySFX(SoundManager.SFXTypes.ricochet_4, 0.6f, 1f, false);
		}
	}
	
	void deathLineDetect(){
		if (_deathLine == null) {
			_deathLine = _gc.getDeathLine();
		}
		// Dies once its y is less than 0.25 above the death line, or below it.
		if((_deathLine.transform.localPosition.y + 0.25f) > transform.localPosition.y &&
		   _displayState != DEAD){
			updateDisplayState(DEAD);
		}
	}

	void chaseWormMovement(){
		// Half the walking speed, 0.2 units per second, on every frame of the walk animation.
		_curPos.x += _dx * Time.deltaTime * _walkSpeed * 0.5f;
	}

	void offTheBottomDetection(){
		// Uses the top of the sprite bounds, so it is removed only once it is wholly below
		// edgeBtm.
		float posY = this.GetComponent<Renderer>().bounds.max.y;

		if (posY < _gc.edgeBtm) {
			Destroy(this.gameObject);
		}
	}
	bool sameRopeDetection(){
		if (_bird == null) {
			return false;
		}
		if (_bc.isDead) {
			return false;
		}
		if (!_bc.onGround) {
			return false;
		}


		Vector3 pp = _bird.transform.localPosition;

		// Only a live, grounded bird counts. For example, a bird at y 1.0 and this at 0.7 give a
		// gap of 0.3, under 0.4, so they share a rope.
		float gap = (pp.y - _curPos.y);
		if (Mathf.Abs (gap) < 0.4f) {
			return true;
		} else {
			return false;
		}
	}

	void directionManager(){
		if (_bird != null && _sameRope) {
			Vector3 pp = _bird.transform.localPosition;
			if (pp.x < _curPos.x) {
				if(_dx > 0){
					goLeft();
				}
			}else{
				if(_dx < 0){
					goRight();
				}
			}
		} else {
			// depend on screen
			if (_curPos.x + distLeft < _gc.edgeLeft) {
				goRight();
			} else if (_curPos.x + distRight > _gc.edgeRight) {
				goLeft();
			}
		}
	}

	void goLeft(){
		Vector3 s = transform.localScale;
		_dx = -1;
		// Scale x is +1 while facing left and −1 while facing right; the attack kill points read
		// this sign.
		s.x = 1;
		transform.localScale = s;
	}

	void goRight(){
		Vector3 s = transform.localScale;
		_dx = 1;
		s.x = -1;
		transform.localScale = s;
	}
	
	void attackManager(){

		// Any of these sends it walking, cancelling an attack or a wait.
		if (_bc.isDead || _bc.invincible || _bc.hasRestarted) {
			if(_displayState != WALK){
				updateDisplayState(WALK);
			}
			return;
		}



		Vector3 pp = _bird.transform.localPosition;

		if (!_bc.onGround) {
			// flying
			float distBird = Utils.distance(pp, transform.localPosition);
			if(distBird < 0.2){
				Vector3 killPoint = pp;
				killPoint.x = (pp.x + transform.localPosition.x) * 0.5f;
				killPoint.y = (pp.y + transform.localPosition.y) * 0.5f;
			
				killPlayer(killPoint);
			}

		}

		float dist = pp.x - _curPos.x;
		if (_sameRope) {
			if(Mathf.Abs(dist) < 0.24f){
				if(_displayState != ATTACK){
					// ok attack !
					updateDisplayState(ATTACK);

				}else{
					// The hit lands once the attack animation passes frame 1, at a point 0.2 ahead
					// in the facing direction and back down at rope level.
					if(_sIndex > 1){
						Vector3 killPoint = _curPos;
						killPoint.x += transform.localScale.x * -0.2f;
						killPoint.y += distBtm;
						
						killPlayer(killPoint);
					}
				}
			}else if(_displayState == ATTACK){
				updateDisplayState(WALK);
				_holdTime = 0;
			}
		} else {
			// also check worm
			if(_chaseTheWorm){
				// Uses Utils.distance to the worm with a 0.3 limit, instead of the horizontal gap
				// used for the bird.
				if((Utils.distance(_curPos, _worm.transform.localPosition) < 0.3f)){
					if(_displayState != ATTACK){
						// ok attack !
						updateDisplayState(ATTACK);
						
					}else{
						if(_sIndex > 1){
							Vector3 killPoint = _curPos;
							killPoint.x += transform.localScale.x * -0.2f;
							killPoint.y += distBtm;
							
							killTheWorm(killPoint);
						}
					}
				}
			}
		}
	}

	void killTheWorm(Vector3 p){
		// The chase ends even when the worm is already gone.
		_chaseTheWorm = false;
		if (_worm == null) {
			return;
		}

		_worm.GetComponent<WormCrawl>().killWorm(p);
	}
	
	void killPlayer(Vector3 p){
		if (_bc.isDead) {
			return;
		}
		
		_bc.contactWith(this.tag, p);
		_hasKilled = true;
	}

	void displayFrameManager(){
		// a) just do it 
		bool newDisplay = false;
		
		// While holding during a walk, the sprite is pinned to frame 0 and the timer does not run.
		if (_holdTime > 0 && _displayState == WALK) {
			if(_sIndex != 0){
				newDisplay  = true;
			}
			_sIndex = 0; // default - Neutral pose
			
		} else {
			_t -= Time.deltaTime;
			// Each elapsed 1/20 s advances one frame. With deltaTime 0.12 and _t at 0.05, _t goes
			// to −0.07, then −0.02, then 0.03, advancing two frames.
			while(_t < 0){
				_t += _fGap;
				_sIndex++;
				newDisplay = true;
			}
			// Overshooting the last frame restarts at 0 rather than carrying the remainder, and
			// marks the loop that ATTACK waits for.
			if (_sIndex >= _curSprites.Length) {
				if(_sIndex != 0){
					newDisplay  = true;
				}
				_sIndex = 0;
				_animLooped = true;
			}
		}

		if (newDisplay) {
			_sr.sprite = _curSprites[_sIndex];
		}

	}

	void updateDisplayState(int nextState){
		_sIndex = 0;
		_displayState = nextState;
		// A full frame gap here means an attack reaches frame 2, where its hit lands, about 0.1 s
		// after it starts.
		_t = _fGap;
		
		_animLooped = false;
		
		if (_displayState == WALK || _displayState == WORM_CHASE) {
			_curSprites = walkSprites;
			
		}else if(_displayState == ATTACK){
			_curSprites = attackSprites;
			
		}else if(_displayState == WAIT){
			_curSprites = idleSprites;
		}else if(_displayState == DEAD){
			_curSprites = deathSprites;
		}

		// show the first one
		_sr.sprite = _curSprites[_sIndex];
	}

	void crawlMovement(){
		// _runSpeed and _walkSpeed are both 0.4, so pursuit on the bird's rope is no faster than
		// patrolling.
		if (_holdTime <= 0) {
			if(_sameRope){
				if(_sIndex < 5){ // 0 to 4 - focus only the movement part
					_curPos.x += _dx * Time.deltaTime * _runSpeed;
				}
			}else{
				if(_sIndex < 5){ // 0 to 4 - focus only the movement part
					_curPos.x += _dx * Time.deltaTime * _walkSpeed;
				}
			}
			
		}


	}
}
