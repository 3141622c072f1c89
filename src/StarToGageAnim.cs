/*
 * Flies a star toward the top-left corner, leaving a falling spark at each step. On arrival it
 * adds to the bug count and destroys itself. The star vanishes at once if the bird dies, and it
 * freezes while the game is paused.
 */
using UnityEngine;

public class StarToGageAnim : MonoBehaviour
{

	GameController _gc;
	Vector3 _curPos;
	Vector3 _target;
	float _vx;
	float _vy;
	BirdControl _bc;

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_bc = _gc.GetBird ().GetComponent<BirdControl> ();
		_curPos = transform.position;
		_target = transform.position;
		_target.x = _gc.edgeLeft + 0.15f;
		_target.y = _gc.edgeTop - 0.15f;
		_vx = 0.5f;
		_vy = 0.5f;

		// A star starting right of the origin has its sideways speed reduced by its x, so it turns
		// left sooner.
		if (_curPos.x > 0f) {
			_vx -= _curPos.x;
		}
	}

	void FixedUpdate ()
	{
		if (_bc.isDead) {
			Destroy (gameObject);
			return;
		}
		if (_gc.isPaused) {
			return;
		}

		_curPos = transform.position;


		// Each axis is pulled toward the target, with 0.075 of the gap for x and 0.05 for y. An
		// axis within 0.02 snaps to the target and stops.
		float delX = _curPos.x - _target.x;
		if (Mathf.Abs (delX) < 0.02f) {
			_curPos.x = _target.x;
			_vx = 0f;
		} else {
			_vx += delX * -0.075f;
			_curPos.x += _vx * Time.deltaTime;
		}
		float delY = _target.y - _curPos.y;
		if (Mathf.Abs (delY) < 0.02f) {
			_curPos.y = _target.y;
			_vy = 0f;
		} else {
			_vy += delY * 0.05f;
			_curPos.y += _vy * Time.deltaTime;
		}


		float dis = Utils.distance (_target, _curPos);
		// Within 0.5 the star also blends 20% toward the target and damps its speed. Within 0.05
		// it counts as arrived.
		if (dis < 0.5f) {
			_curPos.x = _curPos.x * 0.8f + _target.x * 0.2f;
			_curPos.y = _curPos.y * 0.8f + _target.y * 0.2f;
			_vx *= 0.95f;
			_vy *= 0.95f;
			if (dis < 0.05f) {
				_gc.addToBugCount ();
				Destroy (gameObject);
			}
		}

		transform.position = _curPos;
		_gc.addFallingSpark (_curPos);

	}


}
