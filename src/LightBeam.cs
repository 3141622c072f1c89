/*
 * Picks a random sprite for a background beam and scrolls it at a fraction of the controller's Y
 * adjustment, giving a parallax lag. It destroys itself once its top falls below the controller's
 * bottom edge.
 */
using UnityEngine;

public class LightBeam : MonoBehaviour {

	private GameController _gc;

	private SpriteRenderer _sr;
	public Sprite[] sprites;

	private Vector3 _curPos;
	private float _startYadjust;
	private float _startY;

	private float paralax = 0.5f;

	// Use this for initialization
	private void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		int rand = Utils.randomDistribution(0, sprites.Length-1, 1);
		_sr.sprite = sprites[rand];

		_curPos = transform.position;
		_startY = _curPos.y;
		_startYadjust = _gc.GetYadjust();

		// This overrides the 0.5 field value.
		paralax = 0.4f;
	}
	
	private void Update () {
		_curPos = transform.position;
		float dYadj = _startYadjust - _gc.GetYadjust();
		// The beam moves by the change since Start, e.g. if GetYadjust rose by 2, dYadj is -2 and
		// y becomes startY + 0.8.
		_curPos.y = _startY - (dYadj*paralax);
		transform.position = _curPos;
		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
