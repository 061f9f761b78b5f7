/*
 * Declares a component with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using com.tapjoy;


public class TapjoyFunctions : MonoBehaviour {
	

}
