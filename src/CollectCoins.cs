using UnityEngine;

public class CollectCoins : MonoBehaviour
{

    public GameObject FreeCoinsPanel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this when this object's collider is clicked.
    /// </summary>
    void OnMouseDown()
    {
        if (FreeCoinsPanel != null)
        {
            // Turns off the colliders underneath so clicks do not reach the game behind the panel.
            GameObject.Find("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(false);
            FreeCoinsPanel.SetActive(true);
        }
    }
}
