/*
 * Fills the end-of-game panel once, in Start. It plays the panel sound, chooses the profile
 * sprites by the local player's id, writes each player's trick count and the two team scores,
 * copies avatars and first names, and activates the winning side's objects. Values come from
 * MultiPlayerGameManager statics, the SFSController object and the Player1 to Player4 objects, so
 * all of these must be set before the panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerWinningScreen : MonoBehaviour {

	public GameObject winner1;
	public GameObject winner2;
	public GameObject glow1;
	public GameObject glow2;
	public GameObject profile1,profile2,profile3,profile4;
	public Sprite imgProfile1_new,imgProfile2_new;

	// Use this for initialization
	void Start ()
	{
        // The sound plays when SoundEffects is 0, which is also its value when never set.
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0){
            GameObject.Find("PanelWinningScreen").GetComponent<AudioSource>().Play();
        }
		int id = GameObject.Find ("SFSController").GetComponent<SFSGameController> ().getPlayerId ();
		// Odd ids give profiles 1 and 3 the first new sprite and profiles 2 and 4 the second; even
		// ids swap them. For example, id 3 takes the first arrangement and id 2 the second.
		if (id % 2 != 0) {
			profile1.GetComponent<Image>().sprite = imgProfile1_new;
			profile2.GetComponent<Image>().sprite = imgProfile2_new;
			profile3.GetComponent<Image>().sprite = imgProfile1_new;
			profile4.GetComponent<Image>().sprite = imgProfile2_new;
		} else {
			profile1.GetComponent<Image>().sprite = imgProfile2_new;
			profile2.GetComponent<Image>().sprite = imgProfile1_new;
			profile3.GetComponent<Image>().sprite = imgProfile2_new;
			profile4.GetComponent<Image>().sprite = imgProfile1_new;
		}
		GameObject.Find ("WinTrickPlayer1").GetComponent<Text> ().text = "Tricks : " + MultiPlayerGameManager.tricksPlayer1;
		GameObject.Find ("WinTrickPlayer2").GetComponent<Text> ().text = "Tricks : " + MultiPlayerGameManager.tricksPlayer2;
		GameObject.Find ("WinTrickPlayer3").GetComponent<Text> ().text = "Tricks : " + MultiPlayerGameManager.tricksPlayer3;
		GameObject.Find ("WinTrickPlayer4").GetComponent<Text> ().text = "Tricks : " + MultiPlayerGameManager.tricksPlayer4;

		// Scores below 10 get a leading zero, so 7 shows as 07 and 12 stays 12.
		if (MultiPlayerGameManager.scoreTeam1 < 10) {
			GameObject.Find ("WinScoreTeam1").GetComponent<Text> ().text = "0" + MultiPlayerGameManager.scoreTeam1;
		} else {
			GameObject.Find ("WinScoreTeam1").GetComponent<Text> ().text = "" + MultiPlayerGameManager.scoreTeam1;
		}

		if (MultiPlayerGameManager.scoreTeam2 < 10) {
			GameObject.Find ("WinScoreTeam2").GetComponent<Text> ().text = "0" + MultiPlayerGameManager.scoreTeam2;
		} else {
			GameObject.Find ("WinScoreTeam2").GetComponent<Text> ().text = "" + MultiPlayerGameManager.scoreTeam2;
		}

		// Pairs ImageProfileN and NamePlayerN with the PlayerModel of PlayerN.
		GameObject.Find ("ImageProfile1").GetComponent<Image> ().sprite = GameObject.Find ("Player1").GetComponent<PlayerModel> ().playerAvatar;
		GameObject.Find ("NamePlayer1").GetComponent<Text> ().text = GameObject.Find ("Player1").GetComponent<PlayerModel> ().playerFirstName;
		GameObject.Find ("ImageProfile3").GetComponent<Image> ().sprite = GameObject.Find ("Player3").GetComponent<PlayerModel> ().playerAvatar;
		GameObject.Find ("NamePlayer3").GetComponent<Text> ().text = GameObject.Find ("Player3").GetComponent<PlayerModel> ().playerFirstName;
		GameObject.Find ("ImageProfile2").GetComponent<Image> ().sprite = GameObject.Find ("Player2").GetComponent<PlayerModel> ().playerAvatar;
		GameObject.Find ("NamePlayer2").GetComponent<Text> ().text = GameObject.Find ("Player2").GetComponent<PlayerModel> ().playerFirstName;
		GameObject.Find ("ImageProfile4").GetComponent<Image> ().sprite = GameObject.Find ("Player4").GetComponent<PlayerModel> ().playerAvatar;
		GameObject.Find ("NamePlayer4").GetComponent<Text> ().text = GameObject.Find ("Player4").GetComponent<PlayerModel> ().playerFirstName;


		// Players 1 and 3 are compared with players 2 and 4 by summed tricks, and a tie activates
		// winner2; for example, 3 + 4 against 5 + 2 gives 7 each.
		if (MultiPlayerGameManager.tricksPlayer1 + MultiPlayerGameManager.tricksPlayer3 > MultiPlayerGameManager.tricksPlayer2 + MultiPlayerGameManager.tricksPlayer4) {
			winner1.SetActive (true);
			glow1.SetActive (true);
		} else {
			winner2.SetActive (true);
			glow2.SetActive (true);
		}
	}


	
	// Update is called once per frame
	void Update ()
	{
	
	}

}
