/*
 * Fades a white-tinted sprite in, cycles BasicAnim's frames for a set number of loops, then fades
 * out and destroys the object, using the renderer and timing fields BasicAnim's Awake sets.
 */
using UnityEngine;

public class AlertAnim : BasicAnim {

	int _loopCount;

	protected float _alpha;
	bool _fadeIn, _fadeOut;
	int _numLoops = 4;
	// Use this for initialization
	void Start () {
		_alpha = 0f;
		_sr.color = new Color(1f, 1f, 1f, _alpha);
		_fadeIn = true;
	}

	void Update () {
		if (_fadeIn) {
			if (_alpha < 1f) {
				_alpha += Time.deltaTime*4f;
			}
			if (_alpha >= 1f) {
				_alpha = 1f;
				_fadeIn = false;
			}
			_sr.color = new Color(1f, 1f, 1f, _alpha);
		} else if (_fadeOut) {
			if (_alpha > 0f) {
				_alpha -= Time.deltaTime*4f;
			}
			if (_alpha <= 0f) {
				GameObject.Destroy(gameObject);
			}
			_sr.color = new Color (1f, 1f, 1f, _alpha);
		} else {
			bool change = false;
			_t -= Time.deltaTime;
			while (_t < 0f) {
				_t += _fGap;
				_index++;
				change = true;
			}
			if (_index >= sprites.Length) {
				_index = 0;
				_loopCount++;
				// With _numLoops at 4, fading out begins when the fourth pass through the sprites
				// wraps.
				if (_loopCount >= _numLoops) {
					_fadeOut = true;
				}
			}
			if (change) {
				_sr.sprite = sprites [_index];
			}
		}
	}
}
