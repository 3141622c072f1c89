/*
 * Draws either a rope stretched between two end points or a half branch. It bends the free end
 * down while the bird stands on it, then springs it back after release. setUpEnds must be called
 * first: it records the start position and the ends, and sets the sprite and ropeType. Each
 * FixedUpdate restretches a full rope and eases it back toward its start. It also fetches the bird
 * on first use and lets watchPlayerInput react when the bird is on this rope near its height.
 * Finally it destroys the rope below the bottom edge. yFromX gives crawlers the rope's surface
 * height at an x.
 */
using UnityEngine;

public class RopeDisplay : BasicObject
{
	/// <summary>
	/// Both arrays are indexed by the same _branchType, which swaps a branch for its leafless
	/// version on release.
	/// </summary>
	public Sprite[] halfBranches;
	public Sprite[] halfBranchWithoutLeaves;

	bool _isBranch;
	int _branchType;
	public int ropeType;
	/// <summary>
	/// LEFT stays at zero, so it differs from RIGHT, which is 1.
	/// </summary>
	public int LEFT;
	public int RIGHT = 1;
	public bool isSafe;

	GameController _gc;
	SpriteRenderer _sr;
	float _sprite_width;

	public Vector3 leftEndV3;
	public Vector3 rightEndV3;
	float _rope_width;

	Vector3 _startPos;
	Vector3 _startLeftEnd;
	Vector3 _startRightEnd;
	PlayerControl _pc;

	GameObject _bird;
	BirdControl _bc;
	Vector3 _jointPos;

	float _vy;
	float _angle;
	float _angVel;
	float maxRot = 80.0f;
	float minRot = -80.0f;
	float _spring = 4.0f;
	float _elastic = 0.92f;

	float _stretchDown;
	float _stretchVel;

	bool _grabbed;
	bool _droppedLeaves;

	void Awake ()
	{
		_sr = GetComponent<Renderer> () as SpriteRenderer;
	}

	void Start ()
	{
		_gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		_pc = _gc.GetPlayerControl ();
	}


	void stretchSprite ()
	{
		// The x scale is the end-to-end length over the sprite width plus 0.02. For example, ends
		// 3 apart with a sprite width of 1.5 give 2.02.
		const float bleet = 0.02f;
		Vector2 end0 = new Vector2 (leftEndV3.x, leftEndV3.y);
		Vector2 end1 = new Vector2 (rightEndV3.x, rightEndV3.y);
		float len = Utils.distance (end0, end1);
		float scaleX = len / _sprite_width;
		_sr.transform.localScale = new Vector3 (scaleX + bleet, 1f, 1f);
	}

	void initFullWidth ()
	{
		// The width is read before any rescaling. The rope's side of the origin then decides
		// whether its left or right end is the fixed one.
		_sprite_width = GetComponent<Renderer> ().bounds.size.x;
		float screenWidth = rightEndV3.x - leftEndV3.x;
		setBaseScaleX (screenWidth);
		if (transform.localPosition.x < 0f) {
			ropeType = LEFT;
		} else {
			ropeType = RIGHT;
		}
	}

	/// <summary>
	/// _sr is assigned in Awake, so this can run before Start.
	/// </summary>
	public void setUpEnds (Vector3 endLeft, Vector3 endRight, bool safe, int ropeAlign, int ropeID)
	{
		_startPos = transform.localPosition;
		id = ropeID;
		_startLeftEnd = endLeft;
		_startRightEnd = endRight;
		leftEndV3 = endLeft;
		rightEndV3 = endRight;
		isSafe = safe;
		if (ropeAlign == GameController.ALIGN_LEFT) {
			_branchType = Utils.randomDistribution (0, halfBranches.Length - 1, 1);
			_sr.sprite = halfBranches [_branchType];
			ropeType = LEFT;
			_isBranch = true;
		} else if (ropeAlign == GameController.ALIGN_RIGHT) {
			_branchType = Utils.randomDistribution (0, halfBranches.Length - 1, 1);
			_sr.sprite = halfBranches [_branchType];
			ropeType = RIGHT;
			_isBranch = true;

			Vector3 scale = transform.localScale;
			scale.x = -1.0f;
			transform.localScale = scale;
		} else {
			initFullWidth ();
			_isBranch = false;
		}
	}

	void setBaseScaleX (float screenWidth)
	{
		float scaleX = screenWidth / _sprite_width;
		_sr.transform.localScale = new Vector3 (scaleX, 1f, 1f);
	}

