/*
 * Base component with an empty virtual cleanUp for subclasses.
 */
using UnityEngine;

public class BasicUI : MonoBehaviour {

	virtual public void cleanUp () {
	}
}
