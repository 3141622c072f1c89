/*
 * Shows a single sprite rotated to the aim angle. Each updateAngle call flashes it to full
 * opacity, and it then fades at 15 per second, so it vanishes within about a fifteenth of a second
 * once the calls stop.
 */
using UnityEngine;

public class DirectionDisplay : MonoBehaviour {

	SpriteRenderer _sr;
	protected float _alpha;
	Vector3 _curPos;
	
	/// <summary>
	/// The renderer is cached here rather than in Start, so updateAlpha also works for callers that
	/// run before this object's Start.
	/// </summary>
	void Awake(){
		_sr = GetComponent<Renderer>() as SpriteRenderer;
	}

	// Use this for initialization
	void Start () {
		_alpha = 0f;
		_sr.color = new Color (1f, 1f, 1f, _alpha);

		_curPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (_alpha > 0f) {
			_alpha -= Time.deltaTime*15f;
			if (_alpha < 0f) {
				_alpha = 0f;
			}
		
			_sr.color = new Color (1f, 1f, 1f, _alpha);
		}


	}

	public void updateAngle(float ang){
		Quaternion q = Quaternion.Euler(new Vector3(0f,0f,ang));
		transform.rotation = q;

		// make it bright
		_alpha = 1f;
		
	}

	public void updateAlpha(float newAlpha){
		if (newAlpha < 0f) {
			newAlpha = 0f;
		}else if(newAlpha > 1f){
			newAlpha = 1f;
		}
		
		if (_alpha != newAlpha) {
			_alpha = newAlpha;
			_sr.color = new Color (1f, 1f, 1f, _alpha);
		}
	}

	/// <summary>
	/// The value is clamped to 0–1 and applied to x and y together; z is kept.
	/// </summary>
	public void updateScale(float s){
		if (s < 0f) {
			s = 0f;
		}else if(s > 1f){
			s = 1f;
		}

		Vector3 curScale = transform.localScale;
		if (curScale.x != s) {
			curScale.x = s;
			curScale.y = s;
			transform.localScale = curScale;
		}
	}

	public void updatePos(Vector3 pos){
		_curPos = transform.position;

		_curPos.x = pos.x;
		_curPos.y = pos.y - 0.1f;

		transform.position = _curPos;
	}

}
