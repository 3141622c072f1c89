/*
 * Builds a row of glyph children for a string, holds it for lifeTime seconds, then fades it over
 * fadeTime seconds and destroys it with its children. displayMessage must build the glyphs before
 * the fade reads _digits. type selects the movement: FADE_OUT stands still, while FADE_UP and
 * FADE_DOWN slide _slideSpeed units per second during the whole life.
 */
using UnityEngine;

public class TextMessage : MonoBehaviour
{
	private Sprite[] _sprites;
	
	public GameObject digitPF;
	private GameObject[] _digits;
	private float _spacer = 0.2f;
	
	public int type;
	/// <summary>
	/// This field is left at its default of 0.
	/// </summary>
	public int FADE_OUT;//not moving
	public int FADE_UP = 1;
	public int FADE_DOWN = 2;
	private float _slideSpeed = 0.25f;
	
	public float lifeTime = 1.0f;
	
	public float fadeTime = 1.0f;
	
	private void addDigits(int total){
		_digits = new GameObject[total];
		// The first slot starts half of total times _spacer to the left. For 5 characters that is
		// -0.5, and the slots sit at -0.5, -0.3, -0.1, 0.1 and 0.3.
		float posX = _spacer * total * -0.5f;
		for (int i=0; i<_digits.Length; i++){
			Vector3 pos = new Vector3(posX, 0.0f, 0.0f);
			GameObject digit = Instantiate(digitPF) as GameObject;
			digit.transform.parent = this.gameObject.transform;
			digit.transform.localPosition = pos;
			_digits[i] = digit;
			posX += _spacer;
		}
	}
	
	public void displayMessage(string txt){
		int total = txt.Length;
		addDigits(total);
		for(int i=0; i<total; i++){
			GameObject digitObject = _digits[i];
			// A space leaves its slot blank.
			if (txt[i]==' '){
				//empty
			} else if (txt[i] >= '0' && txt[i] <= '9'){
				int digit = txt[i] - '0';
				NumberFrame nf = digitObject.GetComponent<NumberFrame>();
				nf.show(digit);
			} else {
				// Letters map from 'a' as 0 onward and are drawn by CharFrame; digits are drawn by
				// NumberFrame.
				int digit = txt[i] - 'a';
				CharFrame cf = digitObject.GetComponent<CharFrame>();
				cf.show(digit);
			}
		}
	}
	
	private void Update(){
		moveManager();
		if (lifeTime > 0){
			lifeTime -= Time.deltaTime;
		} else if (fadeTime <= 0){
			cleanUp();
		} else {
			updateAlpha();
			fadeTime -= Time.deltaTime;
		}
	}
	
	private void moveManager(){
		if (type == FADE_OUT){
			return;
		}
		
		Vector3 curPos = transform.position;
		if (type == FADE_UP){
			curPos.y += _slideSpeed * Time.deltaTime;
		} else if (type == FADE_DOWN){
			curPos.y -= _slideSpeed * Time.deltaTime;
		}
		
		transform.position = curPos;
	}
	
	private void updateAlpha(){
		for(int i=0; i<_digits.Length; i++){
			GameObject digit = _digits[i];
			SpriteRenderer sr = digit.GetComponent<Renderer>() as SpriteRenderer;
			// Alpha equals the remaining fadeTime, so with fadeTime 1 the glyphs go from opaque to
			// clear as it counts down.
			sr.color = new Color(1.0f,1.0f,1.0f,fadeTime);//manually set so we don't have to add more components.
		}
	}
	
	private void cleanUp(){
		for (int i=0; i<_digits.Length; i++){
			GameObject d = _digits[i];
			Destroy(d);
		}
		Destroy(gameObject);
	}
}
