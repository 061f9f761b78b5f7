/*
 * Each frame, looks WrongCardPanel up by name while the reference is unset. It hides the panel
 * once the truncated Time.time equals either manager's truncated MessageDisplayTime.
 */
using UnityEngine;
using UnityEngine.UI;



public class WrongCardPanelScript : MonoBehaviour {

    public GameObject WrongCardPanel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (WrongCardPanel == null)
        {
            WrongCardPanel = GameObject.Find("WrongCardPanel");
        }

        if (WrongCardPanel != null)
        {
            // Because both sides are truncated, a time of 12.7 matches every frame from 12.0 up to
            // 12.99.
            if (WrongCardPanel.activeSelf && (int)GameManager.MessageDisplayTime == (int)Time.time)
            {
                WrongCardPanel.SetActive(false);
            }
            else if (WrongCardPanel.activeSelf && (int)MultiPlayerGameManager.MessageDisplayTime == (int)Time.time)
            {
                WrongCardPanel.SetActive(false);
            }
        }
	}
}
