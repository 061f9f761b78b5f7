using UnityEngine;

public class ToggleInputUnderNeathDialogue : MonoBehaviour {
	public GameObject[] gameObjectList;
	
	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ToggleGameObjectBoxCollider(bool toggleValue){
		for (int i=0 ; i< gameObjectList.Length ; i++) {
			// Every entry must be non-null with a BoxCollider2D, or the loop throws partway,
			// leaving later entries unchanged.
			gameObjectList[i].GetComponent<BoxCollider2D>().enabled = toggleValue;
		}
	}
}
