/*
 * Clicking this object while the dealer holds exactly 32 cards deals the rest through DebugDealer.
 * The object then moves to Ignore Raycast so later clicks miss it.
 */
using UnityEngine;

public class DealRemainingCards : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        int count = GameObject.Find("CardDealer").GetComponent<CardStack>().CardCount;
        
        if (count == 32)
        {
            GameObject.Find("main screen_style_new").GetComponent<DebugDealer>().DealRemainingCards();
            this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
    }
}
