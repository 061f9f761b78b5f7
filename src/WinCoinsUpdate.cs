using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Routing;
using Sfs2X.Util;

/// <summary>
/// On Start, shows the stored AvailableCoins (500 if unset). If players 1 and 3 won more tricks
/// than players 2 and 4, it adds 50.
/// </summary>
public class WinCoinsUpdate : MonoBehaviour 
{
	public GameObject Coins;

	//Reference to animation
	private Animator anim;

	// Use this for initialization
	void Start () 
	{
		//Get animator from ui text element
		anim = this.Coins.GetComponent<Animator>();

		//Disable animator by setting it to false
	    anim.enabled = false;

		//Initialize the text field with Current AvailableCoins. Default is set to 500
		this.Coins.GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("AvailableCoins", 500);

		//Increase available coins when this player's team wins
		if (GameManager.tricksPlayer1 + GameManager.tricksPlayer3 > GameManager.tricksPlayer2 + GameManager.tricksPlayer4) 
		{			
			//Increase Coins by 50 and store the total in PlayerPrefs
			int coins = PlayerPrefs.GetInt ("AvailableCoins", 500);
			// With nothing stored, a first win gives 500 + 50 = 550. Every Start after a win adds
			// another 50.
			coins = coins + 50;
			// This is saved before the text is refreshed, because the text reads PlayerPrefs
			// again.
			PlayerPrefs.SetInt("AvailableCoins", coins);
			
			//Display the updated coins in Win Panel
			this.Coins.GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("AvailableCoins", 500);
			
			//Enable anim again to show the '+50' effect
			anim.enabled = true;
			
			//Play animation setup in AvailableCoins animation
			anim.Play("AvailableCoins");
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
