/*
 * A decorative tie that picks a random sprite on Start and destroys itself once its top falls
 * below the bottom edge.
 */
using UnityEngine;

public class StringTie : MonoBehaviour
{
	GameController _gc;
	SpriteRenderer _sr;
	public Sprite[] sprites;

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_sr = GetComponent<Renderer> () as SpriteRenderer;
		int sIndex = Utils.randomDistribution (0, sprites.Length - 1, 1);
		_sr.sprite = sprites [sIndex];
	}

	void Update ()
	{
		if (GetComponent<Renderer> ().bounds.max.y < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}
}
