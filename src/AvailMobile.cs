using UnityEngine;

/// <summary>
/// Shrinks the hit area inward from the sprite bounds, mostly on the left edge.
/// </summary>
public class AvailMobile : BasicButton {
	


	/**
	 * Redefine the default vector intersect handling
	 */
	override protected bool vectorIntersect(Vector3 v3){
		
		// Check bounds of the up sprite to see if rollOver is odd
		if(v3.x<_sr.bounds.min.x+.35f){return false;} // this one's extra
		if(v3.x>_sr.bounds.max.x-.3f){return false;}  // this one's different
		if(v3.y<_sr.bounds.min.y+.01f){return false;} // close enough
		if(v3.y>_sr.bounds.max.y-.01f){return false;} // close enough
		
		return true;
	}
}
