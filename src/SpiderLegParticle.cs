/*
 * A falling debris particle. It gets a random upward speed and a sideways speed in the direction
 * of its x scale, then falls with gravity 3. Its horizontal speed decays each frame and it tilts
 * as it goes. It is destroyed below the camera's bottom edge.
 */
using UnityEngine;

public class SpiderLegParticle : MonoBehaviour
{
	float _edgeBtm;
	float _dx = 1.0f;
	float _vx = 0.2f;
	float _vy = 0.5f;

	void Start ()
	{
		Vector3 edgePoints = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0));
		_edgeBtm = edgePoints.y;
		// With integer Random.Range the upper bound is excluded, so the upward speed is 0 to 2.0
		// and the sideways speed is 0.2 to 1.4.
		_vy *= Random.Range (0, 11) * 0.2f;
		_vx *= Random.Range (1, 8);
		_dx = transform.localScale.x;
		_vx *= _dx;
	}


	void Update ()
	{
		Vector3 pos = transform.position;
		_vy -= Time.deltaTime * 3f;
		pos.y += _vy * Time.deltaTime;
		_vx *= 0.98f;
		pos.x += _vx * Time.deltaTime;
		transform.position = pos;

		Quaternion q1 = transform.rotation;
		Quaternion q2 = transform.rotation;
		q2.z -= _vx * 2f;
		transform.rotation = Quaternion.Slerp (q1, q2, Time.deltaTime * 2f);

		if (GetComponent<Renderer> ().bounds.max.y < _edgeBtm) {
			Destroy (gameObject);	
		}
	}
}
