/*
 * Slides a logo down from above the screen to y 0.35, then sends it back up and destroys it once
 * it is fully above the top edge.
 */
using UnityEngine;

public class LogoSlider : MonoBehaviour {
	private GameController _gc;
	private float _height;
	public float edgeTop;
	private Vector3 _curPos;
	private float _vy;
	private bool _slideIn;
	private bool _slideOut;
	private float speed = 5;
	/// <summary>
	/// Delay in seconds before the first drop; slideOut sets a second 0.4 s pause before the rise.
	/// </summary>
	private float _pause = .6f; 

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
		_height = this.GetComponent<Renderer> ().bounds.size.y;
		
		Vector3 temp = this.transform.position;
		temp.x = 0;
		temp.y = _gc.edgeTop + (_height*0.5f);

		this.transform.position = temp;

		_slideIn = true;
		_vy = -speed;
	}
	
	// Update is called once per frame
	void Update () {

		if (_pause > 0) {
			_pause -= Time.deltaTime;
			return;
		}


		_curPos = this.transform.position;
		if (_slideIn) {
			_curPos.y += _vy * Time.deltaTime;
			// On passing 0.35 it is clamped there and the slide out starts at once.
			if (_curPos.y < 0.35f){
				_curPos.y = 0.35f;
				_slideIn = false;
				slideOut();
			}
			this.transform.position = _curPos;
		} else if (_slideOut) {
			_vy += Time.deltaTime * speed;
			// Velocity is added per frame, not scaled by time: starting at -0.05 and gaining 0.5
			// per second, it sinks for 0.1 s before climbing faster.
			_curPos.y += _vy;
			this.transform.position = _curPos;

			if (this.GetComponent<Renderer>().bounds.min.y > _gc.edgeTop){	
				Destroy (this.gameObject);
			}			
		}
	}

	/// <summary>
	/// Public, so other code can also send the logo away early.
	/// </summary>
	public void slideOut(){
		_slideIn = false;
		_slideOut = true;
		_vy = -0.05f;
		speed = .5f;
		_pause = .4f;
	}
}
