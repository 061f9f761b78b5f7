/*
 * Lets the player pick the rung suit: clicking this object opens ModalPanel with four suit
 * callbacks. Each callback shows the matching sprite on CurrentRung and stores the suit name in
 * both GameManager.Rung and MultiPlayerGameManager.Rung. It sends the suit to SFSGameController
 * when scene 5 is loaded, then turns back on the colliders listed in this object's
 * ToggleInputUnderNeathDialogue.
 */
using UnityEngine;
using UnityEngine.Events;

public class TestModalPanel : MonoBehaviour
{

	
	private ModalPanel modalPanel;
	private UnityAction myClubAction;
	
	private UnityAction mySpadeAction;
	
	private UnityAction myDiamondAction;
	
	private UnityAction myHeartAction;

	public Sprite club;
	public Sprite spade;
	public Sprite diamond;
	public Sprite heart;
	// Use this for initialization
	void Awake ()
	{

		// Fetched in Awake so that the panel reference exists before the first click.
		modalPanel = ModalPanel.Instance();
		myHeartAction = TestHeartFunction;
		mySpadeAction = TestSpadeFunction;
		myDiamondAction = TestDiamondFunction;
		myClubAction = TestClubFunction;

	
	}




	void OnMouseDown()
	{
		TestYNC();
	}

	
	public void TestYNC()
	{
		modalPanel.Choice(TestClubFunction,TestSpadeFunction, TestDiamondFunction, TestHeartFunction);
		
	}

	/// <summary>
	/// Only changes the shown sprite. The four names are case-sensitive and match the strings the
	/// callbacks store, and any other string leaves the sprite as it is.
	/// </summary>
	public void setSprite(string rungParam){
		if(rungParam == "Clubs"){
			GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = club;
			
		} else if(rungParam == "Diamonds") {
			GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = diamond;
		} else if(rungParam == "Hearts") {
			GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = heart;
		} else if(rungParam == "Spades") { 
			GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = spade;
		}
	}

	public void TestClubFunction()
	{	
		Debug.Log ("Club Selected");
		GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = club;
		
		
		GameManager.Rung = "Clubs";
		
		MultiPlayerGameManager.Rung = "Clubs";
		// Only the multiplayer scene, index 5, sends the choice on; other scenes keep it only in
		// the static fields.
		if (Application.loadedLevel == 5) {
			GameObject.Find ("SFSController").GetComponent<SFSGameController> ().SelectRung ("Clubs");
		}
		
		// Needs a ToggleInputUnderNeathDialogue on this same object, or GetComponent returns null
		// here.
		this.gameObject.GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(true);
	}
	
	public void TestSpadeFunction()
	{
		Debug.Log ("Spade Selected");
		GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = spade;
				GameManager.Rung = "Spades";
				
				MultiPlayerGameManager.Rung = "Spades";
				if (Application.loadedLevel == 5) {
					GameObject.Find ("SFSController").GetComponent<SFSGameController> ().SelectRung ("Spades");
				}
				
		
		this.gameObject.GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(true);
	}

	public void TestDiamondFunction(){
		Debug.Log ("Diamond Selected");
		GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = diamond;	
		
		GameManager.Rung = "Diamonds";
		
		MultiPlayerGameManager.Rung = "Diamonds";
		if (Application.loadedLevel == 5) {
			GameObject.Find ("SFSController").GetComponent<SFSGameController> ().SelectRung ("Diamonds");
		}
		
		this.gameObject.GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(true);
	}

	public void TestHeartFunction(){
		Debug.Log ("Heart Selected");
		GameObject.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite = heart;
		
		GameManager.Rung = "Hearts";
		
		MultiPlayerGameManager.Rung = "Hearts";
		if (Application.loadedLevel == 5) {
			GameObject.Find ("SFSController").GetComponent<SFSGameController> ().SelectRung ("Hearts");
		}
		
		this.gameObject.GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(true);
	}


}
