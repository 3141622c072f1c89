/*
 * Drives the player bird: movement, landing on ropes, and an animation state machine that also
 * triggers sounds, feathers and scoring. FixedUpdate first applies friction and the movement for
 * the current display state. While the bird is alive it then checks the rope it is riding and
 * looks for a new one. Finally displayManager runs stateManager, which switches states through
 * updateDisplayState, and displayFrameManager advances the sprite frames. The trigger callbacks
 * record the touched rope in _rd and _ropeLeftEdge, and ropeDetectionManager reads these to set
 * onGround. init must run before use, and setUp must supply the PlayerControl that canSquat and
 * stateManager query.
 */
using UnityEngine;

public class BirdControl : BasicObject {

	GameController _gc;
	Generator _gen;
	PlayerControl _pc;

	public GameObject feather1PF;
	public GameObject feather2PF;

	SpriteRenderer _sr;

	public bool dormant = false;

	/// <summary>
	/// Highest rope id already counted; ropeInteraction and OnTriggerStay2D only score a rope whose
	/// id is greater, and init resets it to -5.
	/// </summary>
	public int ropeID = -5;
		
	public bool isTakeOff = false;

	public bool onGround = false;

	bool _ropeContact = false;

	/// <summary>
	/// Height reported by GetCameraRopeY; it is refreshed to the bird's y while on the ground,
	/// while boosting, and when a fly-back leaves a rope.
	/// </summary>
	float _cameraRopeY;

	float _gravity = -12f;
	/// <summary>
	/// Lowest vertical speed allowed in applyPhysicsMovement; applyFlyBackMovement also uses it to
	/// get a steady rise of -2 * -0.4 = 0.8 units per second.
	/// </summary>
	float TERMINAL_VEL = -2f;

	public Vector2 vels = new Vector2(0f,0f);

	/// <summary>
	/// Horizontal drag factor: dvx = vx * -2 * dt, so vx 3 at dt 0.02 loses 0.12 per step in the
	/// air.
	/// </summary>
	float _friction = -2f;

	RopeDisplay _rd;

	/// <summary>
	/// Left end of the highest rope latched so far; ropeDetectionManager compares the bird's foot
	/// (y + distBtm) against its y.
	/// </summary>
	Vector3 _ropeLeftEdge;
	Vector3 _ropeRightEdge;
	Vector3 _lastRopePos;

	//states

	public bool biteMe;
	bool _peckDown;

	public bool isDead;

	Vector3 _pos;

	public bool invincible;

	float idleTime = 0f;

	/// <summary>
	/// Current animation and behaviour state, one of the int codes below; it is changed only
	/// through updateDisplayState, apart from init and restartFromContinue.
	/// </summary>
	int _displayState;
	int IDLE = 0;
	int IDLE_SHAKE = 1;
	int IDLE_PECK = 2;
	int BOOST = 3;
	int EAT = 4;
	int DEAD = 5;
	int DROP = 6;
	int FLY_BACK = 7;
	int FLY_UP = 8;
	int FLY_DOWN = 9;
	int UP_TO_DOWN = 10;
	int READY_JUMP = 11;
	int LAUNCH = 12;
	int LAND = 13;

	public Sprite[] idleSprites;
	public Sprite[] idleShakeSprites;
	public Sprite[] idlePeckSprites;
	public Sprite[] eatingSprites;
	public Sprite[] peckOnRopeSprites;
	public Sprite[] deadSprites;
	public Sprite[] dropSprites;
	public Sprite[] flyUpSprites;
	public Sprite[] flyDownSprites;
	public Sprite[] flyTransitionSprites;
	public Sprite[] readyToFlySprites;
	public Sprite[] takeoffSprites;
	public Sprite[] landSprites;
	public Sprite[] boostSprites;

	Sprite[] _curSprites;
	int _sIndex;
	bool _animLooped = false;
	int fps = 20;
	/// <summary>
	/// Seconds per sprite frame (1/fps, 0.05 at 20 fps); _t counts down to the next frame.
	/// </summary>
	float _fGap;
	float _t;

	/// <summary>
	/// Makes sure an idle peck frame spawns only one feather, even though that frame lasts several
	/// calls.
	/// </summary>
	bool _featherPecked = false;
	/// <summary>
	/// Seconds spent at score 0; after the achievement fires it is set to -100, so reaching 60
	/// again would take a further 160 seconds.
	/// </summary>
	float _waitAminute;
	/// <summary>
	/// Set by the first catch and cleared each physics step on the ground, so a second catch before
	/// landing earns the two-at-a-time achievement.
	/// </summary>
	bool _alreadyEaten;

	public bool hasRestarted = false;

