/*
 * Places a button at the top-right corner and turns a press-and-release over it into an action
 * chosen by the GameController's current state. The button is hidden while the game is paused, and
 * it ignores input for one second after each click.
 */
using UnityEngine;

public class CogControl : MonoBehaviour {

	private GameController _gc;
	private SpriteRenderer _sr;
	public Sprite up_sprite; 
	public Sprite over_sprite;
	public bool isOver;
	private bool _clickAvail;
	private Vector3 _pos;
	private float _cogCoolDown;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
		_sr = this.GetComponent<Renderer>() as SpriteRenderer;
		_sr.sprite = up_sprite;
		_clickAvail = true;

		// Inset is 70% of the sprite width, so the cog sits that far in from both the right and
		// top edges.
		float inset = (this.GetComponent<Renderer> ().bounds.size.x)*0.7f;
		Vector3 position = new Vector3 (_gc.edgeRight - inset, _gc.edgeTop - inset, 0f);
		this.transform.position = position;
		_pos = position;
	}
	
	// Update is called once per frame
	void Update () {
		if (_gc.isPaused) {
			if (_sr.enabled){
				_sr.enabled = false;
			}
		}else{
			if (!_sr.enabled){
				_sr.enabled = true;
			}
		}

		// While hidden, neither the hover nor the click checks run.
		if (!_sr.enabled){
			return;
		}
			
		// The one-second cooldown set in clickHandler blocks hover and click handling until it
		// runs out.
		if (_cogCoolDown > 0) {
			_cogCoolDown -= Time.deltaTime;
			return;
		}

		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if (vectorIntersect(mousePosition)) {
			if (!isOver){
				_sr.sprite = over_sprite;
				isOver = true;
			}
		}else if (isOver){
			_sr.sprite = up_sprite;
			isOver = false;
		}

		// A press over the button arms it, and a later release fires only if the pointer is still
		// over it; the release branch is not checked on the frame a press begins.
		if(Input.GetMouseButtonDown (0)) {	
			if (isOver){
				_clickAvail = true;
			}
		}else if(isOver && _clickAvail && Input.GetMouseButtonUp (0)){
			_clickAvail = false;
			clickHandler();
		}
	}
	
	/// <summary>
	/// Inclusive test of x and y against the sprite's bounds; z is ignored.
	/// </summary>
	private bool vectorIntersect(Vector3 v3){
		if (v3.x < _sr.bounds.min.x) {
			return false;
		} else if (v3.x > _sr.bounds.max.x) {
			return false;
		} else if (v3.y < _sr.bounds.min.y) {
			return false;
		} else if (v3.y > _sr.bounds.max.y) {
			return false;
		} 
		return true;
	}

	/// <summary>
	/// The GAME_OVER and START_MENU states both open the credits; other states do nothing apart
	/// from the sound.
	/// </summary>
	private void clickHandler(){
		_cogCoolDown = 1f;
		SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1, 1, false, false);
		if (_gc.state == _gc.IN_GAME) {
			_gc.pauseToggle();
		}else if (_gc.state == _gc.START_MENU) {
			_gc.showCredits();
		}else if (_gc.state == _gc.CREDITS) {
			_gc.hideCredits();
		}else if (_gc.state == _gc.SCORES) {
			_gc.hideScores();
		}else if (_gc.state == _gc.GAME_OVER) {
			_gc.showCredits();
		}
	}
}
