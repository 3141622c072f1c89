/*
 * Moves a collectible fairy upward on a wandering path: it reverses horizontally at inset screen
 * limits and bobs vertically around a steady rise. Each frame it drops a fading star at its
 * position and periodically tinkles, louder the nearer the bird is. The first time its position
 * lies within the screen edges, removal past the top is armed. At that moment, on platforms other
 * than web, the controller's continueAvail is set. Touching a living bird passes contact to the
 * bird and destroys the fairy.
 */
using UnityEngine;

public class FairyControl : MonoBehaviour {

	public GameObject FairyImprintPF;
	private int _altCount = 0;
	private GameController _gc;
	private SpriteRenderer _sr;


	private Vector3 _curPos;
	private float _vx; // horiztontal component of the velocity
	private int _dx = 1; // direction

	private float _accelX = 0.02f;
	private float _speedX = 0.7f; // horizontal velocity cap

	private float _vy; // vertical component of the velocity
	private int _dy = 1;
	
	private float _accelY = 0.02f;
	private float _speedY = 0.5f; // vertical velocity cap
	
	private float _xMin;
	private float _xMax;

	private bool _canFallOffTop = false;
	
	private GameObject _bird;
	private BirdControl _bc;
	
	private int _count = 0;
	private float _riseSpeed = 1.2f;
	
	void Awake () {
		_sr = GetComponent<Renderer> () as SpriteRenderer;
	}
	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		// Insets the limits 0.3 from each edge so the fairy turns before reaching the boundary.
		_xMin = _gc.edgeLeft+0.3f;
		_xMax = _gc.edgeRight-0.3f;
		_dx = Utils.randomPosOrNeg();
	}
	
	// Update is called once per frame
	void Update () {
		if (_gc.isPaused) return;
		if (_bird == null) {
			_bird = _gc.GetBird();
			_bc = _bird.GetComponent<BirdControl>();
		}else if (_bird.transform.localPosition.y < _curPos.y) {
			_riseSpeed = 0.8f;
		}
		_curPos = transform.localPosition;
		
		// X HORIZONTAL
		if (_vx > _speedX) {
			_vx = _speedX;
		}else if (_vx < -_speedX) {
			_vx = -_speedX;
		}else{
			_vx +=  _accelX * _dx;
		}
		_curPos.x += _vx * Time.deltaTime; // the time component is to get frame dependant velocity
		
		if (_curPos.x > _xMax) {
			_dx = -1;
		}
		if (_curPos.x < _xMin) {
			_dx = 1;
		}
		
		
		// Y VERTICAL
		if (_vy > _speedY) {
			_vy = _speedY;
			_dy = -1;
		}else if (_vy < -_speedY) {
			_vy = -_speedY;
			_dy = 1;
		}else{
			_vy += _accelY * _dy;
		}
		
		_curPos.y += (_riseSpeed+_vy) * Time.deltaTime;
		
		transform.localPosition = _curPos;
		
		// Applies bottom removal only once the bird is dead.
		if (_bc.isDead) {
			this.offTheBottomDetection();
		}
		
		// Arms top removal only after the fairy has been on screen once. Otherwise, a fairy whose
		// bounds begin above the top edge would be removed before ever appearing.
		if (_canFallOffTop) {
			this.offTheTopDetection ();
		}else{
			if (isOnScreen(this.transform.position)) {
				_canFallOffTop = true;
				
				if (GameSettings.getPlatform() != GameSettings.PlatformTypes.web && !_gc.continueAvail) {
					_gc.continueAvail = true;
				}
				
			}
		}
		
		_gc.addFadingStar(transform.localPosition);
		
		// Resets the counter after it exceeds 30, so the tinkle plays every 31st frame and its
		// rate follows the frame rate.
		_count++;
		if (_count > 30) {
			this.soundTheTinkle();
			_count = 0;
		}
		
	}
	
	private void addImprint () {
		GameObject imprint = Instantiate(FairyImprintPF) as GameObject;
		imprint.transform.parent = _gc.GetMasterTransform();
		imprint.transform.localPosition = _curPos;
		FadeOut fo = imprint.GetComponent<FadeOut>();
		fo.SetSprite(_sr.sprite);
		fo.StartToFade ();

	}
	
	
	private bool isOnScreen (Vector3 pos) {
		if (pos.y > _gc.edgeTop) {
			return false;
		}else if (pos.y < _gc.edgeBtm) {
			return false;
		}else if (pos.x < _gc.edgeLeft) {
			return false;
		}else if (pos.x > _gc.edgeRight) {
			return false;
		}
		return true;
	}
	
	
	// Collected on touch: contactWith gives the continue, and the fairy leaves.
	private void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			if (bc.isDead) {
				return;
			}
			bc.contactWith (tag, transform.localPosition);
			Destroy (this.gameObject);
		}
	}
	
	
	private void offTheBottomDetection() {
		float maxY = GetComponent<Renderer>().bounds.max.y;

		if (maxY < _gc.edgeBtm) {
			Destroy (this.gameObject);
		}
	}
	private void offTheTopDetection() {
		float minY = GetComponent<Renderer>().bounds.min.y;

		if (minY > _gc.edgeTop) {
			Destroy (this.gameObject);
		}
	}
	
	
	private void fidgit () {
		float xIncre = Utils.randomDistribution(-3, 3, 3)*0.005f;
		float yIncre = Utils.randomDistribution(-5, 5, 3)*0.005f;
		_curPos.x += xIncre;
		_curPos.y += yIncre;
	}
	
	
	private void soundTheTinkle () {
		float volume = getVolume ();
		SoundManager.PlaySFX(SoundManager.SFXTypes.tinkle, volume, Utils.varyPitch());
	}
	
	/// <summary>
	/// Halves the vertical gap, so the sound fades over twice the distance used elsewhere: a gap of
	/// 1 gives volume 0.5, and 2 or more is silent.
	/// </summary>
	private float getVolume() {
		if (_bird == null) {
			_bird = _gc.GetBird();
		}
		float volume = 0;
		float yDiff = Mathf.Abs(transform.localPosition.y - _bird.transform.localPosition.y);
		yDiff *= 0.5f;
		if (yDiff < 1) {
			volume = 1-yDiff;
		}
		return volume;
	}
}
