/*
 * A fast enemy that flies horizontally across the screen, gathering speed, then turns once it is
 * well past the far edge. It peeks back in from that edge while playing sounds scaled by distance,
 * then launches again from just outside it. Start picks the direction from the starting side. Each
 * Update runs stateManager for the peek, moves while flying, advances frames and checks for death.
 * Contact hurts a normal bird, while a boosting, invincible bird knocks it into a falling arc; it
 * is destroyed once fully below the screen.
 */
using UnityEngine;

public class EmaciatedFlyFast : BasicObject {

	GameController _gc;
	SpriteRenderer _sr;
	public Sprite[] flySprites;
	public Sprite[] peekSprites;
	public Sprite[] deadSprites;
	Sprite[] _curSprites;
	
	int _sIndex;
	bool _animLooped;
	
	int fps = 15;
	float _fGap;
	float _t;

	int _displayState;
	/// <summary>
	/// Left at its default 0, so the state FLY.
	/// </summary>
	int FLY;
	int PEEK = 1;
	int DEAD = 2;

	int _dx = 1;
	float _vx;
	float _accelX = 0.1f;
	/// <summary>
	/// Cap on |_vx| in units per second; _accelX is added per frame, not per second.
	/// </summary>
	float _speed = 3;

	GameObject _bird;
	BirdControl _bc;

	Vector3 _curPos;
	float _vy = 1;
	GameObject _deathLine;

	bool _sfxPlayed;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_fGap = 1f/fps;
		_t = _fGap;

		_displayState = FLY;
		_curSprites = flySprites;
		displayFrameManager();

		_curPos = transform.localPosition;

		Vector3 s = transform.localScale;
		// A flyer heads across the screen, away from the side it starts on.
		if (_curPos.x < 0) {
			_dx = 1;
			s.x = -1;
		}else{
			_dx = -1;
			s.x = 1;
		}

		transform.localScale = s;
		_sfxPlayed = false;

