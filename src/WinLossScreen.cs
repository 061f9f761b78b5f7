using UnityEngine;
using UnityEngine.UI;

public class WinLossScreen : MonoBehaviour {

	public GameObject ComingSoonPanel;
	public Text Title;

	/// <summary>
	/// Reuses ComingSoonPanel by retitling it. Both GameObject.Find names must exist in the scene,
	/// or this throws.
	/// </summary>
	void OnMouseDown()
	{
		GameObject.Find ("Sound").GetComponent<ToggleInputUnderNeathDialogue> ().ToggleGameObjectBoxCollider (false);
		ComingSoonPanel.SetActive (true);
		Title.text = "Win/Loss";

		GameObject.Find("SfsController").GetComponent<LobbyController>().populateGamesList();


	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