	void Awake(){
		_sr = GetComponent<Renderer>() as SpriteRenderer;
	}

	// Use this for initialization
	void Start () {	
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_gen = GameObject.FindWithTag("GameController").GetComponent<Generator>();
		
		_pos = transform.localPosition;

		// Collision offsets from the pivot, used by the BasicObject fields: the foot sits 0.2
		// below it and the sides 0.15 either way.
		distBtm = -0.2f;
		distRight = 0.15f;
		distLeft = -0.15f;

	}

	/// <summary>
	/// Puts the bird back in the fly-back (rising) state at startPos, with zero velocity, no rope
	/// and every flag cleared.
	/// </summary>
	public void init(Vector3 startPos){
		_displayState = FLY_BACK;
		_curSprites = flyUpSprites;
		_sIndex = 0;

		idleTime = 0f;

		transform.localPosition = startPos;
		_pos = transform.localPosition;
		vels.x = 0f;
		vels.y = 0f;

		_cameraRopeY = _pos.y;

		_animLooped = false;
		isTakeOff = false;
		biteMe = false;
		_peckDown = false;
		isDead = false;
		onGround = false;
		_ropeContact = false;
		dormant = false;
		invincible = false;

		_featherPecked = false;

		// Baseline at y -2: ropeDetectionManager does nothing while the foot is above it, and
		// OnTriggerStay2D replaces it with any rope whose left end is higher.
		_ropeLeftEdge = new Vector3(0f,-2f,0f);
		_lastRopePos = _ropeLeftEdge;

		_rd = null; 

		ropeID = -5;

		_fGap = 1f / fps;
		_t = _fGap;

		displayFrameManager();

		_waitAminute = 0f;
		_alreadyEaten = false;

		hasRestarted = false;
	}

	public void setUp(PlayerControl pc){
		_pc = pc;
	}

	/// <summary>
	/// Launches the bird. vy is clamped to [1.5, 5]: vy 6 becomes 5 and gets two extra feather
	/// attempts, and a fast sideways launch adds one more.
	/// </summary>
	public void springVels(float vx, float vy){
		isTakeOff = true;
		onGround = false;

		if(vy > 5f){
			vy = 5f;
		}

		if(vy < 1.5f){
			vy = 1.5f;
		}

		vels.x = vx;
		vels.y = vy;

		if(Mathf.Abs(vx) > 3.5f){
			createFeather(false);
		}

		if(vy > 4.5f){
			createFeather(false);
			if(vy == 5f){
				createFeather(false);	
			}
		}

		// The first jump at score 0, or the first after a continue, swaps the ambience for the
		// main track and plays a louder jump; clearing hasRestarted makes this happen only once.
		if(GameController.score == 0 || hasRestarted ){
			hasRestarted = false;
			SoundManager.stopLoopingSFX(SoundManager.SFXTypes.birds_ambiance);
			SoundManager.PlayMusic(SoundManager.SoundMusicTypes.mainTrack,0.6f, 0f);
			SoundManager.PlaySFX(SoundManager.SFXTypes.jump, 0.5f, Utils.varyPitch(), false, false);
		}else{
			SoundManager.PlaySFX(SoundManager.SFXTypes.jump, 0.25f, Utils.varyPitch(), false, false);
		
		}
	}

	/// <summary>
	/// Impact feathers always spawn and are nudged ±0.1 in x; other feathers return early when the
	/// random roll exceeds 6. A random sign flips the sprite vertically and also sets the drift
	/// direction.
	/// </summary>
	void createFeather(bool isImpact){

		if(!isImpact){
			if(Utils.randomDistribution(0,10,1) > 6){
				return;
			}
		}
		int yRand = Utils.randomPosOrNeg(); 
		int dxRand = Utils.randomPosOrNeg();

		int featherRand = Utils.randomDistribution(0,1,1);
		GameObject newFeather;

		if(featherRand == 0){
			newFeather = (GameObject)Instantiate(feather1PF);
		}else{
			newFeather = (GameObject)Instantiate(feather2PF);		
		}
		newFeather.transform.parent = _gc.GetMasterTransform();
		Vector3 pos = transform.localPosition;
		if(isImpact){
			pos.x += dxRand*0.1f;
		}
		newFeather.transform.localPosition = pos;

		Vector3 bScale = newFeather.transform.localScale;
		bScale.y = yRand;
		newFeather.transform.localScale = bScale;

		newFeather.GetComponent<FeatherParticle>().setDX(dxRand);
	}

