using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lazy singleton. Instance() returns the cached panel, or searches the scene again whenever none
/// is cached.
/// </summary>
public class WinningPanel:MonoBehaviour
{

    public GameObject winningPanelObject;                                               //Panel to display winning text

    public static WinningPanel winningPanel;                                            //Static instance of WinningPanel which allows it to be accessed by any other script.

    public static WinningPanel Instance()
    {
        // Unity's bool conversion treats destroyed objects as missing, so a reference left over
        // from an unloaded scene triggers a new lookup.
        if (!winningPanel)                                                                      //Check if instance already exists
        {
            winningPanel = FindObjectOfType(typeof(WinningPanel)) as WinningPanel;              //if not, look it up in the scene

            // On failure it logs and returns null, so callers get null back.
            if (!winningPanel)                                                                  //If it is still not set, can't find a GameObject with WinningPanel attached in the scene.
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return winningPanel;                                                                    //Return the instance of WinningPanel
    }

    void Start ()
    {
    
    }
	
	void Update ()
    {
	
	}

    public void DisplayWinningPanel()                             //Function to display the winning panel.
    {
        winningPanelObject.SetActive(true);                                            //Enable Winning panel GameObject.
    }

    public void ClosePanel()
    {
	winningPanelObject.SetActive(false);                                            //Disable Winning panel GameObject.	
    }

}
