using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the shared coming-soon panel titled "Message".
/// </summary>
public class MessageScreen : MonoBehaviour {

    public GameObject ComingSoonPanel;
    public Text Title;

    // Function to open the Coming Soon Panel
    void OnMouseDown()
    {
        // Turns off the colliders under the dialog so taps don't reach the buttons behind it.
        GameObject.Find("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(false);
        ComingSoonPanel.SetActive(true);
        Title.text = "Message";
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
