using UnityEngine;

/// <summary>
/// Opens the how-to-play panel on tap.
/// </summary>
public class LearnHowToPlayScript : MonoBehaviour {

	public GameObject HowToPlayPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Function to open the HowToPlay Panel
	void OnMouseDown()
	{
		// Turns off the colliders under the dialog so taps don't reach the buttons behind it.
		GameObject.Find ("Sound").GetComponent<ToggleInputUnderNeathDialogue> ().ToggleGameObjectBoxCollider (false);
		HowToPlayPanel.SetActive (true);
	}
}
