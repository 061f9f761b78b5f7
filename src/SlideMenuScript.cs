using UnityEngine;

public class SlideMenuScript : MonoBehaviour
{
	public GameObject pauseMenuPanel;


	
	private Animator anim;
	private bool isPaused;
	
	// Use this for initialization
	void Start ()
	{
		// Time.timeScale is global and persists across scenes, so it is reset to normal speed
		// here.
		Time.timeScale = 1.0f;
		anim = pauseMenuPanel.GetComponent <Animator> ();
		anim.enabled = false;           // At start of the game stop animation.
	}


	
	public void OnMouseDown ()
	{
		// Clicking toggles the menu, the same as Escape in Update.
		if (!isPaused) {
			PauseGame ();
		} else if (isPaused) {
			UnpauseGame ();
		}
	}

	public void Update ()
	{
		// if the ESC is pressed and if the game is not paused then pause the game.
		if (Input.GetKeyUp (KeyCode.Escape) && !isPaused) {
			PauseGame ();
		}
		// if the ESC is pressed and the game is paused then unpause the game.
		else if (Input.GetKeyUp (KeyCode.Escape) && isPaused) {
			UnpauseGame ();
		}
	}
	
	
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

		// Re-enables the colliders that were turned off when a dialogue opened.
		GameObject.Find("Sound").GetComponent<ToggleInputUnderNeathDialogue>().ToggleGameObjectBoxCollider(true);
		
		Quaternion tempRot = Quaternion.Euler(0,0,20);
		// t is clamped to 1, so any frame longer than 1 ms, e.g. 16 ms giving t = 16, snaps
		// straight to the target rotation.
		GameObject.Find("playNow").GetComponent<Transform>().rotation = Quaternion.Slerp(transform.rotation, tempRot, Time.deltaTime * 1000);
		tempRot = Quaternion.Euler(0,0,0);
		GameObject.Find("thumb").GetComponent<Transform>().rotation = Quaternion.Slerp(transform.rotation, tempRot, Time.deltaTime * 1000);
	}
}
