/*
 * Moves a crawler along a two-segment path from a left point, through the player's grab point, to
 * a right point, and drops it when the player takes off close to it. setUp must run before Update.
 * It stores the player, the two end points and the shared rope list, and picks a random starting
 * side. Each Update first crawls or falls, then, while crawling, lets the ropes correct the y
 * position. It destroys the object once its bounds pass the left, right or bottom edge.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeCrawler : BasicObject
{
	GameController _gc;

	public int state;
	public int FALL = 1;
	/// <summary>
	/// CRAWL is left at zero, which is also the default of state, so a new crawler starts out
	/// crawling.
	/// </summary>
	public int CRAWL;

	PlayerControl _pc;
	Vector3 _grabPoint;
	Vector3 _leftPoint;
	Vector3 _rightPoint;

	float _dx = 0.2f;
	float _dy = 1.0f;

	List<GameObject> _ropes = new List<GameObject> ();

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
	}

	public void setUp (PlayerControl pc, Vector3 leftPoint, Vector3 rightPoint, List<GameObject> ropes)
	{
		_ropes = ropes;
		_pc = pc;
		_leftPoint = leftPoint;
		_rightPoint = rightPoint;

		Vector3 pos = transform.position;
		// On a negative roll the crawler starts past the right point, offset by 45% of its sprite
		// width. It also reverses _dx and mirrors the sprite, so it crawls leftwards.
		int roll = Utils.randomPosOrNeg ();
		if (roll < 0) {
			pos.x = _rightPoint.x + GetComponent<Renderer> ().bounds.size.x * 0.45f;
			_dx *= -1f;
			transform.position = pos;
			scaleX (-1f);
		} else {
			pos.x -= GetComponent<Renderer> ().bounds.size.x * 0.45f;
			transform.position = pos;
		}
	}

	void Update ()
	{
		if (_gc.isPaused) {
			return;
		}

		Vector3 pos = transform.position;

		_grabPoint = _pc.getGrabPoint ();
		// An upward speed above 5 counts as take-off. Only a crawler within 0.22 in x of the grab
		// point is switched to falling.
		if (_pc.GetVY () > 5.0f) {	//when taking off
			float delX = Mathf.Abs (pos.x - _grabPoint.x);
			if (delX < 0.22f) {
				state = FALL;
			}
		}

		if (state == FALL) {
			pos = fallMovement (pos);
		} else if (state == CRAWL) {
			pos = crawlMovement (pos);
		}


		// While crawling, each live rope overrides y when pos.x lies within its bounds, so with
		// overlapping ropes the last one in the list wins.
		for (int i = 0; state == CRAWL && i < _ropes.Count; i++) {
			GameObject r = _ropes [i];
			if (r != null) {
				pos = r.GetComponent<RopeDisplay> ().yFromX (pos);
			}
		}



		transform.position = pos;

		if (GetComponent<Renderer> ().bounds.min.x > _gc.edgeRight) {
			Destroy (gameObject);
		} else if (GetComponent<Renderer> ().bounds.max.x < _gc.edgeLeft) {
			Destroy (gameObject);
		} else if (GetComponent<Renderer> ().bounds.max.y < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}

	Vector3 crawlMovement (Vector3 pos)
	{
		pos.x += _dx * Time.deltaTime;

		float deg;
		float xScale;
		float yScale;
		float prog;

		// The y is linear along the segment on the crawler's side of the grab point. For example,
		// left (-2, 0), grab (0, -1) and pos.x -1 give prog 0.5 and y -0.5.
		if (pos.x < _grabPoint.x) {
			deg = Utils.degrees (new Vector2 (_leftPoint.x * 2f, _leftPoint.y), new Vector2 (_grabPoint.x, _grabPoint.y));
			xScale = _grabPoint.x - _leftPoint.x;
			yScale = _grabPoint.y - _leftPoint.y;
			prog = (pos.x - _leftPoint.x) / xScale;
			pos.y = _leftPoint.y + yScale * prog;
		} else {
			deg = Utils.degrees (new Vector2 (_grabPoint.x, _grabPoint.y), new Vector2 (_rightPoint.x * 2f, _rightPoint.y));
			xScale = _rightPoint.x - _grabPoint.x;
			yScale = _rightPoint.y - _grabPoint.y;
			prog = (pos.x - _grabPoint.x) / xScale;
			pos.y = _grabPoint.y + yScale * prog;
		}

		Quaternion rot = gameObject.transform.rotation;
		rot.z = Utils.degreesToRads (deg);
		transform.rotation = rot;

		return pos;
	}

	Vector3 fallMovement (Vector3 pos)
	{
		// The fall speed starts at 1 and grows by 1 per second, so the drop accelerates. The
		// rotation keeps turning while it falls.
		_dy += Time.deltaTime;
		pos.y -= _dy * Time.deltaTime;

		Quaternion rot = gameObject.transform.rotation;
		rot.z += Time.deltaTime;
		transform.rotation = rot;

		return pos;
	}


}
