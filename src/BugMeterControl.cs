/*
 * Shows a bug meter that slides in from the left screen edge and stacks one cell sprite per bug
 * the GameController reports, swapping its looping animation as the count nears ten. Each frame
 * Update steps the sprite animation and squash scale first, then, after a one-second start delay,
 * checks cells behind a cooldown and moves the meter. A boost, or a count of ten or more, clears
 * the cells and spawns an empty-meter animation. Once the bird is dead with no continue available,
 * the meter accelerates off left and destroys itself and its cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class BugMeterControl : MonoBehaviour {

	private GameController _gc;
	private SpriteRenderer _sr;

	private GameObject _bird;
	private BirdControl _bc;

	private Vector3 _curPos;
	private float _targetX;
	private bool _canSlideIn;
	private bool _slideOut;
	private float _vx;

	// Animation
	private float _wait = 1f;
	public Sprite[] normSprites;
	public Sprite[] nearlyFull1Sprites;
	public Sprite[] nearlyFull2Sprites;
	private Sprite[] _curSprites;
	protected int fps = 15;
	protected int _index;
	protected float _fGap;
	protected float _t;
	private int _displayState;
	/// <summary>
	/// Display states pick which sprite array loops: normal, eight bugs, or nine bugs.
	/// </summary>
	private int NORM = 0;
	private int ANTICIP_EARLY = 1;
	private int ANTICIP_LATE = 2;
	
	// Evil bugs
	public GameObject EmptyAnimPF;
	
	// Cell tracking
	private List<GameObject> _cells = new List<GameObject>();
	public GameObject CellPF;
	private float _cellStartX = -.034f;
	private float _cellStartY = -.45f;
	private float _cellSpacer = 0.08f;
	private float _cellCheckWait = 1f;

	// Visual on cell release by player
	private float _scale = 1f;

	// Use this for initialization
	void Start () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		_curPos = transform.position;

		// Update position to start off-screen, out of view
		float h = _sr.bounds.size.y;
		float w = _sr.bounds.size.x;
		// Centring one full width left of the edge keeps the whole sprite off-screen.
		_curPos.x = _gc.edgeLeft - w;
		_curPos.y = _gc.edgeTop - (h*.5f) - .08f;
		transform.position = _curPos;

		// Set up slide in
		_targetX = _gc.edgeLeft + (w*.5f) + 0.04f;
		_canSlideIn = true;

		// Animation

		_index = 0;
		_fGap = 1f/fps;
		// At 15 fps each frame lasts about 0.067 seconds.
		_t = _fGap;

		_displayState = NORM;
		_curSprites = normSprites;
	}

	void addCell () {

		// Squash-off-then-tween back into size 1 so it looks like the bug is being kicked off
		_scale = 1.3f;

		GameObject cellSO = Instantiate(CellPF) as GameObject;
		cellSO.transform.parent = gameObject.transform;
		
		int index = _cells.Count;
		
		// Cells stack upward, so the third cell (index 2) sits at -0.45 + 0.16 = -0.29.
		float yLoc = _cellStartY+_cellSpacer*index;
		Vector3 v3 = new Vector3(_cellStartX, yLoc, 0f);
		cellSO.transform.localPosition = v3;
		
		_cells.Add(cellSO);
	}
	
	// Update is called once per frame
	void Update () {
		gageDisplayManager();

		scaleManager();

		if(_bird==null){
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}else{
			if( (!_slideOut) && (_bc.isDead) && (!_gc.continueAvail)){
				_slideOut = true;
				_vx = 0.5f;
			}
		}

		if(_wait>0f){
			_wait -= Time.deltaTime;
			return;
		}

		// Do additional checks to avoid adding cells too quickly
		if( _cellCheckWait > 0f){
			_cellCheckWait -= Time.deltaTime;
		}else{
			manageCells();
		}

		if(_canSlideIn){
			float dist = _targetX-_curPos.x;
			if(dist<0.001f){
				_curPos.x = _targetX;
				_canSlideIn = false;
			}else{
				// Speed is eight times the remaining distance, so the slide eases out; 1 unit away
				// moves at 8 units per second.
				_vx = dist*8f;
				_curPos.x += _vx*Time.deltaTime;
			}
			transform.position = _curPos;
		}else if(_slideOut){
			_vx -= Time.deltaTime*5f;
			_curPos.x += _vx*Time.deltaTime;
			transform.position = _curPos;

			// On complete kill
			if(_curPos.x < _gc.edgeLeft-0.5f){

				// Clean up
				removeCells();
				
				// End
				Destroy(this.gameObject);
			}
		}
	}

	private void updateDisplayState (int newState) {

		_displayState = newState;
		_t = _fGap;
		_index = 0;

		if(_displayState==NORM){
			_curSprites = normSprites;
		}else if(_displayState==ANTICIP_EARLY){
			_curSprites = nearlyFull1Sprites;
		}else if(_displayState==ANTICIP_LATE){
			_curSprites = nearlyFull2Sprites;
		}
		// Showing frame 0 now avoids waiting a full frame gap on the old sprite.
		_sr.sprite = _curSprites[_index];
	}

	private void gageDisplayManager () {
		bool ready = false;
		
		_t-=Time.deltaTime;
		// A long frame can advance several animation frames at once.
		while(_t<0){
			_t += _fGap;
			_index++;
			ready = true;
		}
		
		if(_index>=_curSprites.Length){
			_index=0;
		}
		
		if(ready){
			_sr.sprite = _curSprites[_index];
		}
	}

	private void manageCells () {

		// Check for boost in progress - wipe out all cells if so, and play anim
		if(_gc.boostBird && (_cells.Count>0)){
			removeCells();
			addEmptyAnim();

			if(_displayState!=NORM){
				updateDisplayState(NORM);
			}
			
			// Don't bother checking other data
			return;
		}
	
		int bugCount = _gc.GetBugCount();

		// Only one cell is added per check with a 0.5 second cooldown, so a jump from 3 to 6 bugs
		// fills in over about 1.5 seconds.
		if(bugCount > _cells.Count){
			if(bugCount<10){
				addCell();

				// Increase delay after each new bug
				_cellCheckWait = 0.5f;

				if(bugCount==8){
					if(_displayState != ANTICIP_EARLY){
						updateDisplayState(ANTICIP_EARLY);
					}
				}else if(bugCount==9){
					if(_displayState != ANTICIP_LATE){
						updateDisplayState(ANTICIP_LATE);
					}
				
				}else if(bugCount<8){
					if(_displayState != NORM){
						updateDisplayState(NORM);
					}
				}
			}else{

				// Remove existing cells, add anim
				removeCells();
				addEmptyAnim();
			}
		}else if(bugCount == 10){
			_cellCheckWait = 0.2f;
		}
	}

	public void removeCells () {
		// Every cell is destroyed before the list is cleared.
		for (int c=_cells.Count-1; c>=0; c--){
			GameObject cellSO = _cells[c];
			Destroy(cellSO);
		}
		
		_cells.Clear();
	}

	private void addEmptyAnim () {
		
		GameObject anim = Instantiate(EmptyAnimPF) as GameObject;
		anim.transform.parent = gameObject.transform;
		anim.transform.localPosition = new Vector3(_cellStartX, -.1f, 0f);
	}

	private void scaleManager () {
		if(_scale>1f){
			// Decay is per frame rather than per second, so 1.3 returns to 1 in about 27 frames
			// regardless of frame rate.
			_scale*=.99f;
			if(_scale<1f){_scale=1f;}
			
			transform.localScale = new Vector3(_scale, _scale, 1f);
		}
	}
}
