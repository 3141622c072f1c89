using UnityEngine;

/// <summary>
/// Icon that, once triggered, pops up and sideways, drops off the screen and removes itself.
/// </summary>
public class PopOff : MonoBehaviour {

	private GameController _gc;
	private bool _popped;
	private Vector3 _curPos;
	private float _vx = 0.5f;
	private float _vy = 2f;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}

	public void trigger () {
		_popped = true;
	}

	void Update () {
		if (!_popped) {
			return;
		}
		_curPos = transform.position;
		_vy -= Time.deltaTime * 10f;
		_curPos.x += _vx * Time.deltaTime;
		_curPos.y += _vy * Time.deltaTime;
		transform.position = _curPos;
		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
