using UnityEngine;

/// <summary>
/// A button that only fires on release over it once activated, and can play a clicked animation
/// once.
/// </summary>
public class ButtonAnimated : BasicButton {
	
	public Sprite[] clickedSprites;
	private int fps = 15;
	public bool animComplete;
	
	private float _fGap;
	private float _t;
	private int _index;
	private bool _animate;

	private int _prev=-1;

	/// <summary>
	/// Fields are set in the constructor because the empty Awake and Start here do not set them.
	/// </summary>
	public ButtonAnimated () {
		animComplete = false;
		_animate = false;
		_index = 0;
		_fGap = 1f/fps;
		_t = 0f;
	}

	void Awake () {
	}
	
	public void activateButton () {
		// Clicks do nothing until this is called, and one click turns them off again.
		_clickAvail = true;
	}
	
	// Update is called once per frame
	void Update () {
		/*
		 * 	Make sure we don't animate away the black cover, so skip the usual update calls
		 */
		if(_gc.state==_gc.SCORES || _gc.state==_gc.CREDITS || dormant){return;}
		
		// Press space on title screen to start
		if( (_type==PLAY) && (Input.GetKeyDown("space")) && (_gc.state!=_gc.CREDITS) && (_clickAvail)){
			clickHandler();
		}

		Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(vectorIntersect(v3)){
			_isOver = true;
		}else{
			_isOver = false;
		}


		// Only handle up events for this button type
		if(Input.GetMouseButtonUp(0) && _gc.state!=_gc.CREDITS && _isOver && _clickAvail){
			// Mouse must have fired while deployed on button
			
			// Hide over sprite
			_isOver = false;
			
			// Handle any follow up behavior
			clickHandler();
			_clickAvail = false;
		}
		
		if(_animate){
			_t -= Time.deltaTime;
			while(_t<0f){
				_t += _fGap;
				_index ++;
			}
			
			// Plays once: ending the run resets to the first sprite and sets animComplete.
			if(_index>=clickedSprites.Length){
				_index = 0;
				animComplete = true;
				_animate = false;
			}
			
			// Only swaps sprites when the index changes.
			if(_prev!=_index){
				_sr.sprite = clickedSprites[_index];
				_prev = _index;
			}
		}
	}
	
	public void animate () {
		if(!_animate){
			// Play the SFX - use ! animate so we just play once with each activation
			SoundManager.PlaySFX(SoundManager.SFXTypes.rusty_swing_short, 1f, 1f, false, false);
		}
		_animate = true;
	}
	
	
	override protected void clickHandler () {
		if(!GetComponent<Renderer>().enabled){return;}
		
		if(!_clickAvail){return;}


		// Do action for specific button types
		if(_type==PLAY){
			// Cleared before acting so a second press in the same frame cannot start two games.
			_clickAvail = false;
			animate();
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			_gc.startNewGameHandler();
		}
	}
}