	void watchPlayerInput ()
	{
		if (_bc.onGround && !_bc.isTakeOff) {
			_grabbed = true;
			// The spring force is scaled by -0.2, halved for branches, and clamped to at most
			// zero, so the joint only ever moves down. For example, a force of 2 gives -0.4 on a
			// rope and -0.2 on a branch.
			_stretchDown = _pc.springForceY;
			_stretchDown *= -0.2f;

			if (_isBranch) {
				_stretchDown *= 0.5f;
			}

			if (_stretchDown > 0f) {
				_stretchDown = 0f;
			}

			_jointPos = _startPos;
			_jointPos.x = _bird.transform.localPosition.x;
			_jointPos.y += _stretchDown;

			// Only the free end follows the joint height. A LEFT rope keeps its left end and a
			// RIGHT rope keeps its right end.
			if (ropeType == LEFT) {
				updateEnds (leftEndV3, new Vector3 (rightEndV3.x, _jointPos.y, rightEndV3.z));
			} else if (ropeType == RIGHT) {
				updateEnds (new Vector3 (leftEndV3.x, _jointPos.y, leftEndV3.z), rightEndV3);
			}
		} else {
			// The release sounds and the leaf change happen only on the step where _grabbed goes
			// from true to false.
			if (_grabbed) {
				if (_isBranch) {
					SoundManager.PlaySFX (SoundManager.SFXTypes.branch_release, 0.4f, Utils.varyPitch (), false, false);
					_sr.sprite = halfBranchWithoutLeaves [_branchType];
					leafGenerator ();
				}
				SoundManager.PlaySFX (SoundManager.SFXTypes.rope_boing, 0.4f, Utils.varyPitch (), false, false);
			}

			_grabbed = false;
		}
	}

