/*
 * Fades a boost overlay in, and spawns stars at the bird while GameController.boostBird stays set.
 * Once boost ends, it fades out and destroys itself.
 */
using UnityEngine;

public class BoostDisplay : MonoBehaviour {
	GameController _gc;
	GameObject _bird;
	
	public Sprite[] sprites;
	public bool oneShot;
	
	public int fps = 20;
	protected int _index;
	protected float _fGap;
	protected float _t;
	
	protected SpriteRenderer _sr;
	
	protected float _alpha;
	protected bool _fadeIn;
	protected bool _fadeOut;

	protected int _starMod;
	
	void Awake(){
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_index = 0;
		_fGap = 1f / fps;
		_t = _fGap;
	}
	
	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		_bird = _gc.GetBird();

		_fadeIn = true;
		_alpha = 0f;
		_sr.color = new Color(1f,1f,1f,_alpha);
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha moves 0.02 per rendered frame, so a full fade takes about 50 frames.
		if(_fadeIn){
			if(_alpha < 1f){
				_alpha += 0.02f;
			}else{
				_fadeIn = false;
			}
			_sr.color =  new Color(1f,1f,1f,_alpha);
		}else if(_fadeOut){
			if(_alpha > 0f){
				_alpha -= 0.02f;
			}else{
				Destroy(gameObject);
			}
			_sr.color =  new Color(1f,1f,1f,_alpha);
		}
		if(!_gc.boostBird){
			if(!_fadeOut){
				_fadeOut = true;
			}
			return;
		}

		// A star is added every fifth Update while boosting.
		_starMod++;
		if(_starMod % 5 == 0){
			_gc.addStarAnim(_bird.transform.position);
		}
	}
}
