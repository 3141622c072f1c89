/*
 * Bobs an object up and down around its starting local position by stepping through a fixed table
 * of small vertical offsets over time.
 */
using UnityEngine;

public class HoverBobMovement : MonoBehaviour {

	public int speed = 15;
	Vector3 _startPos;

	float [] _bobOffsets;


	// Use this for initialization
	void Start () {
		_startPos = this.transform.localPosition;
		
		_bobOffsets = new float[]{.001f,.002f,.002f,.001f,0f,-.001f,-0.002f,-0.002f,-.001f,0f}; 
	}
	
	// Update is called once per frame
	void Update () {
		// The step index is whole ticks of level time times speed, wrapped to 10, e.g. at 1 s with
		// speed 15 it is 15 % 10 = 5, giving -0.001.
		int i = (int)(Time.timeSinceLevelLoad * speed);
		i = i % _bobOffsets.Length;
		Vector3 tempPos = _startPos;
		tempPos.y = _bobOffsets[i] + _startPos.y;
		this.transform.localPosition = tempPos;
	}


}
