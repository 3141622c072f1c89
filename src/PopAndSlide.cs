/*
 * Drifts its sprite up 0.25 units per second, stays unchanged for lifeTime seconds, then fades
 * over fadeTime seconds and destroys itself.
 */
using UnityEngine;

public class PopAndSlide : MonoBehaviour
{
	private SpriteRenderer _sr;
	private float _slideSpeed = 0.25f;
	public float lifeTime = 0.5f;
	public float fadeTime = 1;

	void Start ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;
	}

	void Update ()
	{
		moveManager ();

		if (lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		} else {
			if (fadeTime <= 0) {
				Destroy (gameObject);
			} else {
				updateAlpha ();
				fadeTime -= Time.deltaTime;
			}
		}
	}

	private void moveManager ()
	{
		Vector3 v3 = transform.position;
		v3.y += _slideSpeed * Time.deltaTime;
		transform.position = v3;
	}

	private void updateAlpha ()
	{
		// Alpha is the remaining fadeTime itself, so a fadeTime of 1 fades from full to zero over
		// one second.
		_sr.color = new Color (1, 1, 1, fadeTime);
	}
}
