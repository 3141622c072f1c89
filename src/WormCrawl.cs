/*
 * Worm on ropes driven by three display states: WAIT with occasional fidgets, SHOCK when the bird
 * lands on its rope, and CRAWL away afterwards. Each frame it checks for the bird, updates the
 * state, moves in x during crawl frames, sets y from every rope via yFromX, advances the animation
 * and checks the screen edges. setUp supplies the ropes and id. The worm is destroyed when the
 * bird restarts with a matching ropeID, and touching a live bird kills it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WormCrawl : BasicObject {
	private GameController _gc;
	private SpriteRenderer _sr;
	
	private GameObject _bird;
	private BirdControl _bc;
	
    public Sprite[] crawlSprites;
    public Sprite[] shockSprites;
    public Sprite[] waitSprites;
    public Sprite[] fidgitSprites;
    public Sprite[] hangFidgetSprites;
    private Sprite[] _curSprites;
    private int _sIndex;
    private bool _animLooped;
	
	private int fps = 15;
	private float _fGap;
	private float _t;
	
	private float _fidgitTime;//random gap between fidgits
	private bool _isFidgit;
	
	private Vector3 _curPos;
	
	private int _dx = 1;
	private float _dy = 1.0f;
	private float _crawlSpeed = 0.5f;
	
	private int _displayState;
	/// <summary>
	/// CRAWL keeps its default of 0.
	/// </summary>
	private int CRAWL;
	private int SHOCK = 1;
	private int WAIT = 2;
	
	List<GameObject> _ropes = new List<GameObject> ();
	private bool _sameRope;
	
	private int _shockCount;
	
	private Vector3 _leftPoint;
	private Vector3 _rightPoint;
	
	void Start()
	{
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>() ;
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		
		_displayState = WAIT;
		_curSprites = waitSprites;
		_sIndex = 0;
		// At 15 fps each frame lasts about 0.067 s. Starting _t at one gap makes the call below
		// show the first wait frame.
		_fGap = 1.0f/fps;
		_t = _fGap;
		displayFrameManager();
		
		_curPos = transform.localPosition;
		
		_bird = _gc.GetBird();
		_bc = _bird.GetComponent<BirdControl>();
		
		// A worm that starts right of x 0 faces left.
		if (_curPos.x > 0)
		{
			Vector3 sc = transform.localScale;
			sc.x = -1;
			transform.localScale = sc;
			_dx = -1;
		}
		
		_fidgitTime = 0.5f * Utils.randomDistribution(5, 12, 1);//max 6 sec wait before fidgit
	}
	
	
	public void setUp(Vector3 leftPoint, Vector3 rightPoint, List<GameObject> ropes, int ropeID){
		_leftPoint = leftPoint;
		_rightPoint = rightPoint;
		_ropes = ropes;
		id = ropeID;
	}
	
	void Update () {
		
		
		_curPos = transform.localPosition;
		_sameRope = sameRopeDetection();
		stateManager();
		
		//crawl
		if (_displayState == CRAWL && _sIndex > 1 && _sIndex < 4){
			_curPos.x += _crawlSpeed * _dx * Time.deltaTime;
		}
		
		//follow the ropes
		for (int i=0; i<_ropes.Count; i++)
		{
			GameObject rope = _ropes[i];
			// Each listed rope adjusts the position in turn, so a later rope's result overrides an
			// earlier one's; destroyed ropes are skipped.
			if (rope != null) _curPos = rope.GetComponent<RopeDisplay>().yFromX(_curPos);
		}
		transform.localPosition = _curPos;
		
		displayFrameManager();
		offTheBottomDetection();
		
		if (_bc.hasRestarted && id == _bc.ropeID)
		{
			Destroy(gameObject);
		}
	}
	
	private bool sameRopeDetection(){
			
		if (_bird == null) return false;
		if (_bc.isDead) return false;
		if (!_bc.onGround) return false;

		Vector3 birdPos = _bird.transform.localPosition;
		float dy = birdPos.y - _curPos.y;
		
		// The bird counts as on the same rope when it is alive, on the ground and within 0.4
		// vertically.
		if(Mathf.Abs(dy) < 0.4f)
		{
			return true;
		}
		return false;
	}
	
	//state -- display (crawl, as a feedback from movement, since natual movement on the rope are not continuous.)
	private void stateManager(){
		
		if (_displayState == SHOCK)
		{
			// After the shock animation has played once, the worm turns away from the bird and
			// crawls; a bird to the left gives direction +1.
			if (_animLooped)
			{
				if (_bird.transform.localPosition.x < transform.localPosition.x)
				{
					setDirection(1);
				} else {
					setDirection(-1);
				}
				updateDisplayState(CRAWL);
			}
		}
		else if (_displayState == WAIT)
		{
			// In WAIT, a bird on the rope makes the worm face it and flinch. Otherwise the fidget
			// timer runs down, then WAIT is re-entered with _isFidgit set so fidget sprites are
			// chosen.
			if (_sameRope){
				if(_bird.transform.localPosition.x < transform.localPosition.x)
				{
					setDirection(-1);
				} else {
					setDirection(1);
				}
				updateDisplayState(SHOCK);
				
			} else if (_fidgitTime > 0){
				_fidgitTime -= Time.deltaTime;
			} else if (_isFidgit == false){
				_isFidgit = true;
				updateDisplayState(WAIT);
			}
		} else if (_displayState == CRAWL)
		{
			
			float dx = _bird.transform.localPosition.x - transform.localPosition.x;
			// Flinches again when the bird on its rope lies ahead in the direction of crawl.
			if (_sameRope && _dx * dx > 0)//i.e same rope and same side of the rope
			{
				updateDisplayState(SHOCK);
			}
			
			offEdgeDetection();
		}
	}
	
	private void setDirection(int dirX){
		Vector3 sc = transform.localScale;
		// The worm flips only when its current facing differs, and the scale magnitude is reset to
		// 1. _dx changes only here, after Start sets it to match the initial scale.
		if (sc.x * dirX < 0) 
		{
			sc.x = dirX;
			_dx = dirX;
			transform.localScale = sc;
		} 
	}
	
	private void updateDisplayState(int nextState)
	{
		_sIndex = 0;
		_displayState = nextState;
		_t = _fGap;//create a shorter time gap for transiation
		_animLooped = false;
		if (_displayState == CRAWL)
		{
			_isFidgit = false;
			_curSprites = crawlSprites;
		}
		else if (_displayState == SHOCK)
		{
			_isFidgit = false;
			_curSprites = shockSprites;
			if (Utils.randomPosOrNeg() > 0)
			{
				SoundManager.PlaySFX(SoundManager.SFXTypes.worm_scream1, 1.0f, Utils.varyPitch(), false, false);
			} else {
				SoundManager.PlaySFX(SoundManager.SFXTypes.worm_scream2, 1.0f, Utils.varyPitch(), false, false);
			}
			
			_shockCount ++;
			
			// The achievement fires when this worm's seventh flinch happens.
			if (_shockCount == 7)
			{
				Achievements.achievementHandler(Achievements.id_wormfood);
			}
			
		}
		else if (_displayState == WAIT)
		{
			_fidgitTime = 0.5f * Utils.randomDistribution(5, 12, 1);//random gap before fidgits, max 6 sec.
			if (_isFidgit)
			{
				if(_bird.transform.localPosition.y < transform.localPosition.y && Utils.randomPosOrNeg() > 0)
				{
					_curSprites = hangFidgetSprites;
					SoundManager.PlaySFX(SoundManager.SFXTypes.worm_hmm, 0.5f, Utils.varyPitch(), false, false);
				} else {
					_curSprites = fidgitSprites;
				}
			} else {
				_curSprites = waitSprites;
			}
		}
		// The first frame of the new state is shown at once.
		_sr.sprite = _curSprites[_sIndex];
	}
	
	private void displayFrameManager()
	{
		bool displayUpdate = false;
		_t -= Time.deltaTime;
		// The loop catches up several frames after a long frame; a delta of 0.2 s at a 0.067 s gap
		// advances 3 frames.
		while (_t < 0)
		{
			_t += _fGap;
			_sIndex ++;
			displayUpdate = true;
		}
		// Past the last sprite the index wraps to 0 and the loop is marked, which SHOCK waits for.
		// A finished fidget returns to plain WAIT.
		if (_sIndex >= _curSprites.Length)
		{
			if (_sIndex != 0) displayUpdate = true;
			_sIndex = 0;
			_animLooped = true;
			
			if (_isFidgit){
				_isFidgit = false;
				updateDisplayState(WAIT);
			}
		}
		
		if (displayUpdate) _sr.sprite = _curSprites[_sIndex];
	}
	
	private void offEdgeDetection()
	{
		float edgeMin = GetComponent<Renderer>().bounds.min.x;
		float edgeMax = GetComponent<Renderer>().bounds.max.x;
		// The worm is destroyed only when it is entirely past the left or right edge.
		if (edgeMin > _gc.edgeRight)
		{
			Destroy(gameObject);
		} 
		else if (edgeMax < _gc.edgeLeft){
			Destroy(gameObject);
		}
	}
	
	private void offTheBottomDetection()
	{
		float edgeMax = GetComponent<Renderer>().bounds.max.y;
		if (edgeMax < _gc.edgeBtm)
		{
			Destroy(gameObject);
		}
	}
	
	public void killWorm(Vector3 pos)
	{
		_gc.createImpactAnim(pos);
		Destroy(gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Contact counts only while the bird is alive. The bird is told this worm's tag and
		// position, and then the worm is removed with an impact animation.
		if (other.tag == "PlayerBird" && !_bc.isDead)
		{
			_bc.contactWith(tag, transform.localPosition);
			killWorm(transform.localPosition);
		}
	}
}
