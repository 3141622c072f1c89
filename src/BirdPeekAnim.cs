/*
 * Plays its sprite sequence once at the BasicAnim frame rate and then destroys its own GameObject.
 */
using UnityEngine;

public class BirdPeekAnim : BasicAnim {

	GameController _gc;
	Generator _gen;

	public bool hasReleased;

	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_gen = GameObject.FindWithTag("GameController").GetComponent<Generator>();

		oneShot = true;
	}
	
	// Update is called once per frame
	void Update () {
		bool showCurSprite = false;

		_t -= Time.deltaTime;
		while(_t < 0f){
			_t += _fGap;
			_index++;
			
			showCurSprite = true;
		}
		// The object is destroyed once the index passes the last sprite.
		if(_index >= sprites.Length){
			Destroy(gameObject);
		}else{
			if(showCurSprite){
				_sr.sprite = sprites[_index];
			}
		}
	}
}
