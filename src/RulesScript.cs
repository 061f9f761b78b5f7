/*
 * Sets two rule checkbox images from the MultiPlayerGameManager flags noTrickWithAce and
 * noAceOnAce, once in Start, so later flag changes are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulesScript : MonoBehaviour {

    public GameObject RuleNoTrickWithAce;
    public GameObject RuleNoAceOnAce;

    public Sprite unCheckedBox, checkedBox;

	// Use this for initialization
	void Start ()
    {
        // A true flag shows the checked sprite, anything else the unchecked one.
        if (MultiPlayerGameManager.noTrickWithAce == true)
        {
            RuleNoTrickWithAce.GetComponent<Image>().sprite = checkedBox;
        }
        else
        {
            RuleNoTrickWithAce.GetComponent<Image>().sprite = unCheckedBox;
        }
        if (MultiPlayerGameManager.noAceOnAce == true)
        {
            RuleNoAceOnAce.GetComponent<Image>().sprite = checkedBox;
        }
        else
        {
            RuleNoAceOnAce.GetComponent<Image>().sprite = unCheckedBox;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
