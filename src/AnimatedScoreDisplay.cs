using UnityEngine;

/// <summary>
/// Shows up to three digits, laid out from the left and slid to a target before the digits animate.
/// </summary>
public class AnimatedScoreDisplay : MonoBehaviour {

	public GameObject digitPF;
	private GameObject[] _digits;
	public int numToDisplay;
	private Vector3 _startPos;

	// Sliding in behavior
	private bool _slideIn;
	private Vector3 _target;
	private float _vx;
	private float _vy;
	private float _pause;

	private Vector3 _curPos;
	private float _width;
	private int _digitSortingOrder=-1;
	private float _spacer = 0.02f;

	// Use this for initialization
	void Start () {
		_startPos = transform.localPosition;

		addDigits();
		displayInt(numToDisplay);
	}

	private void addDigits () {
		// Only three digit objects exist, so displayInt throws for numbers with more than three
		// characters, including negatives of three digits.
		_digits = new GameObject[3];

		float digitXLoc = -Mathf.Abs(_spacer);
		for(int i=0; i<_digits.Length; i++){
			Vector3 v3 = new Vector3(digitXLoc, 0f, 0f);

			GameObject digit = Instantiate(digitPF) as GameObject;
			digit.GetComponent<Renderer>().sortingLayerName = GetComponent<Renderer>().sortingLayerName;
			digit.transform.parent = gameObject.transform;
			digit.transform.localPosition = v3;

			// Use the animated font
			digit.GetComponent<NumberFrame>().useAnimationFont = true;

			// Put ref in array
			_digits[i] = digit;

			digitXLoc+=_spacer;

			// Change sprite rendering order so that it overlaps background frame
			if(_digitSortingOrder>=0){
				digit.GetComponent<Renderer>().sortingOrder = _digitSortingOrder;
			}
		}
	}

	public void displayInt (int score) {

		// Break up score into single digits
		string scoreStr = score.ToString();
		int len = scoreStr.Length;

		float offsetAccum = 0f;
		float halfWidth = 0f;
		// Starts at minus one spacer so the total width counts spacers only between digits; two
		// digits 0.1 wide give 0.1+0.1+0.02 = 0.22.
		_width = -_spacer;
		for(int c=0; c<len; c++){
			// Assumes every character is a digit; a minus sign would give a negative value.
			int digit = scoreStr[c] - '0';

			GameObject nf = _digits[c];
			NumberFrame nfScript = nf.GetComponent<NumberFrame>();
			nfScript.show(digit);




			// Use half the current width for back shifting
			_width += nf.GetComponent<Renderer>().bounds.size.x + _spacer;
			halfWidth = nf.GetComponent<Renderer>().bounds.size.x*0.5f;
			offsetAccum += halfWidth;

			// offset last shifted value
			Vector3 localPos = nf.transform.localPosition;
			// Places each digit by its centre: with 0.1-wide digits the centres land at 0.05 and
			// 0.17.
			localPos.x = offsetAccum;
			nf.transform.localPosition = localPos;


			offsetAccum +=_spacer+halfWidth;

		}

		// Now shift the group back to center
		_target.x -= _width*0.5f;

	}

	public void resetDisplay () {
		for(int c=0; c<_digits.Length; c++){
			GameObject digit = _digits[c];
			NumberFrame nfScript = digit.GetComponent<NumberFrame>();
			nfScript.clear();
		}

		Vector3 pos = transform.position;
		// Resets world x, not the local position that slideIn moves.
		pos.x = 0f;
		transform.position = pos;
	}

	public void setDigitSortingLayer (int orderInt) {
		if(_digits==null){
			_digitSortingOrder = orderInt;
			return;
		}
		for(int c=0; c<_digits.Length; c++){
			GameObject digit = _digits[c];
			digit.GetComponent<Renderer>().sortingOrder = orderInt;
		}
	}

	/// <summary>
	/// Only one axis is tested for arrival: a nonzero vx takes priority and vy is then ignored for
	/// stopping.
	/// </summary>
	public void slideIn (float vx, float vy, Vector3 target, float wait) {
		_slideIn = true;
		_target = target;
		_vx = vx;
		_vy = vy;
		_pause = wait;
	}

	public void animateDigits () {
		// Don't play digit animation if number frames are off
		for(int c=0; c<_digits.Length; c++){
			GameObject digit = _digits[c];
			if(digit.GetComponent<Renderer>().enabled){
				digit.GetComponent<NumberFrame>().animate();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The wait counts down before the slide starts; a wait of zero starts moving at once.
		if(_pause>0f){
			_pause-=Time.deltaTime;
			return;
		}
		if(_slideIn){
			_curPos = transform.localPosition;
			_curPos.x += _vx*Time.deltaTime;
			_curPos.y += _vy*Time.deltaTime;

			if(_vx<0f){
				if(_curPos.x<_target.x){
					_curPos.x = _target.x;

					// Stop updating
					_slideIn=false;

					// Play digit animation
					animateDigits();

				}
			}else if(_vx>0f){
				if(_curPos.x>_target.x){
					_curPos.x = _target.x;

					// Stop updating
					_slideIn=false;

					// Play digit animation
					animateDigits();
				}
			}else if(_vy>0f){
				if(_curPos.y>_target.y){
					_curPos.y = _target.y;

					// Stop updating
					_slideIn=false;

					// Play digit animation
					animateDigits();
				}
			}else if(_vy<0f){
				if(_curPos.y<_target.y){
					_curPos.y = _target.y;

					// Stop updating
					_slideIn=false;

					// Play digit animation
					animateDigits();
				}
			}

			transform.localPosition = _curPos;
		}
	}
}
