/*
 * Hides the assigned Panel from its button; Close also re-enables the colliders behind the
 * dialogue, while the button is non-interactable during the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClosePanel : MonoBehaviour {

	public GameObject Panel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Close(){

		transform.GetComponent<Button> ().interactable = false;
		GameObject.Find ("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider (true);
		Panel.SetActive (false);
		transform.GetComponent<Button> ().interactable = true;
	}

	/// <summary>
	/// Hides the panel but leaves the colliders behind it as they are.
	/// </summary>
	public void CloseOnly(){
		
		transform.GetComponent<Button> ().interactable = false;
	
		Panel.SetActive (false);
		transform.GetComponent<Button> ().interactable = true;
	}
}