	void leafGenerator ()
	{
		// Leaves are dropped at most once for each branch.
		if (_droppedLeaves) {
			return;
		}
		_droppedLeaves = true;
		float dir = transform.localScale.x;
		Vector3 pos = transform.localPosition;
		Vector3 leaf;
		// Each offset is multiplied by the x scale, so it mirrors for right-aligned branches,
		// whose scale is -1.
		if (_branchType == 0) {
			leaf = pos;
			leaf.x += 1.08f * dir;
			leaf.y -= 0.09f;
			_gc.addLeaf (1, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 1.02f * dir;
			leaf.y += 0.06f;
			_gc.addLeaf (2, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 0.34f * dir;
			leaf.y -= 0.14f;
			_gc.addLeaf (3, leaf, transform.localScale);
		} else if (_branchType == 1) {
			leaf = pos;
			leaf.x += 1.0f * dir;
			leaf.y -= 0.03f;
			_gc.addLeaf (1, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 1.1f * dir;
			leaf.y -= 0.01f;
			_gc.addLeaf (2, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 1.1f * dir;
			leaf.y += 0.15f;
			_gc.addLeaf (3, leaf, transform.localScale);
		} else {
			leaf = pos;
			leaf.x += 0.98f * dir;
			leaf.y -= 0.17f;
			_gc.addLeaf (1, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 0.5f * dir;
			leaf.y -= 0.12f;
			_gc.addLeaf (2, leaf, transform.localScale);
			leaf = pos;
			leaf.x += 1.1f * dir;
			leaf.y += 0.12f;
			_gc.addLeaf (3, leaf, transform.localScale);
		}

	}

	void updateEnds (Vector3 l, Vector3 r)
	{
		leftEndV3 = l;
		rightEndV3 = r;
		positionObject ();

		if (ropeType == LEFT) {
			// The angle runs from the start position to the moved free end, with the order of
			// points swapped for RIGHT ropes.
			_angle = Utils.degrees (new Vector2 (_startPos.x, _startPos.y), new Vector2 (rightEndV3.x, rightEndV3.y));
		} else {
			_angle = Utils.degrees (new Vector2 (leftEndV3.x, leftEndV3.y), new Vector2 (_startPos.x, _startPos.y));
		}
		rotateObject ();
	}

	void positionObject ()
	{
		if (_isBranch) {
			return;
		}
		Vector3 pos = transform.localPosition;
		// A full rope slides toward the bird only while the bird stands on this rope's id.
		if (_bird != null && _bc.onGround && id == _bc.ropeID) {
			float curX = pos.x;
			pos.x = (_startPos.x + _bird.transform.localPosition.x) * 0.9f + curX * 0.1f;
			transform.localPosition = pos;
		}
	}

	void rotateObject ()
	{
		// The angle is clamped to ±80, and only half of it is converted and written into the
		// rotation's z component.
		_angle = clampRot (_angle);
		Quaternion rot = transform.rotation;
		rot.z = Utils.degreesToRads (_angle * 0.5f);
		transform.rotation = rot;
	}

	float clampRot (float cur)
	{
		if (cur < minRot) {
			cur = minRot;
		}
		if (cur > maxRot) {
			cur = maxRot;
		}
		return cur;
	}


	void FixedUpdate ()
	{
		if (_gc.isPaused) {
			return;
		}
		if (!_isBranch) {
			stretchSprite ();
		}
		ropeNormalize ();

		// The bird is fetched on the first FixedUpdate and then reused.
		if (_bird == null) {
			_bird = _gc.GetBird ();
			_bc = _bird.GetComponent<BirdControl> ();
		}
		if (!_bc.isDead) {
			// The bird's height is compared with the starting left end rather than the bent one,
			// so the bending cannot move the 0.5 window.
			float delY = _startLeftEnd.y - _bird.transform.localPosition.y;
			if (id == _bc.ropeID && Mathf.Abs (delY) < 0.5f) {
				watchPlayerInput ();
			}
		} else {
			_grabbed = false;
		}


		offTheBottomDetection ();
	}

	void ropeNormalize ()
	{
		Vector3 pos = transform.localPosition;
		if (pos.x != _startPos.x) {
			// The x eases 5% of the gap back toward the start position on each fixed step.
			pos.x = pos.x * 0.95f + _startPos.x * 0.05f;
			transform.localPosition = pos;
		}

		// A rope at exactly zero angle skips the spring step entirely.
		if (_angle == 0f) {
			_angVel = 0f;
			return;
		}

		if (!_grabbed) {
			// Damped spring: the velocity gains -15 times the stretch, the stretch integrates that
			// velocity and then decays by 0.94. The joint height accumulates the stretch.
			_stretchVel += _stretchDown * -15.0f;
			_stretchDown += _stretchVel * Time.deltaTime;
			_stretchDown *= 0.94f;

			_jointPos.y += _stretchDown;

			if (ropeType == LEFT) {
				updateEnds (leftEndV3, new Vector3 (rightEndV3.x, _jointPos.y, rightEndV3.z));
			} else if (ropeType == RIGHT) {
				updateEnds (new Vector3 (leftEndV3.x, _jointPos.y, leftEndV3.z), rightEndV3);
			}
		} else {
			_stretchVel = 0f;
		}
	}

	public float baseY ()
	{
		return (leftEndV3.y + rightEndV3.y) * 0.5f;
	}


	public Vector3 yFromX (Vector3 objPos)
	{
		Vector3 ret = objPos;	//ret the value not changed if it does not intersect
		if (!intersectX (objPos.x)) {
			return objPos;
		}

		float xrange = rightEndV3.x - leftEndV3.x;
		float yrange = rightEndV3.y - leftEndV3.y;
		float x = 0f;	//local x position
		// Past the joint, x is measured from the other side and the slope is negated, so the
		// surface rises back up. For example, xrange 4, yrange -1 and an object 2 right of the
		// rope on the near side give prog 0.5, so y is 0.5 below the rope.
		if (objPos.x < _jointPos.x) {
			x = objPos.x - transform.localPosition.x;
		} else {
			x = transform.localPosition.x - objPos.x;
			yrange *= -1f;
		}

		float prog = x / xrange;
		float y = transform.localPosition.y + yrange * prog;
		ret.y = y;

		return ret;
	}

	bool intersectX (float xpos)
	{
		if (xpos < GetComponent<Renderer> ().bounds.min.x) {
			return false;
		}
		if (xpos > GetComponent<Renderer> ().bounds.max.x) {
			return false;
		}
		return true;
	}

	void offTheBottomDetection ()
	{
		// The rope is removed only once its top is 0.4 below the bottom edge.
		const float bleet = 0.4f;	//protect children
		float bottom = GetComponent<Renderer> ().bounds.max.y + bleet;
		if (bottom < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}

	public bool GetIsBranch ()
	{
		return _isBranch;
	}

  
}
