/*
 * A falling star that takes its starting velocity from SetVels. It then falls under gravity 1
 * while its horizontal speed decays. It is destroyed once it drops below the bottom edge.
 */
using UnityEngine;

public class StarFalling : MonoBehaviour
{
	GameController _gc;
	SpriteRenderer _sr;
	Vector3 _curPos;
	float _vx;
	float _vy;

	void Start ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_curPos = transform.position;
	}

	public void SetVels (float vx, float vy)
	{
		_vx = vx;
		_vy = vy;
		_curPos.x += _vx;
		_curPos.y += _vy;
	}

	void Update ()
	{
		_curPos = transform.position;
		// Each second the horizontal speed loses a fraction equal to the frame time.
		_vx *= 1.0f - Time.deltaTime;
		_vy -= Time.deltaTime;
		_curPos.x += _vx * Time.deltaTime;
		_curPos.y += _vy * Time.deltaTime;
		transform.position = _curPos;

		offTheBottomDetection ();
	}

	void offTheBottomDetection ()
	{		
		float top = GetComponent<Renderer> ().bounds.max.y;
		if (top < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}
}	
