using UnityEngine;

public class HoverBobMovement : MonoBehaviour {

	public int speed = 15;
	Vector3 _startPos;

	float [] _yy;


	// Use this for initialization
	void Start () {
		_startPos = this.transform.localPosition;
		
		_yy = new float[]{.001f,.002f,.002f,.001f,0f,-.001f,-0.002f,-0.002f,-.001f,0f}; 
	}
	
	// Update is called once per frame
	void Update () {
		// The index steps speed times per second over 10 offsets. At 15 one cycle takes about 0.67
		// s.
		int i = (int)(Time.timeSinceLevelLoad * speed);
		i = i % _yy.Length;
		Vector3 tempPos = _startPos;
		tempPos.y = _yy[i] + _startPos.y;
		this.transform.localPosition = tempPos;
	}


}
