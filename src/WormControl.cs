/*
 * Falling worm: horizontal speed decays 2% per frame, and vertical speed falls by 2 per second
 * each second, capped at -3. Movement stops while the game is paused. The worm is destroyed once
 * it lies fully below the bottom edge, and Start shrinks it to 0.7 scale.
 */
using UnityEngine;

public class WormControl : MonoBehaviour {
	private GameController _gc;
	private Vector3 _curPos;
	
	private float _vx;
	private float _vy;
	private float _maxVY = -3;
	private float _accelY = 2;
	
	void Start(){
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>() ;
		_curPos = transform.position;
		Vector3 newScale = transform.localScale;
		newScale.x = 0.7f;
		newScale.y = 0.7f;
		transform.localScale = newScale;
	}
	
	public void setVX(float vx){
		_vx = vx;
	}
	
	void Update () {
		
		if (_gc.isPaused){
			return;
		}
		
		_curPos = transform.position;
		_vx *= 0.98f;
		
		if (_vy > _maxVY)
		{
			_vy -= Time.deltaTime * _accelY;
		}
		
		// The clamp catches the overshoot the last acceleration step can cause.
		if (_vy < _maxVY)
		{
			_vy = _maxVY;
		}
		
		_curPos.x += _vx * Time.deltaTime;
		_curPos.y += _vy * Time.deltaTime;
		transform.position = _curPos;
		
		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm)
		{
			Destroy(gameObject);
		}
	}
}
