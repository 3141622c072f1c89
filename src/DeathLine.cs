using UnityEngine;

/// <summary>
/// Line kept one unit below the bottom edge as the view climbs, so its local y rises with the
/// scroll; enemies under it die, and a live bird touching it is killed.
/// </summary>
public class DeathLine : MonoBehaviour {

	private GameController _gc;
	private Vector3 _curPos;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}

	void Update () {
		_curPos = transform.position;
		_curPos.y = _gc.edgeBtm - 1f;
		transform.position = _curPos;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "PlayerBird") {
			BirdControl bc = other.GetComponent<BirdControl>();
			if (bc.isDead) {
				return;
			}
			Vector3 pos = other.transform.localPosition;
			bc.contactWith(tag, pos);
		}
	}

	public void cleanUp () {
		Destroy(gameObject);
	}
}
