/*
 * Stretches the sprite at start so its world-space size matches the main camera's visible area on
 * both axes.
 */
using UnityEngine;

public class ScreenFill : MonoBehaviour {

	private float edgeRight;
	private float edgeLeft;
	private float edgeTop;
	private float edgeBtm;
	// Use this for initialization
	void Start () {// Scale each sprite to fill the window

	
		//determine screen edges
		getScreenEdges ();
		
		//update scale to fit screen
		SpriteRenderer spr = this.GetComponent<Renderer>() as SpriteRenderer;
		float widthWorld = this.GetComponent<Renderer>().bounds.size.x;
		float heightWorld = this.GetComponent<Renderer>().bounds.size.y;
		
		float cameraViewWorld = edgeRight - edgeLeft;
		float cameraViewHeight = edgeTop - edgeBtm;
		// Ratio of view size to current world size, e.g. a view 10 wide and a sprite 2.5 wide give
		// 4; it is set as an absolute scale, so it fills the view when the scale starts at 1.
		float cameraViewScaleXRato = cameraViewWorld / widthWorld;
		float cameraViewScaleYRato = cameraViewHeight / heightWorld; 
		spr.transform.localScale = new Vector3(cameraViewScaleXRato, cameraViewScaleYRato, 1);
		
		
	}
	
	/// <summary>
	/// Converts the viewport corners (0,0) and (1,1) to world space to get the four view edges.
	/// </summary>
	private void getScreenEdges(){
		
		Vector3 upperRight = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f,1.0f,0.0f));
		edgeRight = upperRight.x;
		edgeTop = upperRight.y;
		
		Vector3 lowerLeft = Camera.main.ViewportToWorldPoint (new Vector3 (0.0f,0.0f,0.0f));
		edgeLeft = lowerLeft.x;
		edgeBtm = lowerLeft.y;

	}

}
