/*
 * Button handlers for the end-of-game panel that reset static game state and then load another
 * scene. There is a single-player variant working on GameManager and a multiplayer variant working
 * on MultiPlayerGameManager. Each handler shows WaitPanel first and then clears the turn, trick
 * and message fields. The play-again pair keeps team scores and characters and reloads the game
 * scene by name. The quit pair also zeroes scores, sets characters to 6 and loads a scene by build
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinningFunc : MonoBehaviour {

    public GameObject WaitPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Team scores and character fields are left unchanged, so they carry into the next game.
    /// </summary>
    public void PlayAgain()
    {
         WaitPanel.SetActive(true);
         GameManager.playerTurn = 0;
         GameManager.showCard = 0;
         GameManager.previousPlayerTurn = 0;  
         GameManager.isPlayerChangeable = false;
         GameManager.isCollectingTrick = false;
         GameManager.inputBool = false;
         GameManager.MessageDisplayTime = 0;
         GameManager.GameFinished = false;

         // Application.LoadLevel does not end this method. The assignments below still run, and
         // because they write static fields, their values outlive the scene change.
         Application.LoadLevel("MainTableSceneNew");
         GameManager.playAgain = true;
         GameManager.tricksPlayer1 = 0;
         GameManager.tricksPlayer2 = 0;
         GameManager.tricksPlayer3 = 0;
         GameManager.tricksPlayer4 = 0;          
        
    }

    /// <summary>
    /// Works like PlayAgain but on MultiPlayerGameManager, and it also resets the network
    /// controller.
    /// </summary>
    public void PlayAgainMultiPlayer()
    {
        WaitPanel.SetActive(true);
        MultiPlayerGameManager.playerTurn = 0;
        MultiPlayerGameManager.showCard = 0;
        MultiPlayerGameManager.previousPlayerTurn = 0;
        MultiPlayerGameManager.isPlayerChangeable = false;
        MultiPlayerGameManager.isCollectingTrick = false;
        MultiPlayerGameManager.inputBool = false;
        MultiPlayerGameManager.MessageDisplayTime = 0;
        MultiPlayerGameManager.GameFinished = false;

        // Needs an active object named SFSController, and the reset happens before the scene
        // changes.
        GameObject.Find("SFSController").GetComponent<SFSGameController>().reset();
        Application.LoadLevel("MultiplayerGameScene");
        MultiPlayerGameManager.playAgain = true;
        MultiPlayerGameManager.tricksPlayer1 = 0;
        MultiPlayerGameManager.tricksPlayer2 = 0;
        MultiPlayerGameManager.tricksPlayer3 = 0;
        MultiPlayerGameManager.tricksPlayer4 = 0;
    }

    public void Quit()
    {
        WaitPanel.SetActive(true);
        // Quit sets playerTurn to 1, whereas both play-again handlers set 0.
        GameManager.playerTurn = 1;
        GameManager.showCard = 0;
        GameManager.previousPlayerTurn = 0;
        GameManager.isCollectingTrick = false;
        GameManager.isPlayerChangeable = false;
        GameManager.inputBool = false;
        // This handler sets playAgain to true, while QuitMultiPlayer sets its counterpart to
        // false.
        GameManager.playAgain = true;
        GameManager.MessageDisplayTime = 0;
        GameManager.scoreTeam1 = 0;
        GameManager.scoreTeam2 = 0;
        GameManager.tricksPlayer1 = 0;
        GameManager.tricksPlayer2 = 0;
        GameManager.tricksPlayer3 = 0;
        GameManager.tricksPlayer4 = 0;
        GameManager.character1 = 6;
        GameManager.character2 = 6;
        GameManager.character3 = 6;
        GameManager.GameFinished = false;
        GameManager.RungSelector = 1;

        // The scene is chosen by build index, so the order in the build settings decides where
        // this goes.
        Application.LoadLevel(0);
    }

    public void QuitMultiPlayer()
    {
        WaitPanel.SetActive(true);
        MultiPlayerGameManager.playerTurn = 1;
        MultiPlayerGameManager.showCard = 0;
        MultiPlayerGameManager.previousPlayerTurn = 0;
        MultiPlayerGameManager.isCollectingTrick = false;
        MultiPlayerGameManager.isPlayerChangeable = false;
        MultiPlayerGameManager.inputBool = false;
        MultiPlayerGameManager.playAgain = false;
        MultiPlayerGameManager.MessageDisplayTime = 0;
        MultiPlayerGameManager.scoreTeam1 = 0;
        MultiPlayerGameManager.scoreTeam2 = 0;
        MultiPlayerGameManager.tricksPlayer1 = 0;
        MultiPlayerGameManager.tricksPlayer2 = 0;
        MultiPlayerGameManager.tricksPlayer3 = 0;
        MultiPlayerGameManager.tricksPlayer4 = 0;
        MultiPlayerGameManager.character1 = 6;
        MultiPlayerGameManager.character2 = 6;
        MultiPlayerGameManager.character3 = 6;
        MultiPlayerGameManager.GameFinished = false;
        MultiPlayerGameManager.RungSelector = 1;

        GameObject.Find("SFSController").GetComponent<SFSGameController>().reset();
        // Loads build index 2, a different destination from the single-player Quit, which loads
        // index 0.
        Application.LoadLevel(2);
    }

}
