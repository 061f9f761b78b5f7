using UnityEngine;
using System.Collections;

/// <summary>
/// Slides the menu panel in and out and blocks taps under it while it is open.
/// </summary>
public class MenuScript : MonoBehaviour {

	public GameObject MenuPanel;
	private bool isPaused;
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = MenuPanel.GetComponent<Animator>();
		// Kept off until the first tap so no animation plays on load.
		anim.enabled = false;
	}

	// Open menu options when tap is done on Menu Icon
	void OnMouseDown()
	{
		PauseGame();
	}

	// Close function for Close Button of Menu Scene
	public void Close()
	{
		UnpauseGame();
	}

	//For showing the menu panel in slide animation
	public void PauseGame()
	{
		anim.enabled = true;
		anim.Play("MenuAnimation 0");
		StartCoroutine(GamePause());
		// This uses "Manager" whereas the other panels use "Sound" for the same collider toggle.
		GameObject.Find ("Manager").GetComponent<ToggleInputUnderNeathDialogue> ().ToggleGameObjectBoxCollider (false);
	}

	//For hiding the menu panel in slide animation
	public void UnpauseGame()
	{
		anim.Play("MenuAnimation");
		GameObject.Find ("Manager").GetComponent<ToggleInputUnderNeathDialogue> ().ToggleGameObjectBoxCollider (true);
		// Resets the time scale so the game runs again if GamePause had frozen it.
		Time.timeScale = 1;
	}

	//Stops the time once the menu animation is playing
	IEnumerator GamePause()
	{
		// Time is frozen only once the open animation state is reached, so the slide-in still
		// plays.
		while (!anim.GetCurrentAnimatorStateInfo(0).IsName("MenuAnimation 0"))
		{
			yield return null;
		}
		Time.timeScale = 0;
	}

	void Update () {
	
	}
}