	/// <summary>
	/// Spawns one feather 0.2 to the right of the bird, drifting in +x without rising, and sets
	/// _featherPecked so stateManager does not repeat it on the same frame.
	/// </summary>
	void createIdlepeckFeather(){
		_featherPecked = true;
		int yRand = Utils.randomPosOrNeg(); 
		
		int featherRand = Utils.randomDistribution(0,10,1);
		GameObject newFeather;

		if(featherRand < 5){
			newFeather = (GameObject)Instantiate(feather1PF);
		}else{
			newFeather = (GameObject)Instantiate(feather2PF);		
		}
		newFeather.transform.parent = _gc.GetMasterTransform();
		Vector3 pos = transform.localPosition;
		pos.x += 0.2f;
		newFeather.transform.localPosition = pos;

		Vector3 bScale = newFeather.transform.localScale;
		bScale.y = yRand;
		newFeather.transform.localScale = bScale;

		newFeather.GetComponent<FeatherParticle>().setDX(1);
		newFeather.GetComponent<FeatherParticle>().noRise();
	}

	/// <summary>
	/// Feather at a wall: a wall at negative x sends it toward +x, otherwise toward −x.
	/// </summary>
	void createFeatherWallImapact(float xPos){
		
		int yRand = Utils.randomPosOrNeg(); 
		int dxRand;
		if(xPos < 0){
			dxRand = 1;
		}else{
			dxRand = -1;
		}
		
		int featherRand = Utils.randomDistribution(0,10,1);
		GameObject newFeather;

		if(featherRand < 5){
			newFeather = (GameObject)Instantiate(feather1PF);
		}else{
			newFeather = (GameObject)Instantiate(feather2PF);		
		}
		newFeather.transform.parent = _gc.GetMasterTransform();
		Vector3 pos = transform.localPosition;

		pos.x = xPos;
		newFeather.transform.localPosition = pos;

		Vector3 bScale = newFeather.transform.localScale;
		bScale.y = yRand;
		newFeather.transform.localScale = bScale;

		newFeather.GetComponent<FeatherParticle>().setDX(dxRand);
	}

	void Update(){
		if(_gc.isPaused){
			return;
		}

		// Counts real time at score 0 toward the wait-a-minute achievement; it stops counting
		// while paused.
		if(GameController.score == 0){
			_waitAminute += Time.deltaTime;
			if(_waitAminute >= 60f){
				Achievements.achievementHandler(Achievements.id_waitaminute);
				_waitAminute = -100f;
			}
		}
		
	}

	// Update is called once per frame
	void FixedUpdate () {
		// A dormant bird (dead and dropped off screen) is frozen until init or restartFromContinue
		// clears the flag.
		if(dormant){
			return;
		}
		_pos = transform.localPosition;
		float dt = Time.deltaTime;

		float dvx = Utils.roundToDecimalPlace(vels.x * _friction * dt,4);	

		//drag on ground
		if(onGround){
			// Ground drag is 15 times stronger: at dt 0.02, vx 1 loses 0.6 in one step.
			dvx *= 15f;
			_cameraRopeY = _pos.y;
			_alreadyEaten = false;
		}
		vels.x += dvx;

		float vx = vels.x;
		// Snaps tiny speeds to zero so the drag does not creep on forever.
		if(Mathf.Abs(vx) < 0.05f){
			vels.x = 0f;
		}

		if(_displayState == FLY_BACK){
			applyFlyBackMovement();
			// Plays a random flap sound on wing frames 0 and 4 of the fly animation.
			if(_sIndex == 0 || _sIndex == 4){
				if(Utils.randomPosOrNeg() > 0){
					SoundManager.PlaySFX(SoundManager.SFXTypes.wing_flap, 1f, Utils.varyPitch(), false, false);	
				}else{
					SoundManager.PlaySFX(SoundManager.SFXTypes.wing_flap2, 1f, Utils.varyPitch(), false, false);	
				}				
			}
		}else if(_displayState == BOOST){
			_cameraRopeY = _pos.y;
			boostMovement();
		}else if(_displayState == DEAD){
			//do nothing;
		}else{
			applyPhysicsMovement();
		}
		//collision control with rope
		if(!isDead){
			if(_rd != null){
				ropeInteraction();
			}		
			//only looks for new rope if falling
			if(vels.y <=0){
				ropeDetectionManager();
			}
		}
		// The state machine runs after movement and rope checks, so it sees this step's onGround
		// and position; frames then advance for the chosen state.
		displayManager(vels.x);
		displayFrameManager();

		if(onGround){
			_cameraRopeY = _pos.y;
		}
	}

	void applyFlyBackMovement(){
		vels.y = TERMINAL_VEL * -0.4f;
		
		_pos.y += vels.y * Time.deltaTime;

		_pos.x += vels.x * Time.deltaTime;
		
		transform.localPosition = _pos;
	}

