/*
 * A spider that crawls along the ropes, alternating random crawl and idle periods. It plays a turn
 * animation and reverses when it meets a side edge. Update runs the timers, moves it, snaps its y
 * to each rope in the list and advances the sprite frames. setUp supplies the ropes and the rope
 * id. The spider is destroyed below the bottom edge, on a restart while the bird holds its rope
 * id, or on contact with a living bird, which also creates an impact animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiderCrawl : BasicObject
{
	GameController _gc;
	SpriteRenderer _sr;

  GameObject _bird;
  BirdControl _bc;

	public Sprite[] crawlSprites;
	public Sprite[] turnSprites;
	public Sprite[] idleSprites;
	Sprite[] _curSprites;
	int _sIndex;
	bool _animLooped;

	float _fGap;
	int fps = 15;
	float _t;
	int _dx = 1;
	float _dy = 1.0f;
	Vector3 _curPos;

	int _displayState;
	/// <summary>
	/// CRAWL is zero, the default, so the display states are 0, 1 and 2.
	/// </summary>
	int CRAWL;
	int TURN = 1;
	int IDLE = 2;
  
  bool _sameRope;

	Vector3 _leftPoint;
	Vector3 _rightPoint;

	float _crawlSpeed = 0.75f;
	float _wait;

	float _runingTime;

	List<GameObject> _ropes = new List<GameObject> ();


	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;

		_displayState = CRAWL;
		_curSprites = crawlSprites;
		_sIndex = 0;
		_fGap = 1.0f / fps;
		_t = _fGap;
		displayFrameManager ();
		_curPos = transform.localPosition;
    
   _bird = _gc.GetBird ();
     _bc = _bird.GetComponent<BirdControl>();

		// The first idle wait is scaled by 0.2 and the first running time by 0.3. Later periods
		// use the ranges set in Update.
		_wait = Utils.randomDistribution (5, 12, 1) * 0.2f;
		_runingTime = Utils.randomDistribution (5, 10, 1) * 0.3f;

		// A spider right of the origin faces and moves left.
		if (_curPos.x > 0f) {
			Vector3 scale = transform.localScale;
			scale.x = -1f;
			transform.localScale = scale;
			_dx = -1;
		}
	}

	public void setUp (Vector3 leftPoint, Vector3 rightPoint, List<GameObject> ropes, int ropeID)
	{
		_leftPoint = leftPoint;
		_rightPoint = rightPoint;
		_ropes = ropes;
    id = ropeID;
	}


	void Update ()
	{
		// Crawling and idling alternate: each timer, once it runs out, sets the other state and a
		// new random duration.
		if (_displayState == CRAWL) {
			_runingTime -= Time.deltaTime;
			if (_runingTime < 0f) {
				_wait = Utils.randomDistribution (3, 10, 1) * 0.1f;
				updateDisplayState (IDLE);
			}
		}
		if (_displayState == IDLE) {
			_wait -= Time.deltaTime;
			if (_wait < 0f) {
				updateDisplayState (CRAWL);
				_runingTime = Utils.randomDistribution (3, 10, 1) * 0.3f;
			}
		}

		_curPos = transform.localPosition;
        
     _sameRope = sameRopeDetection();

		stateManager ();

		if(_displayState == CRAWL){
			_curPos.x += _crawlSpeed * _dx * Time.deltaTime;
		}

		// Every live rope in the list may override y when the spider's x lies within it.
		for (int i = 0; i < _ropes.Count; i++) {
			GameObject r = _ropes [i];
			if (r != null) {
				_curPos = r.GetComponent<RopeDisplay> ().yFromX (_curPos);
			}
		}


		transform.localPosition = _curPos;
		displayFrameManager ();

		offTheBottomDetection ();

    // When the bird restarts on this spider's rope id, the spider is removed.
    if(_bc.hasRestarted && id == _bc.ropeID){
	      Destroy(gameObject);
    }

	}

  bool sameRopeDetection(){
    if(_bird == null){
      return false;
    }
    if(_bc.isDead){ return false;}
    if(!_bc.onGround){ return false;}

    // Only the first rope in the list is compared, while it lasts; the list must not be empty.
    if(_ropes[0] != null && _bc.ropeID == _ropes[0].GetComponent<RopeDisplay>().id){
      return true;
    }
    return false;
  }

	void stateManager ()
	{
		if (_displayState == CRAWL) {
			offEdgeDetection ();
		} else if (_displayState == TURN) {
			if (_animLooped) {
				updateDisplayState (CRAWL);
			}
		}
	}

	void setDirection ()
	{
		Vector3 scale = transform.localScale;
		// The sprite is mirrored only when its x scale disagrees with the sign of _dx.
		if (scale.x * _dx < 0f) {
			if (_dx > 0) {
				scale.x = 1f;
			}
			if (_dx < 0) {
				scale.x = -1f;
			}
			transform.localScale = scale;
		}
	}

	void updateDisplayState (int nextState)
	{
		// Changing state resets the frame index and timer and shows the first frame at once.
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;
		_animLooped = false;

		if (_displayState == CRAWL) {
			_curSprites = crawlSprites;
			setDirection ();
		} else if (_displayState == IDLE) {
			_curSprites = idleSprites;
		} else if (_displayState == TURN) {
			_curSprites = turnSprites;
		}

		_sr.sprite = _curSprites [_sIndex];
	}

	void displayFrameManager ()
	{
		bool needUpdate = false;
		_t -= Time.deltaTime;
		// This catches up if a frame is long. At 15 fps the gap is about 0.067 seconds, so from a
		// full timer a 0.15 second frame leaves -0.083, and two additions bring it to 0.05,
		// advancing two frames.
		while (_t < 0f) {
			_t += _fGap;
			_sIndex++;
			needUpdate = true;
		}
		// Wrapping past the last frame sets _animLooped, which stateManager uses to end a turn.
		if (_sIndex >= _curSprites.Length) {
			if (_sIndex != 0) {	//avoid updating the first frame 0
				needUpdate = true;
			}
			_sIndex = 0;
			_animLooped = true;
		}

		if (needUpdate) {
			_sr.sprite = _curSprites [_sIndex];
		}
	}

	void offEdgeDetection ()
	{
		float left = GetComponent<Renderer> ().bounds.min.x;
		float right = GetComponent<Renderer> ().bounds.max.x;
		// At an edge the direction is forced inward. A TURN starts only if one is not already
		// playing, so repeated edge frames do not restart it.
		if (left < _gc.edgeLeft) {
			_dx = Mathf.Abs (_dx);
			if (_displayState != TURN) {
				updateDisplayState (TURN);
			}
		} else if (right > _gc.edgeRight) {
			_dx = -Mathf.Abs (_dx);
			if (_displayState != TURN) {
				updateDisplayState (TURN);
			}
		}

	}

	void offTheBottomDetection ()
	{
		float bottom = GetComponent<Renderer> ().bounds.max.y;
		if (bottom < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}

	public void killSpider (Vector3 pos)
	{
		_gc.createImpactAnim (pos);
		Destroy (gameObject);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Contact reports to the bird first, then removes the spider with an impact animation.
		if (other.tag == "PlayerBird" && !_bc.isDead) {
			_bc.contactWith (tag, transform.localPosition);
			killSpider (transform.localPosition);
		}
	}
}
