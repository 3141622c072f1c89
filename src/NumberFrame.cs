/*
 * Shows one digit as a sprite from a small, large or per-digit animated font. With the animated
 * font, a mouse click on the digit or a call to animate plays that digit's sequence once with a
 * sound, then returns to its first frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberFrame : MonoBehaviour
{
	public Sprite[] smallFont;
	public Sprite[] largeFont;
	public Sprite[] animFont_0;
	public Sprite[] animFont_1;
	public Sprite[] animFont_2;
	public Sprite[] animFont_3;
	public Sprite[] animFont_4;
	public Sprite[] animFont_5;
	public Sprite[] animFont_6;
	public Sprite[] animFont_7;
	public Sprite[] animFont_8;
	public Sprite[] animFont_9;
	private Sprite[] _curAnim;
	protected int _index;
	private int fps = 15;
	protected float _fGap;
	protected float _t;
	/// <summary>
	/// Filled in Awake in digit order, so index n holds the sequence for digit n.
	/// </summary>
	List<Sprite[]> _anims = new List<Sprite[]>(); 
	private SpriteRenderer _sr;
	public bool useLargeFont;
	public bool useAnimationFont;
	private bool _animateFont;
	private bool _showNumber;

	void Awake ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;

		_anims.Add (animFont_0);
		_anims.Add (animFont_1);
		_anims.Add (animFont_2);
		_anims.Add (animFont_3);
		_anims.Add (animFont_4);
		_anims.Add (animFont_5);
		_anims.Add (animFont_6);
		_anims.Add (animFont_7);
		_anims.Add (animFont_8);
		_anims.Add (animFont_9);


		_index = 0;
		_fGap = 1f / fps;
		_t = _fGap;
	}

	/// <summary>
	/// num indexes the chosen font array directly, so it must be 0–9 or within that array. Marking
	/// the digit as shown is what lets animate run.
	/// </summary>
	public void show (int num)
	{
		_showNumber = true;

		if (useAnimationFont) {
			_curAnim = _anims [num];
			_index = 0;
			_sr.sprite = _curAnim [_index];
		} else if (useLargeFont) {
			_sr.sprite = largeFont [num];
		} else {
			_sr.sprite = smallFont [num];
		}
	}

	public void animate ()
	{
		if (_showNumber) {
			
			// The sound plays only when an animation is not already running, so repeated clicks
			// neither stack sounds nor restart the sequence.
			if(!_animateFont)
			{
				SoundManager.PlaySFX(SoundManager.SFXTypes.rusty_swing, 1, Utils.varyPitch());
			}
			
			_animateFont = true;
		}
	}

	public void clear ()
	{
		_sr.sprite = null;
		_showNumber = false;
	}

	void Update ()
	{
		if (useAnimationFont) {
			if (_animateFont) {
				animationManager ();
			}
				
			// check for the mouse
			Vector3 mPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (vectorIntersect (mPos)) {
			
				if (Input.GetMouseButtonDown (0)) {
					animate ();
				}
			}
		}
	}

	/// <summary>
	/// Inclusive test of a world-space point against the sprite's axis-aligned bounds; z is
	/// ignored.
	/// </summary>
	protected bool vectorIntersect (Vector3 v3)
	{
		if (v3.x < _sr.bounds.min.x) {
			return false;
		}
		if (v3.x > _sr.bounds.max.x) {
			return false;
		}
		if (v3.y < _sr.bounds.min.y) {
			return false;
		}
		if (v3.y > _sr.bounds.max.y) {
			return false;
		}
		return true;
	}

	private void animationManager ()
	{
		bool updateFrame = false;

		_t -= Time.deltaTime;
	
		while (_t < 0) {
			_t += _fGap;
			_index++;
			updateFrame = true;
		}

		// After the last frame, it goes back to frame 0 and stops. _t = 0 makes the next animate
		// advance on its first frame.
		if (_index >= _curAnim.Length) {
			_index = 0;
			_animateFont = false;
			_t = 0;
		}
	
		if (updateFrame) {
			_sr.sprite = _curAnim [_index];
		}
	}
}
