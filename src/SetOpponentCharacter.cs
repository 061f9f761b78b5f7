/*
 * Gives the three opponent seats distinct avatars chosen from six and keeps the choice in
 * GameManager statics, so later scene loads reuse it. It then writes each seat's sprite, name text
 * and name sorting order. The value 6 means a seat has no avatar yet, since RandomNumber only
 * returns 0 to 5.
 */
using UnityEngine;

public class SetOpponentCharacter : MonoBehaviour {
	public Sprite[] sprites;
	public string[] names;
	
	int character1 = 6, character2 = 6, character3 = 6;
	
	
	// Use this for initialization
	void Start () {
		// If any seat has no avatar, all three are rolled again; sprites and names need at least
		// six entries each.
		if(GameManager.character1 == 6 || GameManager.character2 == 6 || GameManager.character3 == 6)
		{
			GameManager.character1 = GenerateRandomNumber();
			GameManager.character2 = GenerateRandomNumber();
			GameManager.character3 = GenerateRandomNumber();
		}
		
		GameObject.Find("AvatarPlayer2").GetComponent<SpriteRenderer>().sprite = sprites[GameManager.character1];
		GameObject.Find("UserNamePlayer2").GetComponent<TextMesh>().text = names[GameManager.character1];
		GameObject.Find("UserNamePlayer2").GetComponent<MeshRenderer>().sortingOrder = 57;
		GameObject.Find("AvatarPlayer3").GetComponent<SpriteRenderer>().sprite = sprites[GameManager.character2];
		GameObject.Find("UserNamePlayer3").GetComponent<TextMesh>().text = names[GameManager.character2];
		GameObject.Find("UserNamePlayer3").GetComponent<MeshRenderer>().sortingOrder = 57;
		GameObject.Find("AvatarPlayer4").GetComponent<SpriteRenderer>().sprite = sprites[GameManager.character3];
		GameObject.Find("UserNamePlayer4").GetComponent<TextMesh>().text = names[GameManager.character3];
		GameObject.Find("UserNamePlayer4").GetComponent<MeshRenderer>().sortingOrder = 57;
	}

	
	// Update is called once per frame
	void Update () {

	}
	
	int GenerateRandomNumber()
	{
		int random = RandomNumber();
		
		// Rejects any value held by a seat, including old values not yet replaced. Example:
		// starting from 6,6,6, seat 1 takes 4, seat 2 must avoid 4, and seat 3 must avoid both
		// earlier picks.
		while(GameManager.character1 == random || GameManager.character2 == random || GameManager.character3 == random)
		{
			random = RandomNumber();
		}
		return random;
	}
	
	int RandomNumber()
	{
		return Random.Range(0,6);
	}
}
