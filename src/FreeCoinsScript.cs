using UnityEngine;

/// <summary>
/// Carries no logic, so attaching it changes nothing at runtime.
/// </summary>
public class FreeCoinsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
