/*
 * A falling rubbish obstacle. It picks a random sprite, then for two seconds holds its place
 * relative to the controller's y adjustment, and after that falls with gravity. Below the bottom
 * edge it clears the controller's rubbishInPlay flag and destroys itself. On touching a bird that
 * is neither dead nor invincible, it passes its tag and the bird's position to contactWith.
 */
using UnityEngine;

public class RubbishObstical : MonoBehaviour
{
	GameController _gc;
	protected SpriteRenderer _sr;
	public Sprite[] sprites;
	Vector3 _curPos;
	float _vy;
	float _maxVY = -4.0f;
	float _accelY = 2.5f;
	float _startY;
	float _startYadjust;
	float _preStartWait;

	void Awake ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;
	}

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_preStartWait = 2.0f;
		_startY = transform.localPosition.y;
		_startYadjust = _gc.GetYadjust ();
		int sIndex = Utils.randomDistribution (0, sprites.Length - 1, 1);
		_sr.sprite = sprites [sIndex];
	}


	void Update ()
	{
		if (_preStartWait > 0f) {
			_preStartWait -= Time.deltaTime;
			_curPos = transform.localPosition;
			// While waiting, y is the starting y plus the change in adjustment since Start, so the
			// rubbish keeps its offset as the adjustment shifts.
			float delta = _startYadjust - _gc.GetYadjust ();
			_curPos.y = _startY + delta;
			transform.localPosition = _curPos;
			return;	
		}

		_curPos = transform.localPosition;

		// The speed falls by 2.5 per second and is clamped at -4, so after the wait the rubbish
		// reaches its top speed in 1.6 seconds.
		if (_vy > _maxVY) {
			_vy -= Time.deltaTime * _accelY;
		}
		if (_vy < _maxVY) {
			_vy = _maxVY;
		}

		_curPos.y += _vy * Time.deltaTime;
		transform.localPosition = _curPos;

		if (GetComponent<Renderer> ().bounds.max.y < _gc.edgeBtm) {
			_gc.rubbishInPlay = false;
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl> ();
			if (bc.isDead || bc.invincible) {
				return;
			}
			Debug.Log ("detecting " + other.tag);
			Vector3 pos = other.transform.localPosition;
			bc.contactWith (tag, pos);
		}
	}
}
