/*
 * Sets up the name-entry panel. It creates the name text as a child one sorting order above the
 * panel, and adds a submit button named BasicButton.SUBMIT_SCORE. ScoresScreen writes the typed
 * name into nameTxt each frame once this Start has run.
 */
using UnityEngine;

public class SubmitController : MonoBehaviour {
	public GameObject submitBtnPF;
	private GameObject _submitBtn;
	
	public GameObject inputTxtPF;
	public GameObject nameTxt;
	// Use this for initialization
	void Start () {
		nameTxt = Instantiate(inputTxtPF) as GameObject;
		nameTxt.transform.parent = gameObject.transform;
		nameTxt.transform.localPosition = new Vector3(-0.38f, 0.1f, 0f);
		nameTxt.GetComponent<SortingLayerExposer>().updateSortingOrder(GetComponent<Renderer>().sortingLayerName, GetComponent<Renderer>().sortingOrder + 1);
		
		addButton();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void addButton(){
		_submitBtn = Instantiate(submitBtnPF) as GameObject;
		_submitBtn.transform.parent = gameObject.transform;
		_submitBtn.transform.localPosition = new Vector3(0.555f, 0f ,0f);
		_submitBtn.name = BasicButton.SUBMIT_SCORE;
	}
}
