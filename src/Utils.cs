using UnityEngine;

/// <summary>
/// Draws from UnityEngine.Random, so a seed makes a run repeatable.
/// </summary>
public static class Utils {

	public static int randomDistribution(int min, int max, int n){//=======whole number from min to max inclusive; n draws averaged bunch it to the middle
		float total = 0;
		for(int i = 0; i < n; i++){
			// The int form of Random.Range leaves max out, hence max + 1. (1, 4, 1) gives 1 to 4
			// evenly, and n above 1 averages the draws.
			total += Random.Range(min, max + 1);
		}
		return Mathf.RoundToInt(total / n);
	}

	public static int randomPosOrNeg(){//=======1 or -1
		// The int range is 0 to 1, each half the time.
		return Random.Range(0, 2) == 0 ? -1 : 1;
	}

	public static float varyPitch(){//=======pitch near 1
		return Random.Range(0.9f, 1.1f);
	}

	public static float distance(Vector2 a, Vector2 b){
		return Vector2.Distance(a, b);
	}

	public static float distance(Vector3 a, Vector3 b){
		return Vector3.Distance(a, b);
	}

	public static float degrees(Vector2 from, Vector2 to){//=======angle of the line from the first point to the second; straight up is 90
		// Atan2 gives -180 to 180. (0,0) to (1,1) is 45, and straight down is -90.
		return Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
	}

	public static Vector2 vectorFromAngle(float deg, float length){
		float rads = degreesToRads(deg);
		return new Vector2(Mathf.Cos(rads) * length, Mathf.Sin(rads) * length);
	}

	public static float degreesToRads(float deg){
		return deg * Mathf.Deg2Rad;
	}

	public static float clamp(float value, float min, float max){
		return Mathf.Clamp(value, min, max);
	}

	public static float roundToDecimalPlace(float value, int places){
		// (3.14159, 2) gives 3.14; negative places round to tens, hundreds and so on.
		float m = Mathf.Pow(10f, places);
		return Mathf.Round(value * m) / m;
	}

	public static Vector2 randomPointWithinDonut(Vector2 centre, float inner, float outer){//=======random angle, random radius between inner and outer
		// The radius is drawn evenly, not by area, so points lie thicker near the inner ring.
		float rads = Random.Range(0f, Mathf.PI * 2f);
		float r = Random.Range(inner, outer);
		return new Vector2(centre.x + Mathf.Cos(rads) * r, centre.y + Mathf.Sin(rads) * r);
	}

	public static Vector2 randomPointWithinEllipse(Vector2 centre, float rx, float ry){
		float rads = Random.Range(0f, Mathf.PI * 2f);
		float r = Random.Range(0f, 1f);
		return new Vector2(centre.x + Mathf.Cos(rads) * rx * r, centre.y + Mathf.Sin(rads) * ry * r);
	}
}
