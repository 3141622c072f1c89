/*
 * Moves a platform against the FingerBlock object, captured in Start. Each input adds a tenth of
 * the platform's X offset from the block to its velocity. Each frame its Y moves halfway toward a
 * point on an arc around the block, whose radius is their starting vertical gap.
 */
using UnityEngine;

public class PlatformControl : MonoBehaviour {

	private GameObject _pb;

	private float maxVX;
	private float maxDX;

	private float _vx;
	private float _vy;

	private float _dist;
	
	private Vector3 _curPos;
	// Use this for initialization
	private void Start () {
		_pb = GameObject.FindWithTag("FingerBlock");
		_dist = _pb.transform.position.y - transform.position.y;
		_vx = 0;
		_vy = 0;
		maxVX = 0.75f;
		maxDX = 0.75f;
	}
	
	private void Update () {
		_curPos = transform.position;
		_curPos.x += _vx * Time.deltaTime;

		float yH = _curPos.y;
		float yM = yMovement();
		
		_curPos.y = (yH * 0.5f) + (yM * 0.5f);

		transform.position = _curPos;
	}
	
	public void playerBlockInput(Vector3 pbPos){
		float dx = _curPos.x - pbPos.x;
		// The offset is clamped to ±0.75 only when it has the same sign as the velocity, e.g. vx
		// 0.5 and dx 2 give 0.5 + 0.075 = 0.575.
		if (_vx * dx > 0) {
			dx = clampDX(dx);
		}
		_vx = clampVX();
		_vx += dx * 0.1f;
	}
	
	private float clampDX(float dx){
		UnityEngine.Debug.Log("clamp dx " + dx);
		if (Mathf.Abs(dx) > maxDX) {
			if (dx > 0) {
				return maxDX;
			}else{
				return -maxDX;
			}
		}else{
			return dx;
		}
	}
	
	private float clampVX(){
		if (Mathf.Abs(_vx) > maxVX) {
			if (_vx > 0) return maxVX;
			else return -maxVX;
		}else{
			return _vx;
		}
	}
	
	private float yMovement(){
		Vector2 v2 = new Vector2(transform.position.x, transform.position.y);
		Vector2 pbV2 = new Vector2(_pb.transform.position.x, _pb.transform.position.y);
		float rot = Utils.degrees(v2, pbV2);
		float yv = pbV2.y + (Mathf.Sin(Utils.degreesToRads(rot)) * _dist);
		return yv;
	}
}
