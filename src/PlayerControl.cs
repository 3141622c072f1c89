/*
 * Turns a pointer drag into a launch of the controller's bird. While held, the press point and
 * current point give an angle and a 0..1 distance, which drive the arc display, the bird's head
 * tilt and springForceX/Y. On release, the bird fires only if it is grounded, alive and pulled far
 * enough. When not grabbed, the grab point springs back toward startY. Pausing or leaving IN_GAME
 * resets all drag state.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	public GameObject DisplayUIPF;
	private GameObject _displayUI;
	
	private DirectionArchDisplay _dd;

	private GameObject _bird;
	private BirdControl _bc;

	private GameController _gc;
	private PlayerInput _pi;
	private CogControl _cc;

	private SpriteRenderer _sr;
	private float _sprite_width;

	public float springForceX;
	public float springForceY;

	private bool _grabbed = false;

	private Vector3 _grabPoint;
	private Vector3 _startPoint;
	private Vector3 _releasePoint;

	private float  _vx;
	private float _vy;

	private float _spring = 4f;
	private float _elastic = 0.92f;

	private float _pullLimitY = 1.4f;
	
	// Use this for initialization
	private void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_pi = GameObject.FindWithTag("GameController").GetComponent<PlayerInput>();
		_cc = GameObject.FindWithTag("Cog").GetComponent<CogControl>();
		_vx = 0;
		_vy = 0;
		_grabPoint = new Vector3(0, _gc.startY, 0);
		addUI();
	}

	private void addUI(){
		// This guard keeps Start from creating a second display.
		if (_displayUI != null) return;
		_displayUI = Instantiate(DisplayUIPF) as GameObject;
		_displayUI.transform.parent = _gc.GetMasterTransform();
		_displayUI.transform.localPosition = transform.position;
		_dd = _displayUI.GetComponent<DirectionArchDisplay>();
	}

	public Vector3 getGrabPoint(){
		return _grabPoint;
	}

	private void getBird(){
		_bird = _gc.GetBird();
		if (_bird != null){
			_bc = _bird.GetComponent<BirdControl>();
		}
	}

	// Update is called once per frame
	private void Update () {
		if (_gc.isPaused || _gc.state != _gc.IN_GAME){
			_vx = 0;
			_vy = 0;
			_grabbed = false;
			_startPoint = new Vector3();
			_releasePoint = new Vector3();
			_grabPoint = new Vector3();
			return;
		}
		
		if (_bird == null) getBird();
		inputManager();
		movementManager();

		// The bird's collider is switched on only once its bottom edge rises above the grab point.
		if (_bird.GetComponent<Renderer>().bounds.min.y > _grabPoint.y) {
			_bird.GetComponent<Collider2D>().enabled = true;
		}
	}

	private void movementManager(){
		Vector3 temp = _grabPoint;
		if (_grabbed) {

			_grabPoint.x = (temp.x * 0.95f) + (_pi.mousePos.x * 0.05f);
			_grabPoint.y = (temp.y * 0.95f) + (_pi.mousePos.y * 0.05f);
		}else {
			// Velocity gains a pull of 4 times the offset from startY and is damped by 0.92 each
			// frame, e.g. 1 unit above gives vy = (vy - 4) * 0.92. X decays toward 0 at about 1.84
			// of its value per second.
			float dy = (temp.y - _gc.startY) * _spring;

			_vy -= dy;
			_vy *= _elastic;

			temp.y += _vy * Time.deltaTime;

			float dx = temp.x * _elastic;
			temp.x -= dx * (Time.deltaTime*2);
			_grabPoint = temp;
		}
	}

	public float GetVX(){
		return _vx;
	}
	
	public float GetVY(){
		return _vy;
	}

	public bool GetGrabbed(){
		return _grabbed;
	}

	private void fireBird(){
		if (!_bc.onGround || _bc.isDead) {
			return;
		}
		// A pull with almost no upward component never fires.
		if (springForceY < 0.02f) {
			return;
		}
		float launchScale = 5.5f;
		float xV = springForceX * launchScale;
		float yV = springForceY * launchScale;

		// Pulls under 0.2 vertically and 0.1 horizontally are also ignored.
		if (Mathf.Abs(springForceY) < 0.2f && Mathf.Abs(springForceX) < 0.1f) {
			return;
		}
		_bc.springVels(xV, yV);
	}

	private void inputManager(){
		if (_cc.isOver || _gc.state != _gc.IN_GAME || _gc.boostBird) {
			_grabbed = false;
			return;
		}

		// The press point is recorded only on the first held frame, so the drag is measured from
		// where the press began.
		if (_pi.mouseDown) {
			if (!_grabbed) {
				_startPoint = _pi.mousePos;
				_grabbed = true;
			}

			if (_grabbed)  {
				_grabPoint = _pi.mousePos;
			}
		}

		if (_grabbed) {
			float angle = Utils.degrees(new Vector2(_grabPoint.x, _grabPoint.y), new Vector2(_startPoint.x, _startPoint.y));
			
			float distance = Utils.distance(_startPoint, _grabPoint);
			// Doubling before clamping means a drag of 0.5 units already reaches full strength,
			// e.g. 0.3 gives 0.6.
			distance *= 2f;
			distance = Utils.clamp(distance, 0, 1);

			_dd.updateDisplay(angle, distance);
			// White dots are shown only for angles strictly between 1 and 169. Any other angle
			// hides them.
			if (angle > 1 && angle < 169) {
				_dd.updateAlpha(distance);
			}else {
				_dd.hideWhiteDots();
			}
			_dd.updatePos(_bird.transform.position);
		
			_bc.headTilt(angle);
		
			calculateForce(angle, distance);

			// The release is handled on the first frame mouseDown is false while still grabbed,
			// using the force computed this frame.
			if (!_pi.mouseDown) {
				_releasePoint = _grabPoint;
				fireBird();
				
				_grabbed = false;
			}	
		}else{
			springForceX = 0;
			springForceY = 0;
		}
	}

	private void calculateForce(float ang, float dist){
		Vector2 temp = Utils.vectorFromAngle(ang, dist);
		springForceX = temp.x;
		springForceY = temp.y;
	}

	private bool birdIntersect(Vector3 v3){
		float dist = Utils.distance(v3, _bird.transform.position);
		if (dist > 0.3f) return false;
		return true;
	}
}