	/// <summary>
	/// Eases x toward the centre by 2% per step (snapping under 0.001) while rising at a constant
	/// _boostSpeed.
	/// </summary>
	void boostMovement(){
		if(_pos.x != 0f){
			_pos.x *= 0.98f;
			if(Mathf.Abs(_pos.x) < 0.001f){
				_pos.x = 0;
			}
		}
		
		vels.y = _boostSpeed;
		
		_pos.y += vels.y * Time.deltaTime;

		transform.localPosition = _pos;	
	}

	float _boostSpeed = 4f;

	/// <summary>
	/// Gravity is a fixed -0.2 per step, not scaled by dt; falling from vy 5 reaches the cap of -2
	/// after 35 steps.
	/// </summary>
	void applyPhysicsMovement(){
		//gravity
		vels.y += -0.2f;
		
		//terminal vel check
		if(vels.y < TERMINAL_VEL){
			vels.y = TERMINAL_VEL;
		}
		_pos.x += vels.x * Time.deltaTime;
		_pos.y += vels.y * Time.deltaTime;

		_pos = bounceOffScreenX(_pos);
		
		transform.localPosition = _pos;
	}

	void ropeInteraction(){	
		//distance from etdge of rope to player's wing, whether displayed or not
		float ropeTipDX = Mathf.Abs(_pos.y + distBtm - _rd.leftEndV3.y);

		if(_gc.boostBird){
			isTakeOff = false;

		}else if(isTakeOff){
			// After a launch, the rope is dropped once the foot is more than 0.1 from it.
			if(ropeTipDX > 0.1f){
				isTakeOff = false;
				_rd = null;
			}
		}else if(onGround){
			//it is important to note that rope ids and order are important to player progression
			if(_rd.id > ropeID){
				ropeID = _rd.id;
				if(!_rd.isSafe){
					_gc.addToScore(1);
				}
			}

			//has to be at the basse y, for consistent ride
			_pos.y = _rd.baseY();
			// Subtracting distBtm (-0.2) puts the pivot 0.2 above the rope base, so the foot rests
			// on it.
			_pos.y -= distBtm;
			transform.localPosition = _pos;
		}

	}

	/// <summary>
	/// Keeps the body's side extents inside the screen edges: with edgeRight 2.5, x is at most
	/// 2.35.
	/// </summary>
	Vector3 clampToScreenX(Vector3 p){
		if(p.x + distRight > _gc.edgeRight){
			p.x = _gc.edgeRight - distRight;
		}
		if(p.x + distLeft < _gc.edgeLeft){
			p.x = _gc.edgeLeft - distLeft;
		}
		return p;
	}

	/// <summary>
	/// Like clampToScreenX, but each wall hit reverses and halves vels.x. vx 3 becomes -1.5 and
	/// throws a feather; a wall feather needs an incoming speed above 1.
	/// </summary>
	Vector3 bounceOffScreenX(Vector3 p){
		float dvx = vels.x ;
		if(p.x + distRight > _gc.edgeRight){
			p.x = _gc.edgeRight - distRight;
			dvx *= -0.5f;
			if(Mathf.Abs(dvx)>0.5f){
				createFeatherWallImapact(_gc.edgeRight);
			}
		}
		if(p.x + distLeft < _gc.edgeLeft){
			p.x = _gc.edgeLeft - distLeft;
			dvx *= -0.5f;
			if(Mathf.Abs(dvx)>0.5f){
				createFeatherWallImapact(_gc.edgeLeft);
			}
		}
		vels.x = dvx;
		return p;	
	}

	/// <summary>
	/// While squatting, the aim angle picks readyToFlySprites frame 0–4 (near-horizontal angles
	/// give higher frames: 160 gives 3, 120 gives 1, 95 gives 0). Angles between -90 and 90 face
	/// the bird left via scale x -1.
	/// </summary>
	public void headTilt(float angle){
		if(!onGround || _displayState != READY_JUMP){
			return;
		}

		if(angle > 170f || angle < 10f){
			_sIndex = 4;
		}else if(angle >150f || angle < 30f){
			_sIndex = 3;
		}else if(angle > 130f || angle < 50f){
			_sIndex = 2;
		}else if(angle > 100f || angle < 80f){
			_sIndex = 1;
		}else{
			_sIndex = 0;
		}

		if(angle < 90f && angle > -90f){
			transform.localScale = new Vector3(-1f,1f,1f);
		}else{
			transform.localScale = new Vector3(1f,1f,1f);
		}	

		_sr.sprite = _curSprites[_sIndex];
	}

