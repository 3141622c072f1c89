using UnityEngine;


/// <summary>
/// The dist fields are plain public values; nothing here fills them in.
/// </summary>
public class BasicObject : MonoBehaviour
{
	public int id;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public float distLeft;
	public float distRight;
	public float distTop;
	public float distBtm;

	/// <summary>
	/// Sets one axis of localScale, leaving the other two untouched.
	/// </summary>
	public void scaleX(float val) {
		Vector3 par = transform.localScale;
		par.x = val;
		transform.localScale = par;
	}

	public void scaleY(float val) {
		Vector3 par = transform.localScale;
		par.y = val;
		transform.localScale = par;
	}

}
