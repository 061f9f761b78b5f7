/*
 * On click, turns off the colliders in the Sound object's list and shows the coming-soon panel
 * with the title "Shop".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour {
	public GameObject ComingSoonPanel;
	public Text Title;

	private void OnMouseDown(){

		GameObject.Find("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(false);
		ComingSoonPanel.SetActive(true);
		Title.text = "Shop";
		
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
