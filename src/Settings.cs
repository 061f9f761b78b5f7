using UnityEngine;

public class Settings : MonoBehaviour {
	public GameObject SettingsPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnMouseDown()
	{
		// Disables the colliders listed on Sound so clicks do not reach objects under the panel.
		GameObject.Find("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(false);
		SettingsPanel.SetActive(true);
	}
}
