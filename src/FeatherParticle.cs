using UnityEngine;

/// <summary>
/// Feather, leaf or wing that puffs up, drifts sideways, floats down and removes itself below the
/// screen.
/// </summary>
public class FeatherParticle : MonoBehaviour {

	private GameController _gc;
	private Vector3 _curPos;
	private float _vx = 0.3f;
	private float _vy = 0.5f;
	private float _fallSpeed = 0.3f;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}

	public void setDX (int dx) {
		_vx *= dx;
	}

	public void noRise () {
		_vy = 0f;
	}

	public void increaseFallSpeed (float amount) {
		_fallSpeed += amount;
	}

	void Update () {
		_curPos = transform.localPosition;
		// Gravity of 1 per second squared until the fall speed is reached; the drift halves about
		// every 1.4 s.
		if (_vy > -_fallSpeed) {
			_vy -= Time.deltaTime;
		}
		_vx *= 1f - Time.deltaTime*0.5f;
		_curPos.x += _vx * Time.deltaTime;
		_curPos.y += _vy * Time.deltaTime;
		transform.localPosition = _curPos;

		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
