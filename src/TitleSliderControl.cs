/*
 * Moves the title logo vertically. slideOut makes it dip and then accelerate upward until its
 * bottom passes above the top of the view, then destroys it. slideIn drops it at a fixed rate and
 * snaps it to y 0.
 */
using UnityEngine;
 
public class TitleSliderControl : MonoBehaviour {
	private Vector3 _curPos;
	
	private bool _slideIn;
	private bool _slideOut;

	public float speed = 0.5f;
	private float _exit;
	private float vy;
	
	void Start () {
		Vector3 edgeV3 = Camera.main.ViewportToWorldPoint(new Vector3(1.0f,1.0f, 0.0f));
		// The exit height is the top of the view plus half the logo height.
		_exit =  edgeV3.y + GetComponent<Renderer>().bounds.size.y * 0.5f;
	}
	
	public void slideOut(){
		_slideOut = true;
		vy = -0.08f;
		speed = 0.4f;
	}
	
	public void slideIn(){
		_slideIn = true;
		vy = -3.0f;
		speed = 3.0f;
	}
	
	void Update () {
		_curPos = transform.position;
		if (_slideOut){
			vy += Time.deltaTime * speed;
			// vy is added per frame, not scaled by time. Starting at -0.08 and gaining 0.4 per
			// second, it turns upward after about 0.2 seconds.
			_curPos.y += vy;
			transform.position = _curPos;
			if (GetComponent<Renderer>().bounds.min.y > _exit){
				Destroy(gameObject);
			}
		} else if (_slideIn){
			_curPos.y += vy * Time.deltaTime;
			// The logo drops at 3 per second and snaps to 0 once it is below 0.1.
			if (_curPos.y < 0.1){
				_curPos.y = 0.0f;
				_slideIn = false;
			}
			transform.position = _curPos;
		} 
	}
}
