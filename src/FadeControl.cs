/*
 * Fades a sprite in from transparent at a fixed step per frame, and after remove is called fades
 * it out and destroys its object.
 */
using UnityEngine;

public class FadeControl : MonoBehaviour {

	protected SpriteRenderer _sr;
	protected float _alpha;
	protected bool _fadeOut;
	protected float _fade;

	// Use this for initialization
	void Start () {
		_sr = this.GetComponent<Renderer>() as SpriteRenderer;
		_alpha = 0;
		_sr.color = new Color (1, 1, 1, _alpha);
	}
	
	// Update is called once per frame
	void Update () {
		if (!_fadeOut) {
			if (_alpha < 1) {
				// Step is per frame, so full opacity takes 20 frames whatever the frame rate.
				_alpha += 0.05f;
				_sr.color = new Color (1, 1, 1, _alpha);
			} else {
				_alpha = 1;
			}
		}else{
			if (_alpha > 0){
				_alpha -= _fade;
				_sr.color = new Color (1, 1, 1, _alpha);
			}else{
				Destroy (this.gameObject);
			}
		}
	}

	/// <summary>
	/// Fade is taken as an absolute value and subtracted from alpha every frame until alpha reaches
	/// 0.
	/// </summary>
	public void remove(float fade){
		_fadeOut = true;
		_fade = Mathf.Abs(fade);
	}
}
