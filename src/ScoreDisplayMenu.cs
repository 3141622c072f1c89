/*
 * Shows an integer as a row of three child digit sprites, centred on the object's starting x.
 * Start records the start position, builds the digits from digitPF and then draws numToDisplay.
 * displayInt lays the used digits out left to right by their rendered widths, then shifts the
 * parent so the row is centred. setDigitSortingLayer can run before Start; in that case it only
 * stores the order, and addDigits applies it.
 */
using UnityEngine;

public class ScoreDisplayMenu : MonoBehaviour
{
	public GameObject digitPF;
	private GameObject[] _digits;
	public bool useLargeFont;
	
	private Vector3 _startPos;
	
	public int numToDisplay;
	
	private int _digitSortingOrder = -1;//if not set by parent, will not be used
	
	private float _spacer = 0.02f;
	
	void Start()
	{
		_startPos = transform.position;
		addDigits();
		displayInt(numToDisplay);
	}
	
	void addDigits()
	{
		// The row has a fixed three slots, and displayInt uses one slot per character of the
		// number.
		_digits = new GameObject[3];
		float posX = -_spacer;
		for (int i=0; i<_digits.Length; i++)
		{
			Vector3 pos = new Vector3(posX, 0.0f, 0.0f);
			GameObject digit = Instantiate(digitPF) as GameObject;
			// Digits take the parent renderer's sorting layer, so the parent must have a Renderer.
			digit.GetComponent<Renderer>().sortingLayerName = GetComponent<Renderer>().sortingLayerName;
			digit.transform.parent = this.gameObject.transform;
			digit.transform.localPosition = pos;
			digit.GetComponent<NumberFrame>().useLargeFont = useLargeFont;
			_digits[i] = digit;
			posX += _spacer;
			
			// This applies only if setDigitSortingLayer stored an order before Start ran.
			if (_digitSortingOrder >= 0)
			{
				digit.GetComponent<Renderer>().sortingOrder = _digitSortingOrder;
			}
		}
	}
	
	public void displayInt(int score)
	{
		string scoreStr = score.ToString() ;
		int total = scoreStr.Length;
		float posX = 0;
		float halfWidth = 0;
		for(int i=0; i<total; i++)
		{
			int digit = scoreStr[i] - '0';
			GameObject dig = _digits[i];
			NumberFrame nf = dig.GetComponent<NumberFrame>();
			nf.show(digit);
			
			// Each digit is centred half its width past the running x, and x then advances by the
			// other half plus _spacer. For two digits 0.1 wide: the first centre is at 0.05 and x
			// becomes 0.12; the second centre is at 0.17 and x becomes 0.24.
			halfWidth = dig.GetComponent<Renderer>().bounds.size.x * 0.5f;
			posX += halfWidth;
			Vector3 v3 = dig.transform.localPosition;
			v3.x = posX;
			dig.transform.localPosition = v3;
			posX += _spacer + halfWidth;
		}
		
		Vector3 myPos = _startPos;
		// The row width is posX minus the trailing spacer (0.22 in that example), so the parent
		// moves left by half of it (0.11) from its start x.
		myPos.x = _startPos.x + (posX - _spacer) * -0.5f;
		transform.position = myPos;
	}
	
	public void resetDisplay()
	{
		for (int i=0; i<_digits.Length; i++)
		{
			GameObject dig = _digits[i];
			NumberFrame nf = dig.GetComponent<NumberFrame>();
			nf.clear();
		}
		
		Vector3 v3 = transform.position;
		// The parent's world x is reset to 0, not to the recorded start position.
		v3.x = 0.0f;
		transform.position = v3;
	}
	
	public void setDigitSortingLayer(int orderInt)
	{
		//called before initialized, so save the layerInt for use in running startup.
		if (_digits == null)
		{
			_digitSortingOrder = orderInt;
			return;
		}
		
		for (int i=0; i<_digits.Length; i++)
		{
			GameObject dig = _digits[i];
			dig.GetComponent<Renderer>().sortingOrder = orderInt;
		}
	}
}
