using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartGame : MonoBehaviour
{
	public GameObject thumb;
	public GameObject WaitPanel;
	
	public GameObject pauseMenuPanel;
	private Animator anim;
	private bool isPaused;
	public GameObject TutorialPanel;
	
	// Use this for initialization
	void Start ()
	{
		anim = pauseMenuPanel.GetComponent <Animator> ();
		anim.enabled = false;           // At start of the game stop animation.
	}
	

	public void OnMouseDown ()
	{

		// LoadLevel runs up to its first yield inside this call, so the wait panel is shown before
		// the code below runs.
		StartGameLevel ();

				Quaternion tempRot = Quaternion.Euler(0,0,40);
				// With t = deltaTime * 1000 clamped to 1, this snaps to 40 degrees on any frame
				// over 1 ms.
				transform.rotation = Quaternion.Slerp(transform.rotation, tempRot, Time.deltaTime * 1000);
				tempRot = Quaternion.Euler(0,0,15);
				thumb.transform.rotation = Quaternion.Slerp(transform.rotation, tempRot, Time.deltaTime * 1000);
		
		
	
		
				// Runs before the scene changes, on every Play Now press, including the tutorial
				// path.
				GameObject.Find ("SfsController").GetComponent<LobbyController> ().reset ();
	
	
	}

	// PlayWith beginners
	public void PlayWithBeginners ()
	{
		GameManager.inputBool=false;
		GameManager.playerTurn = 1;	//Changed from 2 to 1.  Because there is no option of starting the game.
		GameManager.showCard = 0;
		GameManager.RungSelector = 1;
		// 500 is the starting balance when the key is missing, so a first Beginners game leaves
		// 475.
		PlayerPrefs.SetInt ("AvailableCoins", PlayerPrefs.GetInt ("AvailableCoins", 500) - 25);		//Decrement 25 rupees , since user clicked PlayWithBeginners button.
		
		StartCoroutine (LoadLevel ());
	}


	// PlayWithExperts
	public void PlayWithExperts ()
	{
		GameManager.inputBool=false;
		GameManager.playerTurn = 1;	
		GameManager.showCard = 0;
		GameManager.RungSelector = 1;
		// From the 500 default this leaves 450.
		PlayerPrefs.SetInt ("AvailableCoins", PlayerPrefs.GetInt ("AvailableCoins", 500) - 50); //Decrement 50 rupees , since user clicked PlayWithExperts button.
		StartCoroutine (LoadLevel ());
	}


	// PlayWithGamblers
	public void PlayWithGamblers ()
	{
		GameManager.inputBool=false;
		GameManager.playerTurn = 1;	
		GameManager.showCard = 0;
		GameManager.RungSelector = 1;
		// From the 500 default this leaves 400.
		PlayerPrefs.SetInt ("AvailableCoins", PlayerPrefs.GetInt ("AvailableCoins", 500) - 100); //Decrement 100 rupees , since user clicked PlayWithGamblers button.
		StartCoroutine (LoadLevel ());
	}
	
	

	//This function is called when the user clicks on PlayNow. from GamePlayScene. The difference between playwithbeginners and startgamelevel is that the PlayWithbeginnersButton will be visible beginnor but startgamelevel will be not be
	//visible for beginners in the GamePlayScene.
	
	public void StartGameLevel ()
	{
		// The banner is hidden on both paths, before loading the table or showing the tutorial.
		AdMobBannerScript.HideBanner ();
		
		
		//If the user hasn't interacted with the application since the day he downloaded it then startTutorial is performed.
		//If the user has interacted atleast once then he won't see the tutorial.
		
		//If the user hasn't interacted with the application at all 
		//e.g. the key "FirstRun" is not present in the preference file then call start tutorial, which will show continue button.
		
		//We will make sure that when the PlayNowButton is clicked in tutorial scene the PlayerPrefs var is set.
		
		
		if (PlayerPrefs.HasKey ("FirstRun")) {
			
			
			// Only the presence of FirstRun is checked, never its value.
			GameManager.inputBool=false;
			GameManager.playerTurn = 1;	
			GameManager.showCard = 0;
			GameManager.GameFinished = false;
			GameManager.RungSelector = 1;
				
			
		
				StartCoroutine (LoadLevel ());
			
		} else {
			
			//Tutorial case
			
			Debug.Log ("Start Tutorial");
			// The tutorial path charges nothing and loads no scene.
			TutorialPanel.SetActive(true);
		}
	}

	
	//To make the game load smoothly when the user clicks on startbutton.
	IEnumerator LoadLevel ()
	{
		// Waiting for the end of the frame lets the wait panel render before the blocking load.
		WaitPanel.SetActive (true);
		yield return new WaitForEndOfFrame ();
		// Level 3 is the main table scene.
		Application.LoadLevel (3);
		yield return 0;
	}
	
	/// <summary>
	/// The animator is disabled in Start so the panel stays still until the first pause.
	/// </summary>
	public void PauseGame ()
	{
		anim.enabled = true;
		anim.Play ("EntryFeePanelSlideIn");

		isPaused = true;
		
	}
	
	public void UnpauseGame ()
	{
		isPaused = false;
		anim.Play ("EntryFeePanelSlideIn 0");
	}
}
