/*
 * Moves an object toward random points in a ring around (0, 1), easing in after a half-second
 * delay and picking a new point on arrival, with targets held inside limits derived from the
 * GameController's screen edges.
 */
using UnityEngine;


public class BeetleFly : MonoBehaviour
{
	GameController _gc;
	float _flutterDist = 1.5f;
	private Vector3 _curPos;
	Vector3 _centerpoint;
	Vector2 _targetPoint;
	float _wait;

	// Use this for initialization
	void Start ()
	{
		_gc = GameObject.FindWithTag("GameController").GetComponent <GameController>();
		_centerpoint = new Vector3 (0, 0.5f, 0);
		_targetPoint = flutter(0.5f, 1f);
		_targetPoint = _gc.clampToScreenV2(_targetPoint);
		
		_curPos = transform.position;

		_wait = 0.5f;

		minLimits = new Vector2(_gc.edgeLeft+0.2f, 0);
		maxLimits = new Vector2(_gc.edgeRight-0.2f, 1.2f);

		Vector3 par = transform.localScale;
		par.x = 0.75f;
		par.y = 0.75f;
		transform.localScale = par;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_wait > 0f) {
			_wait -= Time.deltaTime;
			return;
		}

		float dist = Utils.distance(new Vector2(_curPos.x, _curPos.y), _targetPoint);
		if (dist < 0.01f) {
			_targetPoint = clampV2(flutter(0.5f, 1f));
		}

		// Targets stay at height 0.5 or above, which is tighter than the y of 0 in minLimits.
		if (_targetPoint.y < 0.5f) {
			_targetPoint.y = 0.5f;
		}

		// Each frame covers 5% of the remaining gap, e.g. moving from x 0 toward 1 gives 0.05,
		// then 0.0975, so speed depends on frame rate.
		Vector2 v2 = new Vector2 (_targetPoint.x * 0.05f + _curPos.x * 0.95f, _targetPoint.y * 0.05f + _curPos.y * 0.95f);
		_curPos.x = v2.x;
		_curPos.y = v2.y;

		transform.position = _curPos;
	}


	Vector2 flutter(float min, float max) {
		Vector2 v2 = Utils.randomPointWithinDonut (new Vector2 (0f, 1f), min, max);
		return v2;
	}

	Vector2 minLimits;
	Vector2 maxLimits;


	public Vector2 clampV2(Vector2 v2) {
		if (v2.x > maxLimits.x) {v2.x = maxLimits.x;}
		if (v2.x < minLimits.x) {v2.x = minLimits.x;}
		if (v2.y > maxLimits.y) {v2.y = maxLimits.y;}
		if (v2.y < minLimits.y) {v2.y = minLimits.y;}
		return v2;
	}

}
