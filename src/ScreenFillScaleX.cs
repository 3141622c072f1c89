using UnityEngine;

public class ScreenFillScaleX : MonoBehaviour {

	private float edgeRight;
	private float edgeLeft;
	private float edgeTop;
	private float edgeBtm;
	// Use this for initialization
	void Start () {// Scale each sprite to fill the window only on the x-axis

		
		//determine screen edges
		getScreenEdges ();
		
		//update scale to fit screen
		SpriteRenderer spr = this.GetComponent<Renderer>() as SpriteRenderer;
		// Width includes the current scale, so this assumes x scale starts at 1; e.g. a 12-unit
		// view over a 4-unit sprite gives 3.
		float widthWorld = this.GetComponent<Renderer>().bounds.size.x;
		
		float cameraViewWorld = edgeRight - edgeLeft;
		float cameraViewScaleXRato = cameraViewWorld / widthWorld;
		// Y scale is forced to 1, so any height scale set in the editor is dropped.
		spr.transform.localScale = new Vector3(cameraViewScaleXRato, 1, 1);
		
		
	}
	
	private void getScreenEdges(){
		
		Vector3 upperRight = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f,1.0f,0.0f));
		edgeRight = upperRight.x;
		edgeTop = upperRight.y;
		
		Vector3 lowerLeft = Camera.main.ViewportToWorldPoint (new Vector3 (0.0f,0.0f,0.0f));
		edgeLeft = lowerLeft.x;
		edgeBtm = lowerLeft.y;

	}

}
