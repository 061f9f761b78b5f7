using UnityEngine;

public class Coins : MonoBehaviour {

	int coins;
	public GameObject AvailableCoins;
	// Use this for initialization
	void Start () {
		// Shows 500 when AvailableCoins has never been stored.
		coins = PlayerPrefs.GetInt ("AvailableCoins",500);
		AvailableCoins.GetComponent<TextMesh> ().text = ""+coins;
	}
	
	// Update is called once per frame
	void Update () {
		// Rereads every frame, so balance changes made elsewhere show at once.
		coins = PlayerPrefs.GetInt ("AvailableCoins",500);
		AvailableCoins.GetComponent<TextMesh> ().text = ""+coins;
	}
}
