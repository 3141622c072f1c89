/*
 * Full-screen sprite that fades in by 0.05 alpha per frame, about 20 frames. At full opacity it
 * calls cleanUp on the UI given to setUp, then fades out at the same rate and destroys itself. It
 * survives scene loads, and setUp must supply the UI before alpha reaches 1.
 */
using UnityEngine;

public class Transition : MonoBehaviour {
	
	protected SpriteRenderer _sr;
	protected float _alpha;
	protected bool _fadeOut;
	
	private BasicUI _prevUI;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_alpha = 0.0f;
		_sr.color = new Color(1.0f, 1.0f, 1.0f, _alpha);
	}
	
	// Update is called once per frame
	void Update () {
		if (!_fadeOut){
			if (_alpha < 1.0f){
				_alpha += 0.05f;
				_sr.color = new Color(1.0f, 1.0f, 1.0f, _alpha);
			} else{
				_alpha = 1.0f;
				_fadeOut = true;
				//close previous UI after transition finished.
				_prevUI.cleanUp();
			}
		} else {
			if (_alpha > 0.0f){
				_alpha -= 0.05f;
				_sr.color = new Color(1.0f, 1.0f, 1.0f, _alpha);
			} else {
				Destroy(gameObject);
			}
		}
	}
	
	public void setUp(BasicUI prevUI){
		_prevUI = prevUI;
	}
	
}
