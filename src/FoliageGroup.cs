using UnityEngine;

/// <summary>
/// Wall foliage that scrolls with the view and leaves below it. Each back group (layer 1) asks the
/// generator for the next pair above it once its top comes down to the top edge, so the walls
/// stay covered as the view climbs.
/// </summary>
public class FoliageGroup : MonoBehaviour {

	private GameController _gc;
	private Generator _gen;
	private bool _needsSuccessor;
	private float _totalHeight;

	public void setUp (int layer, Generator generator, bool isFirst) {
		_gen = generator;
		_gc = generator.GetComponent<GameController>();
		// Parented to the master transform, it scrolls with the ropes.
		transform.parent = _gc.GetMasterTransform();
		// Of the first groups, the one starting on screen already has the other first group above
		// it; the position here is still the spawn y, the group's base.
		_needsSuccessor = (layer == 1 && (!isFirst || transform.position.y > _gc.edgeTop));
		SetHeight();
	}

	public float getTotalHeight () {
		return _totalHeight;
	}

	public void SetHeight () {
		_totalHeight = GetComponent<Renderer>().bounds.size.y;
	}

	void Update () {
		Bounds b = GetComponent<Renderer>().bounds;
		if (_needsSuccessor && b.max.y < _gc.edgeTop) {
			_needsSuccessor = false;
			_gen.createGroupFoliage(new Vector3(transform.position.x, _gc.edgeTop, 0), false);
		}
		if (b.max.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}
}
