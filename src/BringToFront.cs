/*
 * Whenever enabled, moves this object to the last sibling position, so it is drawn over its
 * siblings.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {

	void OnEnable(){
		transform.SetAsLastSibling ();
	}
}
