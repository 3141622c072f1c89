/*
 * At start, aligns the rendered left edge with the main camera's left view edge.
 */
using UnityEngine;

public class PositionLeft : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector3 viewEdge = Camera.main.ViewportToWorldPoint (new Vector3 (.0f,.0f,0));
		Vector3 pos = this.transform.position;
		// Gap from the pivot to the left edge; e.g. pivot x 2 and min.x 1 give 1.
		float pivotOffset = pos.x - GetComponent<Renderer> ().bounds.min.x;
		pos.x = viewEdge.x+pivotOffset;
		this.transform.position = pos;
	}
}
