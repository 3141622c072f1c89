/*
 * Builds three digit children from digitPF and can lay out a number's digits centred on this
 * object. Start draws numToDisplay and then clears it, so the display begins blank, and positions
 * it near the bottom of the camera view. scaleUpBounce enlarges it, and Update eases the scale
 * back to 1.
 */
using UnityEngine;

public class ScoreDisplayController : MonoBehaviour
{
	GameObject _ball;
	public GameObject digitPF;
	GameObject[] _digits;
	public bool useLargeFont;
	public int numToDisplay;
	float _alpha;
	bool _fadeIn;
	bool _fadeOut;
	Vector3 relativePos;
	float _btmEdge;
	float _numsTotalwidth;
	float _spacer = 0.02f;
	float _scale = 1;
	
	void Start ()
	{
		_alpha = 1;
		addDigits ();
		displayInt (numToDisplay);
		resetDisplay ();

		Vector3 cameraWorldPos = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 0));
		_btmEdge = cameraWorldPos.y;

		Vector3 v3 = transform.position;
		// Equals 0.7 × the bottom edge; a bottom at -5 puts the display at -3.5.
		v3.y = _btmEdge + _btmEdge * -0.3f;
		transform.position = v3;
	}
	
	void addDigits ()
	{
		// Three slots, so displayInt handles numbers of up to three characters; each character of
		// the string takes one slot.
		_digits = new GameObject[3];
		float xPos = -_spacer;
	
		for (int i = 0; i < _digits.Length; i++) {
			Vector3 pos = new Vector3 (xPos, 0, 0);
			GameObject digitGO = Instantiate (digitPF) as GameObject;
			digitGO.transform.parent = gameObject.transform;
			digitGO.transform.localPosition = pos;
			digitGO.GetComponent<NumberFrame> ().useLargeFont = useLargeFont;
			
			SpriteRenderer digitSR = digitGO.GetComponent<Renderer> () as SpriteRenderer;
			digitSR.color = new Color (1, 1, 1, _alpha);
			_digits [i] = digitGO;

			xPos += _spacer;
		}
	}
	
	/// <summary>
	/// Each digit's centre is placed half its width past the previous one plus the spacer, and
	/// _numsTotalwidth accumulates the row width. Two 0.2-wide digits land at 0.1 and 0.32 with a
	/// total of 0.42. Centring then shifts them to -0.11 and 0.11.
	/// </summary>
	public void displayInt (int score)
	{
		string s = score.ToString ();
		int len = s.Length;
		float startX = 0;
		_numsTotalwidth = -_spacer;
	
		for (int i = 0; i < len; i++) {
			int num = s [i] - '0';
			GameObject digitGO = _digits [i];
			NumberFrame nf = digitGO.GetComponent<NumberFrame> ();
			nf.show (num);

			float dWidth = digitGO.GetComponent<Renderer> ().bounds.size.x;
			float hWidth = dWidth * 0.5f;
		
			startX += hWidth;
			_numsTotalwidth += dWidth + _spacer;
		
			Vector3 v3 = digitGO.transform.localPosition;
			v3.x = startX;
			digitGO.transform.localPosition = v3;
		
			startX += _spacer + hWidth;
		}
		centerDigits ();
	}
	
	void centerDigits ()
	{
		float htw = _numsTotalwidth * 0.5f;
	
		// All three slots are shifted, including ones the current number leaves empty.
		for (int i = 0; i < _digits.Length; i++) {
			GameObject digitGO = _digits [i];
			Vector3 v3 = digitGO.transform.localPosition;
			v3.x -= htw;
			digitGO.transform.localPosition = v3;
		}
	}
	
	public void resetDisplay ()
	{
		for (int i = 0; i < _digits.Length; i++) {
			GameObject digitGO = _digits [i];
			NumberFrame nf = digitGO.GetComponent<NumberFrame> ();
			nf.clear ();
		}

		// Only x is reset, keeping the bottom-anchored y.
		Vector3 v3 = transform.position;
		v3.x = 0;
		transform.position = v3;
	}

	void Update ()
	{
		scaleManager ();
	}

	void updateAlpha ()
	{
		for (int i = 0; i < _digits.Length; i++) {
			GameObject digitGO = _digits [i];
			SpriteRenderer digitSR = digitGO.GetComponent<Renderer> () as SpriteRenderer;
			digitSR.color = new Color (1, 1, 1, _alpha);
		}
	}

	public void hideScore ()
	{
		_fadeIn = false;
		_fadeOut = false;
		_alpha = 0;
		updateAlpha ();
	}
	
	public void fadeIn ()
	{
		_fadeIn = true;
		_fadeOut = false;
	}

	public void fadeOut ()
	{
		_fadeOut = true;
		_fadeIn = false;
	}

	public void scaleUpBounce ()
	{
		_scale = 1.3f;
		Vector3 v3 = new Vector3 (_scale, _scale, 1);
		transform.localScale = v3;
	}

	void scaleManager ()
	{
		// Shrinks by 2% per frame and clamps at 1. From 1.3 this takes about 13 frames, so the
		// bounce length depends on frame rate.
		if (_scale > 1) {
			_scale *= 0.98f;
		
			if (_scale < 1) {
				_scale = 1;
			}
		
			Vector3 v3 = new Vector3 (_scale, _scale, 1);
			transform.localScale = v3;
		}
	}
}
