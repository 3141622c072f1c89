/*
 * Applies a sorting layer name and order to the object's MeshRenderer on Awake, and again whenever
 * updateSortingOrder supplies new values, keeping the public fields in step.
 */
using UnityEngine;

public class SortingLayerExposer : MonoBehaviour {
	
	public string 	sortingName = "GUI";
	public int 		sortingOrder = 9;

	
	void Awake (){
		
		gameObject.GetComponent<MeshRenderer>().sortingLayerName = sortingName;
		gameObject.GetComponent<MeshRenderer>().sortingOrder= sortingOrder;
	}
	
	
	public void updateSortingOrder(string layerName, int sortOrder){
		
		sortingName = layerName;
		sortingOrder = sortOrder;
		
		gameObject.GetComponent<MeshRenderer>().sortingLayerName = sortingName;
		gameObject.GetComponent<MeshRenderer>().sortingOrder= sortingOrder;
		
	}
	
}
