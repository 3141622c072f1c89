/*
 * Plays its sprites array once at fps frames per second from Awake onward, then holds on the last
 * sprite and stops updating.
 */
using UnityEngine;

public class MeterCell : MonoBehaviour
{
	private SpriteRenderer _sr;
	public Sprite[] sprites;

	protected int _index;
	public int fps = 15;
	protected float _fGap;
	protected float _t;
	protected bool _animatedIn;

	void Awake()
	{
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_index = 0;
		_fGap = 1f / fps;
		_t = _fGap;
	}
	
	void Start()
	{
	}

	void Update()
	{
		if (!_animatedIn){
			spriteUpdate();
		}
	}

	private void spriteUpdate()
	{
		bool updateFrame = false;
	
		_t -= Time.deltaTime;

		// A long frame can advance several sprites at once. Overrunning the array clamps to the
		// last sprite and ends the animation.
		while (_t < 0) {
			_t += _fGap;
			_index ++;
			updateFrame = true;
		}
	
		if (_index >= sprites.Length) {
			_index = sprites.Length - 1;
			_animatedIn = true;
			updateFrame = true;
		}

		if (updateFrame) {
			_sr.sprite = sprites[_index];
		}
	}
}
