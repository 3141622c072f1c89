/*
 * Shows one of 26 letter sprites on this object's SpriteRenderer, chosen by index, or clears it.
 */
using UnityEngine;

public class CharFrame : MonoBehaviour {
	public Sprite char_a;
	public Sprite char_b;
	public Sprite char_c;
	public Sprite char_d;
	public Sprite char_e;
	public Sprite char_f;
	public Sprite char_g;
	public Sprite char_h;
	public Sprite char_i;
	public Sprite char_j;
	public Sprite char_k;
	public Sprite char_l;
	public Sprite char_m;
	public Sprite char_n;
	public Sprite char_o;
	public Sprite char_p;
	public Sprite char_q;
	public Sprite char_r;
	public Sprite char_s;
	public Sprite char_t;
	public Sprite char_u;
	public Sprite char_v;
	public Sprite char_w;
	public Sprite char_x;
	public Sprite char_y;
	public Sprite char_z;

	/// <summary>
	/// Lookup table filled in Awake from the inspector fields in alphabet order, so index 0 is
	/// char_a and index 25 is char_z, e.g. show(2) displays char_c.
	/// </summary>
	private Sprite[] _sprites;
	private SpriteRenderer sr;
	// Use this for initialization
	void Awake () {
		sr = this.GetComponent<Renderer>() as SpriteRenderer;
		_sprites = new Sprite[] {char_a,char_b,char_c,char_d,char_e,char_f,char_g,char_h,char_i,char_j,char_k,char_l,char_m,char_n,char_o,char_p,char_q,char_r,char_s,char_t,char_u,char_v,char_w,char_x,char_y,char_z};		
	}
	
	/// <summary>
	/// An index outside 0 to 25 throws an IndexOutOfRangeException, and a call before Awake finds a
	/// null table.
	/// </summary>
	public void show (int num){
		sr.sprite = _sprites[num];
	}

	public void clear(){
		sr.sprite = null;
	}
}
