/*
 * Handles the buttons shown after a rung is picked or a hand ends. It hides the PanelBackGround
 * object, and outside scene 5 it deals the remaining cards through DebugDealer. It restarts play
 * either by reloading the table scene or by asking the multiplayer controller to deal again.
 */
using UnityEngine;

public class SelectRung : MonoBehaviour
{

	public GameObject WaitPanel;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnMouseDown ()
	{
		int c = GameObject.Find ("CardDealer").GetComponent <CardStack> ().CardCount;

		GameObject.Find ("PanelBackGround").SetActive (false);

	}

	public void RungSelected ()
	{
		int c = GameObject.Find ("CardDealer").GetComponent <CardStack> ().CardCount;

		if (Application.loadedLevel != 5) {
			GameObject.Find ("main screen_style_new").GetComponent<DebugDealer> ().DealRemainingCards ();
			
		}

		GameObject.Find ("PanelBackGround").SetActive (false);
	}

	public void DealAgain ()
	{
		if (Application.loadedLevel == 3) {
			WaitPanel.SetActive (true);


			// Clears the static turn, card and input flags so that the reloaded table scene starts
			// from player 0.
			GameManager.playerTurn = 0;
			GameManager.showCard = 0;
			GameManager.previousPlayerTurn = 0;
			GameManager.isPlayerChangeable = false;
			GameManager.isCollectingTrick = false;
			GameManager.inputBool = false;

			Application.LoadLevel ("MainTableSceneNew");
			GameManager.playAgain = true;
		} else if (Application.loadedLevel == 5) {
			// Scene 5 uses MultiPlayerGameManager state instead, and the new deal comes from
			// SFSGameController rather than from a scene reload.
			MultiPlayerGameManager.showCard = 0;
			MultiPlayerGameManager.inputBool = false;
			MultiPlayerGameManager.playAgain = true;
			GameObject.Find ("SFSController").GetComponent<SFSGameController> ().dealAgain ();	//To generate cards in multiplayer, SFSController is used. 
		}

	}


}
