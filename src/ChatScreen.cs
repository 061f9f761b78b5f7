using UnityEngine;
using UnityEngine.UI;

public class ChatScreen : MonoBehaviour {

	public GameObject ComingSoonPanel;
	public Text Title;
	/// <summary>
	/// Turns off colliders under the panel so taps don't reach them. ClosePanel.Close turns them
	/// back on.
	/// </summary>
	void OnMouseDown(){

		GameObject.Find ("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider (false);
		ComingSoonPanel.SetActive (true);
		Title.text = "Chat";
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
