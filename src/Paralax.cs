using UnityEngine;

/// <summary>
/// Moves with the view's scroll at the paralax rate and removes itself below the screen.
/// </summary>
public class Paralax : MonoBehaviour {

	private GameController _gc;

	private Vector3 _curPos;
	private float _startYadjust;
	private float _startY;

	private float _paralax = 1f;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_startY = transform.position.y;
		_startYadjust = _gc.GetYadjust();
	}

	public void setParalax (float factor) {
		_paralax = factor;
	}

	void Update () {
		_curPos = transform.position;
		float dYadj = _startYadjust - _gc.GetYadjust();
		_curPos.y = _startY - (dYadj*_paralax);
		transform.position = _curPos;
		if (GetComponent<Renderer>().bounds.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