	void displayFrameManager(){

		bool updateIndex = false;

		// READY_JUMP frames are set by headTilt instead of by time. The while loop can skip
		// several frames when one step is longer than _fGap.
		if(_displayState != READY_JUMP){
			_t -= Time.deltaTime;
			while(_t < 0f){
				_t += _fGap;
				_sIndex++;
				updateIndex = true;
			}
			if(_sIndex >= _curSprites.Length){ 
				_sIndex = 0;
				_animLooped = true;

				// DEAD and EAT hold their last frame after one play, but still set _animLooped so
				// stateManager can move on.
				if(_displayState == DEAD || _displayState == EAT){
					_sIndex = _curSprites.Length-1;
					updateIndex = false;
				}
			}

		}
		
		if(updateIndex){
			_sr.sprite = _curSprites[_sIndex];
		}
		
	}
				
	/// <summary>
	/// Checks run in priority order and each handled branch returns: death, then boost, then
	/// eating, then flight, then ground.
	/// </summary>
	void stateManager(){
		
		// The death sequence runs any state to DEAD (calling playerDiedHandler once), then DEAD to
		// DROP after one play, then dormant once the sprite is below y -2. A fall that sets isDead
		// and goes below -3 in the same call reaches FLY_BACK instead; this branch revives it once
		// the bird rises above -0.2, or above the grab point plus 0.2.
		if(isDead){
			if(_displayState == DEAD){
				if(_animLooped){
					updateDisplayState(DROP);
				}
			}else if(_displayState == DROP){
				if(_sr.bounds.max.y < -2f){
					dormant = true;
				}
			}else if(_displayState == FLY_BACK){
				float ground = -0.2f;
				if(_pc.GetGrabbed()){
					float curHeight = _pc.getGrabPoint().y + 0.2f;
					if(curHeight > ground){
						ground = curHeight;
					}
				}
				if(_pos.y >  ground){
					updateDisplayState(FLY_UP);
					isDead = false;
					onGround = false;
				}
			}else{
				updateDisplayState(DEAD);
				biteMe = false;
				vels.x = 0f;
				vels.y = 0f;
				_gc.playerDiedHandler();
			}
			return;
		}

		// Entering boost plays its effects once; the state then stays until OnTriggerStay2D meets
		// a safe rope.
		if(_gc.boostBird || _displayState == BOOST){
			if(_displayState != BOOST){
				updateDisplayState(BOOST);
				SoundManager.PlaySFX(SoundManager.SFXTypes.woohoo, 2f, 1f, false, false);
				createFeather(true);
				createFeather(true);
				isTakeOff = false;
				onGround = false;
				invincible = true;
			
			}
			return;
		}

		//peck animation sound
		if(biteMe){
			if(_displayState != EAT){
				updateDisplayState(EAT);
			}else{
				if(_animLooped){
					biteMe = false;
					if(onGround){
						if(canSquat()){
							updateDisplayState(READY_JUMP);
						}else{
							updateDisplayState(IDLE);							
						}
					}else{
						//IN MIDDLE OF AIR, SHould take a short second anim to transition to down
						updateDisplayState(UP_TO_DOWN);
					}
				}
			}
			return;
		}
		
		if(!onGround){
			if(_displayState == FLY_UP){
				if(vels.y < 0){
					updateDisplayState(FLY_DOWN);
				}
			}else if(_displayState == FLY_DOWN){
				// Dropping below the bottom edge kills the bird; this check uses world position
				// while movement uses local position.
				if(transform.position.y+distBtm < _gc.edgeBtm){
					
					isDead = true;
					_gen.addHitImpact(transform.localPosition);
					SoundManager.PlaySFX(SoundManager.SFXTypes.hit_fall, 0.4f, Utils.varyPitch(), false, false);
					_gc.shakeScreen();
				}
				
				if( _sr.bounds.max.y < -3f ){
					updateDisplayState(FLY_BACK);		
				}
			}else if(_displayState == UP_TO_DOWN){
				if(_animLooped){
					updateDisplayState(FLY_DOWN);
				}
			}else if(_displayState == READY_JUMP){
				if(vels.y > 0){
					updateDisplayState(LAUNCH);
				}else{
					updateDisplayState(FLY_DOWN);
				}
			}else if(_displayState == LAUNCH && _animLooped){
				updateDisplayState(FLY_UP);
			}

		}else{//is on the ground

			if(_displayState == FLY_BACK){
				updateDisplayState(LAND);
				return;
			}else if(_displayState == FLY_DOWN){
				updateDisplayState(LAND);
				return;
			}else if(_displayState == LAND){
				// LAND blocks all later checks until its animation finishes.
				if(_animLooped){
					updateDisplayState(IDLE);
				}else{
					return;
				}
			}

			//handle random animation switches while on perch
			if(_displayState == IDLE){
				// After 5 seconds of idling, it randomly plays a shake or a peck;
				// updateDisplayState(IDLE) resets the timer.
				idleTime += Time.deltaTime;
				if(idleTime > 5f){
					int idleRand = Utils.randomDistribution(0, 1, 1);
					if(idleRand == 0){
						updateDisplayState(IDLE_SHAKE);
					}else{
						updateDisplayState(IDLE_PECK);
					}		
				}
			}
			else if(_displayState == IDLE_SHAKE){
				if(_animLooped){
					updateDisplayState(IDLE);
				}

				// Shake frames 32 and 40 drop a feather only during roughly the last 0.02 s of
				// that frame's 0.05 s.
				if(_sIndex == 32 || _sIndex == 40){
					if(_t < 0.02f){
						createFeather(true);
					}
				}
			}
			else if(_displayState == IDLE_PECK){
				if(_sIndex == 8 || _sIndex == 13){
					if(!_featherPecked){
						createIdlepeckFeather();
					}
				}else{
					_featherPecked = false;
				}
				if(_animLooped){
					updateDisplayState(IDLE);
				}

			}//end if updateStat IDLE

			//userInput checks
			//check for inside rope , it is important that _rd is off searched by now to remove false positives
			if(canSquat()){
				if(_displayState != READY_JUMP){
					updateDisplayState(READY_JUMP);
				}
			}else{
				if(_displayState != IDLE && _displayState != IDLE_PECK && _displayState != IDLE_SHAKE ){
					updateDisplayState(IDLE);					
				}
			}
		}//end check for on Ground	
	}//end state managaer

