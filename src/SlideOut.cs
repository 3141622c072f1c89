/*
 * Once triggered, moves the object at a constant velocity every frame and destroys it when its
 * rendered bounds are wholly outside the camera view captured in Start.
 */
using UnityEngine;

public class SlideOut : MonoBehaviour {
	
	private Vector3 _curPos;
	
	private float _edgeRight;
	private float _edgeLeft;
	private float _edgeTop;
	private float _edgeBtm;
	
	private float _vx;
	private float _vy;
	
	private bool _slideOut;
	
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
	/// Velocity is in world units per second; with both zero the object never leaves and is never
	/// destroyed.
	/// </summary>
	public void trigger(float vx, float vy){
		_curPos = transform.position;
		_vx = vx;
		_vy = vy;
		_slideOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (_slideOut) {
			
			_curPos = transform.position;
			_curPos.x = _curPos.x+(_vx*Time.deltaTime);
			_curPos.y = _curPos.y+(_vy*Time.deltaTime);
			transform.position = _curPos;
			
			if(checkOffScreen()){
				Destroy(gameObject);
			}
			
		}
	}
	
	/// <summary>
	/// True when the bounds lie wholly past any one view edge; touching or overlapping an edge
	/// still counts as on screen.
	/// </summary>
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
