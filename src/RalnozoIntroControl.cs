/*
 * Plays an intro as a 15 fps sprite flipbook, with sound effects fired on chosen frames. Releasing
 * a click or space skips straight to the Game scene. After the last frame it holds that frame and
 * creates one transition, handing itself over. cleanUp also loads Game.
 */
using UnityEngine;

public class RalnozoIntroControl : BasicUI {
	
	public GameObject transitionPF;
	private GameObject _transition;
	
	private int fps = 15;
	public Sprite[] sprites;
	protected int _index;
	protected int _prevIndex;
	protected float _fGap;
	protected float _t;
	
	protected SpriteRenderer _sr;


	// Use this for initialization
	void Awake () {
		float modelRatio = 1.775f;
		float fWidth = Screen.width;
		float fHeight = Screen.height;
		float rat = fHeight/fWidth;

		// Camera size follows the screen aspect, taken against a model with a height-to-width
		// ratio of 1.775; a wider screen gives a smaller size.
		Camera.main.orthographicSize = 1.87f * (rat/modelRatio);
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_index = 0;
		// _fGap is seconds per frame (1/15 ≈ 0.067), and _t counts down to the next frame.
		_fGap = 1f/fps;
		_t = _fGap;
	}
	
	private void Start () {
		bool flip = false;
		_t -= Time.deltaTime;
		while (_t < 0) {
			_t += _fGap;
			_index++;	
			flip = true;
		}
		// Start destroys the object if the first step already runs past the last sprite.
		if (_index >= sprites.Length) {
			_index = 0;
			Destroy(gameObject);
		}
		if (flip) {
			_sr.sprite = sprites[_index];
		}
	}
	private void Update () {
		if (Input.GetMouseButtonUp(0) || Input.GetKeyUp("space")) 
		{
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			Application.LoadLevel("Game");
			return;
		}
		bool flip = false;
		_t -= Time.deltaTime;
		// A long frame can advance several flipbook frames, e.g. a 0.15 s step from _t 0.067
		// advances two.
		while (_t < 0) {
			_t += _fGap;
			_index++;	
			flip = true;
		}
		if (_index >= sprites.Length) {
			// The index is pinned to the last frame so it stays visible while the transition runs.
			_index = sprites.Length-1;
			if (_transition == null) {
				addTransition();
			}
			return;
		}
		if (flip) {
			_sr.sprite = sprites[_index];
			sfxManager();
		}
		_prevIndex = _index;
	}
	
	private void sfxManager(){
		// Sounds are keyed to frame indices, so changing the sprite list shifts when they play.
		if (_index == 8) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.stretch, 1f, 1f, false, false);
		}else if (_index == 24) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.boing, 1f, 1f, false, false);
		}else if (_index == 32) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.stone_impact, 1f, 1f, false, false);
		}else if (_index == 48) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.whoosh, 1f, 1f, false, false);
		}else if (_index == 51) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.wobble, 1f, 1f, false, false);
		}else if (_index == 68) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.ralnozo, 1f, 1f, false, false);
		}
	}
	
	private void addTransition(){
		_transition = Instantiate(transitionPF) as GameObject;
		_transition.GetComponent<Transition>().setUp(this);
	}
	
	override public void cleanUp(){
		Application.LoadLevel("Game");
	}
}