	/// <summary>
	/// Squatting needs a latched rope and the player holding a grab.
	/// </summary>
	public bool canSquat(){
		//check for inside rope , it is important that _rd is off searched by now to remove false positives
		if(_rd == null){return false;}
		if(!_pc.GetGrabbed()){return false;}
		return true;
	}

	void displayManager(float vx){

		// While eating, facing is left as contactWith set it toward the food.
		if(_displayState != EAT){
			scaleControl(vx);
		}

		if(_displayState == BOOST){
			if(_sIndex % 8 == 0){
				createFeather(true);		
			}
		}

		//change state and sound
		stateManager();

	}

	/// <summary>
	/// The frame index is kept when leaving FLY_BACK and reset to 0 otherwise. The sprite set
	/// changes at once, and _t and _animLooped restart.
	/// </summary>
	void updateDisplayState(int nextState){

		if(_displayState != FLY_BACK){
			_sIndex = 0;
		}

		_displayState = nextState;
		_t = _fGap;
		_animLooped = false;
		if(_displayState == IDLE){
			_curSprites = idleSprites;
			idleTime = 0f;
		}else if(_displayState == IDLE_SHAKE){
			_curSprites = idleShakeSprites;
		}else if(_displayState == IDLE_PECK){
			_curSprites = idlePeckSprites;
		}else if(_displayState == EAT){
			SoundManager.PlaySFX(SoundManager.SFXTypes.tinkle, 1.4f, Utils.varyPitch(), false, false);
			if(onGround){
				_curSprites = peckOnRopeSprites;
			}else{
				_curSprites = eatingSprites;
			}
		}else if(_displayState == DEAD){
			_curSprites = deadSprites;
			createFeather(true);
			createFeather(true);
		}else if(_displayState == DROP){
			_curSprites = dropSprites;
			createFeather(false);
			int randomCrack = Utils.randomDistribution(1,3,1);
			if(randomCrack == 1){
				SoundManager.PlaySFX(SoundManager.SFXTypes.cackle1, 1.0f, Utils.varyPitch(), false, false);
			}else if(randomCrack == 2){
				SoundManager.PlaySFX(SoundManager.SFXTypes.cackle2, 1.0f, Utils.varyPitch(), false, false);
			}else{
				SoundManager.PlaySFX(SoundManager.SFXTypes.cackle3, 1.0f, Utils.varyPitch(), false, false);
			}
		}else if(_displayState == FLY_BACK || _displayState == FLY_UP){
			_curSprites = flyUpSprites;
		}else if(_displayState == UP_TO_DOWN){
			_curSprites = flyTransitionSprites;
		}else if(_displayState == FLY_DOWN){
			_curSprites = flyDownSprites;
		}else if(_displayState == LAND ){
			_curSprites = landSprites;
		}else if(_displayState == BOOST){
			_curSprites = boostSprites;
		}else if(_displayState == READY_JUMP){
			_curSprites = readyToFlySprites;
			//plays sound if branch
			if(_rd != null && _rd.GetIsBranch()){
				int randBranch = Utils.randomDistribution(0,2,1);
				if(randBranch == 0){
					SoundManager.PlaySFX(SoundManager.SFXTypes.branch_stretch, 1.2f, Utils.varyPitch(), false, false);
				}else{
					SoundManager.PlaySFX(SoundManager.SFXTypes.branch_stretch1, 1.2f, Utils.varyPitch(), false, false);
				}
			}else if((_rd != null  && _rd.isSafe) || hasRestarted){
				//plays a more delicate sound i ropes
				SoundManager.PlaySFX(SoundManager.SFXTypes.stretch, 0.3f, Utils.varyPitch(), false, false);
			}
		}else if(_displayState == LAUNCH){
			_curSprites = takeoffSprites;
		}
		// Shows the new state's current frame at once instead of waiting for the next frame tick.
		_sr.sprite = _curSprites[_sIndex];

	}

