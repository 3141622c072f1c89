/*
 * Converts the mouse position to world space each frame and clamps it to the controller's screen
 * edges. mouseDown stays true from the frame the left button goes down until the frame it comes
 * up.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour {

	private GameController _gc;

	public bool mouseDown;
	public Vector3 mousePos;

	private Vector3 _lastMousePos;

	public Vector2 min;
	public Vector2 max;

	// Use this for initialization
	private void Start () {
		_gc = gameObject.GetComponent<GameController>();
		min = new Vector2(_gc.edgeLeft, _gc.edgeBtm);
		max = new Vector2(_gc.edgeRight, _gc.edgeTop);
	}
	
	// Update is called once per frame
	private void Update () {
		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		mousePos.x = Utils.clamp(mousePos.x, min.x, max.x);
		mousePos.y = Utils.clamp(mousePos.y, min.y, max.y);
		
		_lastMousePos = mousePos;
		if (Input.GetMouseButtonDown(0)) {
			mouseDown = true;
		}
		if (Input.GetMouseButtonUp(0)) {
			mouseDown = false;
		}
	}
}
