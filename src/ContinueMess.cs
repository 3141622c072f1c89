/*
 * Picks a message sprite by index for the continue prompt.
 */
using UnityEngine;

public class ContinueMess : MonoBehaviour {
	/// <summary>
	/// These constants index the sprites array.
	/// </summary>
	public const int BUG = 0;
	public const int AD = 1;
	public const int NOT_AVAIL = 2;

	public Sprite[] sprites;
	SpriteRenderer _sr;
	private int _sIndex; 

	/// <summary>
	/// The renderer is fetched on each call, so this works before Start.
	/// </summary>
	public void SetSprite(int i){
		_sr = this.gameObject.GetComponent<Renderer>() as SpriteRenderer;
		_sr.sprite = sprites [i];
	}
}