		distBtm = -0.5f;
		distLeft = -0.5f;
		distRight = 0.5f;
	}

	void displayFrameManager(){
		// a) just do it 
		bool newDisplay = false;

		_t -= Time.deltaTime;
		while(_t < 0){
			_t += _fGap;
			_sIndex++;
			newDisplay = true;
		}
		if (_sIndex >= _curSprites.Length) {
			if(_sIndex != 0){
				newDisplay  = true;
			}
			_sIndex = 0;
			_animLooped = true;
		}
		
		if (newDisplay) {
			_sr.sprite = _curSprites[_sIndex];

			// Peek sounds fire only on the frame change that reaches these indices, scaled by how
			// close the player bird is vertically.
			if(_displayState == PEEK){
				float volume = 0;
				// peek at 4 and 24
				if(_sIndex == 4){
					volume = getVolume();
					if(volume > 0){
						SoundManager.PlaySFX(SoundManager.SFXTypes.peak , volume, 1f, false);
					}

				}else if(_sIndex == 24){
					volume = getVolume();
					if(volume > 0){
						SoundManager.PlaySFX(SoundManager.SFXTypes.unpeak , volume, 1f, false);
					}
				}
			}
		}
	}

	float getVolume(){
		float volume = 0;
		float gap = Mathf.Abs(transform.localPosition.y - _bird.transform.localPosition.y);
		// Volume falls off with half the vertical gap: 0.8 apart gives 0.6, and 2 or more apart is
		// silent.
		gap *= 0.5f;

		if(gap < 1){
			volume = 1 - gap;
		}
		return volume;
	}

	// Update is called once per frame
	void Update () {
		
		if (_gc.isPaused) {
			return;
		}

		_curPos = transform.localPosition;
		
		if (_displayState == DEAD) {
			// boostKillDetect sets _vx so it drifts away from the bird: a fly left of the bird
			// gets _vx 1, which moves it further left.
			_curPos.x -= _vx* Time.deltaTime;
			_curPos.y += _vy* Time.deltaTime;
			_vy-= Time.deltaTime*10f;
			transform.localPosition = _curPos;
			offTheBottomDetection();
			return;
		}
		
		if (_bird == null) {
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}
		
		if (_bc.hasRestarted && id == _bc.ropeID) {
			Destroy(gameObject);
		}

		stateManager();
		
		if(_displayState == FLY){
			flyMovement();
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
			
			if(transform.localPosition.x < _bird.transform.localPosition.x){
				_vx = 1;
			}else{
				_vx = -1;
			}
			_gc.createImpactAnim(detectionPositon);
			playRicochetSFX();
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "PlayerBird"){
			BirdControl bc = other.GetComponent<BirdControl>();
			// A boosting bird is invincible and knocks the fly-by off instead.
			if(bc.invincible){
				boostKillDetect(transform.localPosition);
			}else if(!bc.isDead){
				// A normal bird is hit with this fly's own tag and position.
				bc.contactWith(tag, transform.localPosition);
			}
		}
	}

	void playRicochetSFX(){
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
		if((_deathLine.transform.localPosition.y + 0.25f) > transform.localPosition.y &&
		   _displayState != DEAD){
			updateDisplayState(DEAD);
		}
	}

	void stateManager(){
		// if peek state then ease towards the nearest edge and then start moving 
		if (_displayState == PEEK) {
			if(_curPos.x < 0){
				// Closes 10% of the gap to the nearer edge each frame; from x 4.5 with edgeRight 3
				// it goes to 4.35, then 4.215.
				_curPos.x = _curPos.x*0.9f + _gc.edgeLeft*0.1f;

			}else{
				_curPos.x = _curPos.x*0.9f + _gc.edgeRight*0.1f;
			}

			transform.localPosition = _curPos;
			

			// When the peek animation finishes, it restarts from rest 0.5 beyond that edge,
			// already facing back across the screen.
			if(_animLooped){
				updateDisplayState(FLY);
				_vx = 0;

				if(_curPos.x > 0){
					_curPos.x = _gc.edgeRight + 0.5f;
				}
				if(_curPos.x < 0){
					_curPos.x = _gc.edgeLeft - 0.5f;
				}

				transform.localPosition = _curPos;
			}

		}
	}

	void flyMovement(){
		// From rest, _vx passes 3 after 31 frames at 0.1 each and is then clamped back to 3.
		if (Mathf.Abs (_vx) > _speed) {
			if(_vx > 0){
				_vx = _speed;
			}else{
				_vx = -_speed;
			}
		} else {
			_vx += _accelX * _dx;
		}
		
		_curPos.x += _vx * Time.deltaTime; // smooth
		
		// With distLeft −0.5 it turns once x passes edgeRight + 1.5; the left check mirrors this
		// at edgeLeft − 1.5.
		if (_curPos.x + distLeft > _gc.edgeRight + 1) {
			goLeft();
		}
		if (_curPos.x + distRight < _gc.edgeLeft - 1) {
			goRight();
		}

		// Plays once per pass, when it first enters the screen; updateDisplayState clears the flag
		// on every state change.
		if (!_sfxPlayed) {
			if (_curPos.x > _gc.edgeLeft && _curPos.x < _gc.edgeRight) {
				_sfxPlayed = true;
				float volume = getVolume ();
				if (volume > 0) {
					SoundManager.PlaySFX (SoundManager.SFXTypes.heyah, volume, Utils.varyPitch (), false);
				}
			}
		}

	}

	void updateDisplayState(int nextState){
		_sfxPlayed = false;
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;
		
		_animLooped = false;
		
		if (_displayState == FLY) {
			_curSprites = flySprites;
			
		}else if(_displayState == PEEK){
			_curSprites = peekSprites;
			
		}else if(_displayState == DEAD){
			_curSprites = deadSprites;
		}
		

		
		// show the first one
		_sr.sprite = _curSprites[_sIndex];
	}

	void goLeft(){
		// The guard keeps the repeated off-screen check from restarting the peek every frame.
		if(_dx < 0){ // already going left
			return;
		}
		
		updateDisplayState(PEEK);
		_dx = -1;
		// Scale x is the opposite of _dx, and y and z are reset to 1.
		transform.localScale = new Vector3(-_dx, 1, 1);
	}
	
	void goRight(){
		if(_dx > 0){ // already going right
			return;
		}
		updateDisplayState(PEEK);
		_dx = 1;
		transform.localScale = new Vector3(-_dx, 1, 1);
	}

	void offTheBottomDetection(){
		float posY = this.GetComponent<Renderer>().bounds.max.y;
		
		if (posY < _gc.edgeBtm) {
			Destroy(this.gameObject);
		}
	}
}
