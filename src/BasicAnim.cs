/*
 * Steps a SpriteRenderer through a sprite array at fps frames per second, wrapping to the first
 * frame or destroying the object when oneShot is set.
 */
using UnityEngine;



public class BasicAnim : MonoBehaviour
{
	public int fps = 20;
	public Sprite[] sprites;

	public bool oneShot;

	protected int _index;
	protected float _fGap, _t;
	protected SpriteRenderer _sr;

	// Use this for initialization
	void Awake ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		_index = 0;
		_fGap = (1f / ((float)fps));
		_t = _fGap;
	}

	public void SetFirstFrame(int fn) {
		_index = fn;
	}

	// Update is called once per frame
	void Update ()
	{
		bool change = false;
		_t -= Time.deltaTime;
		// A long frame can cross several gaps, so each one advances the index.
		while (_t < 0f) {
			_t += _fGap;
			_index++;
			change = true;
		}
		if (_index >= sprites.Length) {
			_index = 0;
			if (oneShot) {
				GameObject.Destroy(gameObject);
			}
		}
		if (change) {
			_sr.sprite = sprites [_index];
		}

	}
}