	/// <summary>
	/// Turns the bird only when it faces against its motion by more than 0.5; speeds under 0.2
	/// count as zero. Facing right, vx -0.6 flips it, but vx -0.4 does not.
	/// </summary>
	void scaleControl(float vx){
		if(Mathf.Abs(vx) < 0.2f){
			vx = 0;
		}

		float sflip = transform.localScale.x * vx;

		//hysteresis
		if(sflip < -0.5f){
			Vector3 bScale = transform.localScale;
			if(vx > 0){
				bScale.x = 1;
			}else{
				bScale.x = -1;
			}
			transform.localScale = bScale;
		}
	}

	/// <summary>
	/// Handles a hit reported by tag: Fly, Worm, Spider and Fairy start the eat animation, while
	/// the other listed tags set isDead for stateManager. A hit during an eat restarts its frames.
	/// </summary>
	public void contactWith(string objTag, Vector3 pos){
		//if recently ate, pik axe faster
		if(biteMe){
			_sIndex = 0;
		}

		if(objTag == "Fly"){
			if(!biteMe){
				SoundManager.PlaySFX(SoundManager.SFXTypes.bug_yelp3, 0.6f, Utils.varyPitch(), false, false);
			}
			biteMe = true;
			_peckDown = false;
			_gen.addHitImpact(pos);
			_gen.addFlyWings(pos,2);
			_gen.addStarToGageAnim(transform.position);

			if(_alreadyEaten){
				Achievements.achievementHandler(Achievements.id_twoatatime);
			}else{
				_alreadyEaten = true;
			}
		}else if(objTag == "Worm" || objTag == "Spider"){
			if(!biteMe){
				SoundManager.PlaySFX(SoundManager.SFXTypes.bug_yelp1, 1f, Utils.varyPitch(), false, false);
			}
			biteMe = true;
			_peckDown = true;
			_gen.addHitImpact(pos);
			_gen.addStarToGageAnim(transform.position);
			// Feeding scaleControl ±1 turns the bird to face the worm or spider when it is facing
			// away.
			float dist = pos.x > _pos.x ? 1f: -1f;
			scaleControl(dist);

			if(objTag == "Spider"){
				_gen.addSpiderLegs(pos);
			}

			if(_alreadyEaten){
				Achievements.achievementHandler(Achievements.id_twoatatime);
			}else{
				_alreadyEaten = true;
			}
		}else if(objTag == "Crawler" || objTag == "EmaciatedBird"){
			isDead = true;
			_gen.addHitImpact(pos);
			_gen.addStarToGageAnim(transform.position);
			SoundManager.PlaySFX(SoundManager.SFXTypes.hit_fall, 0.4f, Utils.varyPitch(), false, false);
			_gc.shakeScreen();
		}else if(objTag == "Rubbish"){
			isDead = true;
			_gen.addHitImpact(pos);
			SoundManager.PlaySFX(SoundManager.SFXTypes.hit_fall, 0.4f, Utils.varyPitch(), false, false);
			_gc.shakeScreen();
		}else if(objTag == "Enemy" || objTag == "Fatty" || objTag == "EmaciatedFlyby"){
			// The impact effect is placed midway between the bird and the hazard.
			isDead = true;
			Vector3 hitPos = pos;
			hitPos.x = (_pos.x+pos.x)*0.5f;
			hitPos.y = (_pos.y+pos.y)*0.5f;
			_gen.addHitImpact(hitPos);
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.hit_fall, 0.4f, Utils.varyPitch(), false, false);
			_gc.shakeScreen();
		}else if(objTag == "DeathLine"){
			isDead = true;
			Vector3 hitPos = pos;
			hitPos.x = (_pos.x+pos.x)*0.5f;
			hitPos.y = (_pos.y+pos.y)*0.5f;
			_gen.addHitImpact(hitPos);
			SoundManager.PlaySFX(SoundManager.SFXTypes.hit_fall, 0.4f, Utils.varyPitch(), false, false);
			_gc.shakeScreen();
		}else if(objTag == "Fairy"){
			if(!biteMe){
				SoundManager.PlaySFX(SoundManager.SFXTypes.achievement, 1f, 1f, false, false);
			}
			biteMe = true;
			_peckDown = false;
			_gen.addHitImpact(pos);
			_gen.addFlyWings(pos,2);
			_gc.fairyCollected();
		}
	}

	/// <summary>
	/// Ignored once dead. While touching a rope, this latches the highest rope (when falling or
	/// boosting) for landing checks.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(isDead){
			return;
		}

		if(other.tag == "Rope"){
			RopeDisplay rp = other.GetComponent<RopeDisplay>();
			_ropeContact = true;
			// A boost passing through unsafe ropes scores each higher id once.
			if(_displayState == BOOST && !rp.isSafe && rp.id > ropeID){
				ropeID = rp.id;
				_gc.addToScore(1);
			}


			if(vels.y <= 0 || _displayState == BOOST){

				if(rp.leftEndV3.y > _ropeLeftEdge.y || _rd == null){
					_rd = rp;
					_ropeLeftEdge = _rd.leftEndV3;
				}
			}

			// A boost ends at the first safe rope latched, with an upward kick of 3.
			if(_displayState == BOOST){
				if(_rd.isSafe){
					isTakeOff = true;
					biteMe = false;
					updateDisplayState(FLY_UP);
					invincible = false;
					vels.y = 3;
				}
			}else if(_displayState == FLY_BACK && rp.GetIsBranch()){
				if(rp.id == ropeID){
					if(rp.ropeType == rp.LEFT){
						vels.x = -0.2f;
					}else{
						vels.x = 0.2f;
					}
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other.tag == "Rope"){
			RopeDisplay rp = other.GetComponent<RopeDisplay>();

			// Leaving a rope at or above the counted id ends the fly-back with normal upward
			// flight.
			if(_displayState == FLY_BACK && rp.id >= ropeID){
				updateDisplayState(FLY_UP);

				//reup the camera rope y
				_cameraRopeY = _pos.y;

			}

			_ropeContact = false;
		}
	}

	/// <summary>
	/// Lands the bird when its foot will reach the latched rope edge this step, but only while a
	/// rope trigger is still touched. Example: foot 0.3, edge 0.35, vy -2 and dt 0.02 give 0.26,
	/// which is at or below 0.35, so it lands.
	/// </summary>
	void ropeDetectionManager(){
		if(_pos.y+distBtm > _ropeLeftEdge.y){
			//we havent dipped below our last rope. esceoae
			return;
		}
		//the bird is past the collision border
		
		float dy = _pos.y + distBtm + vels.y * Time.deltaTime;
		 if(dy <= _ropeLeftEdge.y){

		 	//but remeber the last one 
		 	if(!onGround && !isDead){
		 		// Remembers the highest edge at y ≥ 0 crossed while airborne and alive.
		 		if(_ropeLeftEdge.y >= 0f && _ropeLeftEdge.y > _lastRopePos.y){
		 			_lastRopePos = _ropeLeftEdge;
		 		}
		 	}
		 	
		 	if(_ropeContact){//wait to land on rope
		 		onGround = true;
		 	}
		 }

	}

	public float GetCameraRopeY(){
		return _cameraRopeY;
	}

	public RopeDisplay GetRopeDisplay(){
		return _rd;
	}

	public bool GetFlyback() {
		if (_displayState == FLY_BACK){
			return true;
		}
		return false;
	}

	/// <summary>
	/// False during fly-back or while dead.
	/// </summary>
	public bool isActive(){
		if (_displayState == FLY_BACK){
			return false;
		}
		if (isDead) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Resets like init but keeps the height, rope, score id and camera y, and centres x.
	/// hasRestarted makes the next jump restart the music and the squat play the stretch sound.
	/// </summary>
	public void restartFromContinue(){
		_displayState = FLY_BACK;
		_curSprites = flyUpSprites;
		_sIndex = 0;
		
		idleTime = 0f;
		
		vels.x = 0f;
		vels.y = 0f;

		_pos = transform.localPosition;
		
		_pos.x = 0f;

		transform.localPosition = _pos;
		
		_animLooped = false;
		isTakeOff = false;
		biteMe = false;
		_peckDown = false;
		isDead = false;
		onGround = false;
		_ropeContact = false;
		dormant = false;
		invincible = false;
		
		_featherPecked = false;

		hasRestarted = true;
		
		displayFrameManager();

		SoundManager.PlaySFX(SoundManager.SFXTypes.heavenly_rise, 1f, 1f, false, false);
	}
}
