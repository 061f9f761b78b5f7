/*
 * Fills the end-of-game screen once when it starts, reading everything from GameManager's static
 * fields. It may play the panel's audio, writes each player's tricks and both team scores, then
 * sets portraits and names for the four seats. The other three seats use GameManager's character
 * numbers as indexes into the sprites and names arrays, so both arrays must cover every value
 * those fields can hold. Last, it shows one of two winner banners with its glow.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenScript : MonoBehaviour {

    public Sprite[] sprites;
    public string[] names;

    public GameObject winner1;
    public GameObject winner2;

    public GameObject glow1;
    public GameObject glow2;
    
	// Use this for initialization
	void Start () {
        // The sound plays only when SoundEffects is 0, which is also the value returned when the
        // key was never saved.
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            GameObject.Find("PanelWinningScreen").GetComponent<AudioSource>().Play();
        }
        

			GameObject.Find ("WinTrickPlayer1").GetComponent<Text> ().text = "Tricks : " + GameManager.tricksPlayer1;
			GameObject.Find ("WinTrickPlayer2").GetComponent<Text> ().text = "Tricks : " + GameManager.tricksPlayer2;
			GameObject.Find ("WinTrickPlayer3").GetComponent<Text> ().text = "Tricks : " + GameManager.tricksPlayer3;
			GameObject.Find ("WinTrickPlayer4").GetComponent<Text> ().text = "Tricks : " + GameManager.tricksPlayer4;

			// Pads single-digit scores with a leading zero, so 7 shows as "07" while 12 shows as
			// "12".
			if(GameManager.scoreTeam1<10)
			{
				GameObject.Find("WinScoreTeam1").GetComponent<Text>().text = "0" + GameManager.scoreTeam1;       
			}
			else{
				GameObject.Find("WinScoreTeam1").GetComponent<Text>().text = "" + GameManager.scoreTeam1; 
			}
			
			if(GameManager.scoreTeam2<10)
			{                
				GameObject.Find("WinScoreTeam2").GetComponent<Text>().text = "0" + GameManager.scoreTeam2;    
			}
			else{
				GameObject.Find("WinScoreTeam2").GetComponent<Text>().text = "" + GameManager.scoreTeam2;
			}


			// Without a stored picture, seat 1 keeps whatever image and name the scene already
			// holds.
			if (GameManager.userProfilePicture != null) {
				GameObject.Find ("ImageProfile1").GetComponent<Image> ().sprite = GameManager.userProfilePicture;
				GameObject.Find ("NamePlayer1").GetComponent<Text> ().text = GameManager.userProfileName;
			}
        
				GameObject.Find ("ImageProfile3").GetComponent<Image>().sprite = sprites [GameManager.character2];
        GameObject.Find ("NamePlayer3").GetComponent<Text>().text = names [GameManager.character2];

				GameObject.Find ("ImageProfile2").GetComponent<Image>().sprite = sprites [GameManager.character1];
        GameObject.Find ("NamePlayer2").GetComponent<Text>().text = names [GameManager.character1];
				GameObject.Find ("ImageProfile4").GetComponent<Image>().sprite = sprites [GameManager.character3];
        GameObject.Find ("NamePlayer4").GetComponent<Text>().text = names [GameManager.character3];

        // Players 1 and 3 are summed against players 2 and 4, and a tie falls to the else branch
        // and shows the second banner.
        if (GameManager.tricksPlayer1 + GameManager.tricksPlayer3 > GameManager.tricksPlayer2 + GameManager.tricksPlayer4)
        {
            winner1.SetActive(true);
            glow1.SetActive(true);
        }
        else
        {
            winner2.SetActive(true);
            glow2.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
