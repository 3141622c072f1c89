/*
 * Holds a plane still for 1.5 seconds, then slides it sideways at a fixed speed and destroys it
 * once its local X passes 2 on the side it is heading toward. setUp sets the direction. dirX is
 * both the velocity multiplier and the X scale that faces the sprite, so ±1 keeps its size.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneControl : MonoBehaviour {
	
	private GameController _gc;

	private int _dirX;
	private int _dirY;

	private float _vx;
	
	private float _speed = 2.5f;
	private float _xLimit = 2f;

	private Vector3 _curPos;

	private List<float> _heights = new List<float>();

	private int _yIndex;

	private float _wait = 1.5f;
	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_curPos = transform.localPosition;
	}
	
	public void setUp(int dirX){
		_dirX = dirX;
		_dirY = 0;

		_vx = _speed * _dirX;

		Vector3 v3 = transform.localScale;
		v3.x = _dirX;
		transform.localScale = v3;
	}
	
	// Update is called once per frame
	private void Update () {
		if (_wait > 0) {
			_wait -= Time.deltaTime;
			return;
		}
		_curPos = transform.localPosition;

		_curPos.x += _vx * Time.deltaTime;
		
		transform.localPosition = _curPos;
		
		if (detectOffScreen()) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Steps through _heights by _dirY, taking the next stored height and reversing direction.
	/// Stepping past either end of the list destroys the plane.
	/// </summary>
	private void switchDirection(){
		_yIndex += _dirY;
		if (_yIndex >= _heights.Count || _yIndex < 0) {
			UnityEngine.Debug.Log("remove plane");
			Destroy(gameObject);
			return;
		}
		_curPos.y = _heights[_yIndex];
		_dirX *= -1;
		
		_vx = _speed * _dirX;

		Vector3 v3 = transform.localScale;
		v3.x = _dirX;
		transform.localScale = v3;
	}
	
	private bool detectOffScreen(){
		if (_dirX > 0) {
			if (_curPos.x > _xLimit) {
				return true;
			}
		}else{
			if (_curPos.x < -_xLimit) {
				return true;
			}
		}
		return false;
	}
}
