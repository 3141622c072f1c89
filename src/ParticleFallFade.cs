/*
 * Moves a sprite particle with its own velocity, per-frame horizontal friction and gravity, fading
 * alpha and optionally shrinking scale each frame. setUp must run before the first Update, since
 * only setUp fetches the renderer that Update reads. A fully faded particle is destroyed, while
 * recycle hides Sparkle or FallingStar objects and adds them back to Generator's lists.
 */
using UnityEngine;

public class ParticleFallFade : MonoBehaviour {

	private SpriteRenderer _sr;

	private float _edgeBtm;

	private float _vx;
	private float _vy;

	private Vector3 _curPos;

	private bool _scaleShrink = false;

	protected float _alpha = 1f;

	private float _friction = 0.98f;
	private float _gravity = 1f;
	// Use this for initialization
	private void Start () {
		Vector3 temp = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		_edgeBtm = temp.y;
	}
	
	public void setUp(Vector3 pos, float vx, float vy, float scale, bool shrink) {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_sr.enabled = true;
		_alpha = 1f;
		_gravity = 1f;
		_friction = 0.98f;
		_sr.color = new Color(1,1,1,_alpha);
        
		transform.position = pos;
		_curPos = pos;
		_vx = vx;
		_vy = vy;

		Vector3 temp = new Vector3(scale, scale, 1);
		transform.localScale = temp;

		_scaleShrink = shrink;
	}

	public void editPhysics(float friction, float gravity){
		_friction = friction;
		_gravity = gravity;
	}
	// Update is called once per frame
	private void Update () {
		// A hidden renderer marks a pooled particle, which then stays frozen until setUp
		// re-enables it.
		if (!_sr.enabled) {
			return;
		}

		_curPos = transform.position;
		_vx *= _friction;
		
		_vy -= Time.deltaTime * _gravity;
		_curPos.x += _vx * Time.deltaTime;
		_curPos.y += _vy * Time.deltaTime;
		transform.position = _curPos;
		
		if (_scaleShrink) {
			Vector3 v3 = transform.localScale;
			float scale = v3.x;
			// Scale shrinks by the same factor as friction, e.g. 0.98 of its size each frame.
			scale *= _friction;
			v3.x = scale;
			v3.y = scale;
			transform.localScale = v3;
		}

		// Alpha starts at 1 and drops by deltaTime, so a particle lasts about one second.
		if (_alpha > 0) {
			_alpha -= Time.deltaTime;
			_sr.color = new Color(1, 1, 1, _alpha);
		}else{
			Destroy(gameObject);
		}
	}

	public void recycle(){
		if (tag == "Sparkle") {
			GetComponent<Renderer>().enabled = false;
			Generator.sparkles.Add(gameObject);
		}else if (tag == "FallingStar") {
			GetComponent<Renderer>().enabled = false;
			Generator.fallingStars.Add(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
}
