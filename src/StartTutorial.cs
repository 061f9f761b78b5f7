using UnityEngine;
using System.Collections;

public class StartTutorial : MonoBehaviour {
	public GameObject LoadingPanel;
	public GameObject TutorialPanel;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void StartTutorialScene()
	{
		StartCoroutine (LoadTutorial ());
	}
	
	//This function is called when the user clicks on proceed button from the Tutorial scene.
	//It will load the first scene.
	public void PlayNow ()
	{
		GameManager.inputBool=false;
		// Games started from the tutorial give player 0 the first turn, unlike the 1 used from the
		// menu.
		GameManager.playerTurn = 0;
		GameManager.showCard = 0;
		GameManager.RungSelector = 1;
		
		StartCoroutine (LoadGame ());
	}
	
	IEnumerator LoadGame ()
	{
		LoadingPanel.SetActive (true);
		// Waiting for the end of the frame lets the loading panel render before the blocking load.
		yield return new WaitForEndOfFrame ();
		Application.LoadLevel (3);
		yield return 0;
	}
	
	IEnumerator LoadTutorial ()
	{
		LoadingPanel.SetActive (true);
		yield return new WaitForEndOfFrame ();
		// Level 4 is the tutorial; PlayNow later loads the table at level 3.
		Application.LoadLevel (4);
		yield return 0;
	}
}
