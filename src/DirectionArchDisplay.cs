/*
 * Draws an aiming guide as a row of white dot sprites that sag under a fake gravity, plus its own
 * half-transparent sprite. Start caches components and spawns the dots. While aiming, callers feed
 * updateDisplay with an angle and distance, and updatePos with where to sit. Every Update lowers
 * the shared _alpha by 0.02. If updateDisplay ran since this object's last Update, the dots get a
 * brightness ramp with a flashing dot sweeping along; otherwise they fade out.
 */
using UnityEngine;
using System.Collections.Generic;

public class DirectionArchDisplay : MonoBehaviour {

	SpriteRenderer _sr;
	protected float _alpha;
	public GameObject WhiteDotPF;
	GameController _gc;

	Vector3 _curPos;
	float _lastAngle;
	bool _released;

	float _flashInt;
	/// <summary>
	/// Parallel to _dots by index; each entry mirrors that dot's local position.
	/// </summary>
	List<Vector3> _dotLocalPos = new List<Vector3>();
	List<GameObject> _dots = new List<GameObject>();
	int _numDots = 10;

	float _gravity = -0.2f;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_curPos = transform.position;

		_alpha = 0.5f;
		_sr.color = new Color(1f, 1f, 1f, _alpha);

		_released = false;

		init ();
	}

	void init(){
		// Dots start stacked at the local origin as children, so they move with this object when
		// updatePos repositions it.
		for (int i = 0; i < _numDots; i++) {
			Vector3 p = new Vector3(0f, 0f, 0f);
			_dotLocalPos.Add(p);

			GameObject goDot = (GameObject)Instantiate(WhiteDotPF);
			goDot.transform.parent = gameObject.transform; // make it a child of other
			goDot.transform.localPosition = p;
			_dots.Add(goDot);
		}
	}

	public void updateDisplay(float ang, float dist){
		_released = false;
		// A near-zero pull leaves the dots where they were, though the call has already cleared
		// _released, so the flashing continues.
		if (dist < 0.01f) {
			return;
		}
		_lastAngle = ang;

		Vector2 v = Utils.vectorFromAngle (ang, dist);

		float incX = v.x / _numDots;
		float incY = v.y / _numDots;

		float curY = 0;
		float gap = 0.015f;
		for (int i = 0; i < _numDots; i++) {
			Vector3 p = _dotLocalPos[i];
			p.x = incX * i;
			p.y = incY * i;
			p.y += curY * gap;
			_dots[i].transform.localPosition = p;
			_dotLocalPos[i] = p;
			curY += _gravity * i;
		}
	}

	public void updatePos(Vector3 pos){
		// absolute positions
		_curPos = transform.position;
		
		// Keeps the current z and places the display 0.1 below the given point.
		_curPos.x = pos.x;
		_curPos.y = pos.y - 0.1f;
		
		transform.position = _curPos;
	}

	void Update () {
	
		if (_alpha > 0f) {
			_alpha -= 0.02f;
			if (_alpha < 0f) {
				_alpha = 0f;
			}
			if(_released){
				fadeWhiteDotAlpha();

			}else{
				updateWhiteDotAlpha();
			}
		}
		// Each updateDisplay call clears this again, so any frame without one switches the dots to
		// fading.
		_released = true;
	}

	/// <summary>
	/// Only stores the clamped value; the dots pick it up on the next Update.
	/// </summary>
	public void updateAlpha(float newAlpha){
		if (newAlpha < 0f) {
			newAlpha = 0f;
		}else if(newAlpha > 1f){
			newAlpha = 1f;
		}
		
		if (_alpha != newAlpha) {
			_alpha = newAlpha;
		}
	}

	void updateWhiteDotAlpha(){ 
		_flashInt += 0.5f;
		// _flashInt steps 0.5 per frame, so each dot stays lit for two frames; values 10 to 12
		// match no dot, leaving a pause before the sweep restarts.
		if (_flashInt > _numDots + 2) {
			_flashInt = 0;
		}

		float incAlpha = _alpha / _numDots;
		float baseAlpha = _alpha - 1f;

		for (int i = 0; i < _numDots; i++) {
			GameObject go = _dots[i];
			SpriteRenderer sr = go.GetComponent<Renderer>() as SpriteRenderer;

			// With _alpha 1, dot 0 gets 1.0 and dot 9 gets 0.1.
			float sAlpha = baseAlpha + (incAlpha * (_numDots - i));
			// The ramp subtracts 1, so dots only show once _alpha passes 0.5: at 0.8 dot 0 gets
			// 0.6, dot 7 gets 0.04, and dots 8 and 9 are 0.
			if(sAlpha < 0f){
				sAlpha = 0f;
			}

			// Only a dot that is already visible can flash.
			if(i == Mathf.Floor(_flashInt)  && sAlpha > 0f){ // flash
				sAlpha = 1f;
			}

			sr.color = new Color (1f, 1f, 1f, sAlpha);
		}
	}

	public void hideWhiteDots(){
		for (int i = 0; i < _numDots; i++) {
			GameObject go = _dots[i];
			SpriteRenderer sr = go.GetComponent<Renderer>() as SpriteRenderer;

			sr.color = new Color (1f, 1f, 1f, 0f);
		}
	}

	void fadeWhiteDotAlpha(){
		// This step adds to Update's own 0.02, so released dots lose 0.04 of _alpha per frame.
		_alpha -= 0.02f;

		for (int i = 0; i < _numDots; i++) {
			int ii = _numDots - i; 

			GameObject go = _dots[i];
			SpriteRenderer sr = go.GetComponent<Renderer>() as SpriteRenderer;
 
			// The ramp runs the other way here: at _alpha 0.98 dot 9 gets 0.88 and dot 0 is
			// clamped to 0.
			float sAlpha = _alpha - (ii * 0.1f); 
			if(sAlpha < 0f){
				sAlpha = 0f;
			}
			
			sr.color = new Color (1f, 1f, 1f, sAlpha);
		}
	}
}
