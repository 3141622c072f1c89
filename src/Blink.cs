using UnityEngine;

public class Blink : MonoBehaviour {
	
	public float blinkSpeed = 1f;
	private SpriteRenderer _sr;
	private bool _isVisible;
	private float _t;
	
	// Use this for initialization
	void Start () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_isVisible = true;
		_t = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Toggles after each blinkSpeed seconds; keeping the remainder in _t stops timing drift.
		if(_t>blinkSpeed){
			_isVisible=!_isVisible;
			_t -= blinkSpeed;
			_sr.enabled = _isVisible;
		}else{
			_t += Time.deltaTime;
		}
	}
}
