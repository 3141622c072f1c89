using UnityEngine;

/// <summary>
/// Main camera: a hit jolts the view for 0.3 s, a boost jitters it sideways each frame, and it
/// settles back to where it started.
/// </summary>
public class CameraControl : MonoBehaviour {

	private Vector3 _startPos;
	private Vector3 _offset;
	private float _shakeTime;
	private float _shakeLength = 0.3f;

	void Start () {
		_startPos = transform.position;
	}

	public void shakeCamera () {
		_shakeTime = _shakeLength;
	}

	public void shakeX () {
		_offset.x = Utils.randomDistribution(-2, 2, 1) * 0.005f;
	}

	void Update () {
		if (_shakeTime > 0f) {
			_shakeTime -= Time.deltaTime;
			// Up to 0.05 on both axes, shrinking as the shake runs out.
			float amount = 0.01f * _shakeTime / _shakeLength;
			_offset.x = Utils.randomDistribution(-5, 5, 1) * amount;
			_offset.y = Utils.randomDistribution(-5, 5, 1) * amount;
		} else {
			// Loses a fifth of the offset each frame, easing back to the start.
			_offset *= 0.8f;
		}
		transform.position = _startPos + _offset;
	}
}
