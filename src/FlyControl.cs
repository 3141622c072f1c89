using UnityEngine;

/// <summary>
/// A fly: it hovers where it is put with a small bob or, when horizontal, also flies side to side
/// between the screen edges. The bird eats it on touch, and it leaves once below the screen.
/// </summary>
public class FlyControl : MonoBehaviour {

	public bool horizontal;

	GameController _gc;
	Vector3 _curPos;
	float _startY;
	float _speed = 0.5f;
	int _dx = 1;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_startY = transform.localPosition.y;
		// Like the spiders, a fly right of centre starts heading left.
		if (transform.localPosition.x > 0) {
			_dx = -1;
		}
	}

	void Update () {
		if (_gc.isPaused) return;
		_curPos = transform.localPosition;
		// About 0.02 up and down, one bob every 0.6 s.
		_curPos.y = _startY + Mathf.Sin(Time.timeSinceLevelLoad * 10f) * 0.02f;
		if (horizontal) {
			_curPos.x += _speed * _dx * Time.deltaTime;
			// _dx is set toward the screen, so a fly still past an edge doesn't flip back and forth.
			if (GetComponent<Renderer>().bounds.max.x > _gc.edgeRight) {
				_dx = -1;
			} else if (GetComponent<Renderer>().bounds.min.x < _gc.edgeLeft) {
				_dx = 1;
			}
		}
		transform.localPosition = _curPos;
		offTheBottomDetection();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			if (bc.isDead) {
				return;
			}
			// contactWith shows the impact, wings and star; the fly only has to go.
			bc.contactWith(tag, transform.localPosition);
			Destroy(gameObject);
		}
	}

	void offTheBottomDetection () {
		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
