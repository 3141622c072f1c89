/*
 * At start, aligns the rendered right edge with the main camera's right view edge.
 */
using UnityEngine;

public class PositionRight : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector3 viewEdge = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f,.0f,0));
		Vector3 pos = this.transform.position;
		// Negative when the pivot sits left of the right edge, so the pivot lands inside the view.
		float pivotOffset = pos.x - GetComponent<Renderer> ().bounds.max.x;
		pos.x = viewEdge.x+pivotOffset;
		this.transform.position = pos;
	}
}
