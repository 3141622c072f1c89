using UnityEngine;

/// <summary>
/// Fades out over a second once started, then goes back to the fading star pool with its renderer
/// off when set to recycle, else destroys itself.
/// </summary>
public class FadeOut : MonoBehaviour {

	private SpriteRenderer _sr;
	private float _alpha = 1f;
	private bool _fading;
	private bool _recycle;

	void Awake () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
	}

	public void SetAlpha (float alpha) {
		_alpha = alpha;
		_sr.color = new Color(1, 1, 1, _alpha);
	}

	public void SetSprite (Sprite sprite) {
		_sr.sprite = sprite;
	}

	public void SetToRecycle () {
		_recycle = true;
	}

	public void StartToFade () {
		_sr.enabled = true;
		_fading = true;
	}

	void Update () {
		if (!_fading) {
			return;
		}
		_alpha -= Time.deltaTime;
		_sr.color = new Color(1, 1, 1, _alpha);
		if (_alpha <= 0f) {
			_fading = false;
			if (_recycle) {
				_sr.enabled = false;
				Generator.fadingStars.Add(gameObject);
			} else {
				Destroy(gameObject);
			}
		}
	}
}
