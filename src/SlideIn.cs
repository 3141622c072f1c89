/*
 * Slides the object from a start point toward a target at constant velocity after an optional
 * delay, snapping onto the target once it passes it; trigger sets the state and Update advances it
 * each frame.
 */
using UnityEngine;

public class SlideIn : MonoBehaviour {
	
	private Vector3 _curPos;
	private Vector3 _targetPos;
	
	private float _edgeRight;
	private float _edgeLeft;
	private float _edgeTop;
	private float _edgeBtm;
	
	private float _vx;
	private float _vy;
	
	private bool _slideIn;
	
	private float _pause;
	
	// Use this for initialization
	void Start () {
		Vector3 upperRight = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f,1.0f,0.0f));
		_edgeRight = upperRight.x;
		_edgeTop = upperRight.y;
		
		Vector3 lowerLeft = Camera.main.ViewportToWorldPoint (new Vector3 (0.0f,0.0f,0.0f));
		_edgeLeft = lowerLeft.x;
		_edgeBtm = lowerLeft.y;
	}
	
	/// <summary>
	/// The object jumps to startPos at once, even while the pause is still counting down.
	/// </summary>
	public void trigger(float vx, float vy, Vector3 startPos, Vector3 endPos, float pause){
		
		_curPos = startPos;
		_targetPos = endPos;
		transform.position = _curPos;
		_vx = vx;
		_vy = vy;
		_slideIn = true;
		_pause = pause;

	}
	
	// Update is called once per frame
	void Update () {
		
		// Pause counts down by frame time in seconds; the first move happens on the frame after it
		// reaches zero.
		if (_pause > 0) {
			_pause -= Time.deltaTime; 
			return;
		}
		
		
		if (_slideIn) {
			
			_curPos = transform.position;
			_curPos.x = _curPos.x+(_vx*Time.deltaTime);
			_curPos.y = _curPos.y+(_vy*Time.deltaTime);
			//check to see if we past target so we can pop into place
			
			if(_vx < 0){
				// Only one axis is checked for arrival: x whenever vx is nonzero, otherwise y;
				// e.g. vx 5 with target x 3 snaps x to 3 once it passes, while y keeps its own
				// overshoot.
				if(_curPos.x < _targetPos.x){
					_curPos.x = _targetPos.x;
					_slideIn = false;
				}
			}
			else if(_vx > 0){
				if(_curPos.x > _targetPos.x){
					_curPos.x = _targetPos.x;
					_slideIn = false;
				}
			}
			else if(_vy > 0){
				if(_curPos.y > _targetPos.y){
					_curPos.y = _targetPos.y;
					_slideIn = false;
				}
			}
			else if(_vy < 0){
				if(_curPos.y < _targetPos.y){
					_curPos.y = _targetPos.y;
					_slideIn = false;
				}
			}
			
			transform.position = _curPos;
			
		}
		
	}
	
	private bool checkOffScreen(){
		
		if ( GetComponent<Renderer>().bounds.min.x > _edgeRight) {
			return true;}
		if ( GetComponent<Renderer>().bounds.max.x < _edgeLeft) {
			return true;}
		if ( GetComponent<Renderer>().bounds.min.y > _edgeTop) {
			return true;}
		if ( GetComponent<Renderer>().bounds.max.y < _edgeBtm) {
			return true;}
		return false;
		
	}
	
	
}
