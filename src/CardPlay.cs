/*
 * Handles taps on the human player's cards: a first tap raises a card in Player1's hand, and a
 * second tap on that raised card plays it. Playing pushes the card onto the CurrentTrickViewer and
 * TrickCollection stacks, empties its hand slot and advances GameManager.playerTurn through 1 to
 * 4. It also starts a coroutine that flies the card to a random spot. CheckSenior picks the
 * leading card of the current trick into SeniorObject, which decides whether the cut effect shows.
 * On loaded level 4, tutorial hint objects are shown or hidden.
 */
using UnityEngine;
using System; 
using System.Collections;

public class CardPlay: MonoBehaviour
{
	Vector3  rotationAxis;
	SpriteRenderer spriteRenderer;
	Vector3 firstPressPos;
	Vector2 currentSwipe;
	Vector3 secondPressPos;
    Vector3 currentPressPos;

	/// <summary>
	/// Holds the result of CheckSenior, which only seeds it from the first card when it is null, so
	/// it is cleared before each check.
	/// </summary>
	GameObject SeniorObject;

    public GameObject WrongCardPanel;
	public GameObject CutSplash; 
    public GameObject DragFinger;
    public GameObject PressFinger;
    public GameObject CardGlow;
    public GameObject CardStackGlow;
    public GameObject PlayNowPanel;

	/// <summary>
	/// Each frame the card moves a 10*deltaTime share of the remaining gap, about a sixth at 60
	/// fps, so it slows as it nears the target. It stops within 0.05 units, while the rotation
	/// eases toward tiltAroundZ degrees about Z.
	/// </summary>
	IEnumerator  AnimatePlayedCard(Vector3 targetPosition,Vector3 rotationAxis,float tiltAroundZ,int cardNumber, int cardIndex, string player){

        // CardOrder keeps the last sorting order used, so each played card draws above the
        // previous one; it is saved only after arrival.
        int sortingOrder = PlayerPrefs.GetInt("CardOrder")+1;
        Debug.Log("Card order is : " + sortingOrder);
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
		while(Vector3.Distance( transform.position, targetPosition) >0.05f)
		{
			transform.position= Vector3.Lerp( transform.position, targetPosition, 10f * Time.deltaTime);

			Quaternion target = Quaternion.Euler(0,0,tiltAroundZ);
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5.0f);
          
            
        	yield return null;
		}
        if (Application.loadedLevel == 4) {
            yield return new WaitForSeconds(1);
            PlayNowPanel.SetActive(true);
        }
       
        PlayerPrefs.SetInt("CardOrder",sortingOrder);
		Destroy (this.gameObject.GetComponent <CardPlay>());
		Destroy (this.gameObject);

		// The flying copy is gone, so the matching TrickCollection card, found by cardIndex and
		// pushed with the same target and tilt, is shown in its place.
		GameObject trickCollection =  GameObject.Find("TrickCollection");
		trickCollection.GetComponent<CardStackView>().cardObjectList.Find(card => card.GetComponent<CardModel>().cardIndex == cardIndex).GetComponent<SpriteRenderer>().enabled = true;
		if (player == "Player1") {
            yield return new WaitForSeconds (1);
			GameLogic.AllowCardPlay = true;
		}
		else {
			GameLogic.AllowCardPlay = true;
		}
		yield return 0;
	}

	public void CheckSenior(){
		// Keeps the first card, then replaces it only by a Rung or SurRung card. A SurRung senior
		// gives way to a higher SurRung card or to any Rung card, and a Rung senior gives way only
		// to a higher Rung card.
		foreach (GameObject card in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList) {
			if (SeniorObject == null) {
				SeniorObject = card;
			} else {
				if (card.GetComponent<CardModel> ().cardGroup == GameManager.SurRung || card.GetComponent<CardModel> ().cardGroup == GameManager.Rung) {
					if (SeniorObject.GetComponent<CardModel> ().cardGroup == GameManager.SurRung && SeniorObject.GetComponent<CardModel> ().cardGroup == GameManager.Rung) {
						if (card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank) {
							SeniorObject = card;
						}
					} else if (SeniorObject.GetComponent<CardModel> ().cardGroup == GameManager.SurRung) {
						if (card.GetComponent<CardModel> ().cardGroup == GameManager.SurRung && card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank) {
							SeniorObject = card;
						} else if (card.GetComponent<CardModel> ().cardGroup == GameManager.Rung) {
							SeniorObject = card;
						}
					} else if (SeniorObject.GetComponent<CardModel> ().cardGroup == GameManager.Rung && card.GetComponent<CardModel> ().cardGroup == GameManager.Rung) {
						if (card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank) {
							SeniorObject = card;
						}
					}
				}
			}
		}
	}

	void OnMouseDown(){
		if(gameObject.GetComponent<CardModel>().playerNumber == 1){
		// Counts SurRung cards still in hand, skipping the null slots left by played cards.
		int surRungCount = 0;
		for(int i = 0;i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++){
			if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i] != null && GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i].GetComponent<CardModel>().cardGroup == GameManager.SurRung) {
				surRungCount++;
			}
		}
			// Selection needs input enabled and player 1's turn, plus one of: the card is SurRung,
			// SurRung is empty, or the hand holds no SurRung card. Tapping another group while
			// holding SurRung cards shows the wrong-card panel.
			if(GameManager.inputBool == true && GameManager.playerTurn == 1 && (((transform.GetComponent<CardModel>().cardGroup == GameManager.SurRung) || GameManager.SurRung == string.Empty) || surRungCount == 0)){
				// Lowers all other cards to -630, so at most one card stays raised.
				for (int i = 0; i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++) {
					int cardNumber = gameObject.GetComponent<CardModel>().cardNumber;
					if (cardNumber != i && GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i] != null) {
						GameObject card = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i];
						card.transform.position = new Vector3(card.transform.position.x, -630, card.transform.position.z);
					}
				}
                firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				// The exact comparison works because the raise below writes exactly -530.
				if(transform.position.y ==  -530){
					SeniorObject = null;
					CheckSenior();
					if(SeniorObject != null){
						// The cut effect needs a Rung card, Rung differing from SurRung, and a
						// senior that is not Rung or is a lower Rung card.
						if(SeniorObject.GetComponent<CardModel> ().cardGroup != GameManager.Rung || ( SeniorObject.GetComponent<CardModel> ().cardGroup == GameManager.Rung && SeniorObject.GetComponent<CardModel> ().cardRank < transform.gameObject.GetComponent<CardModel>().cardRank ) ){
							if (transform.gameObject.GetComponent<CardModel>().cardGroup == GameManager.Rung && GameManager.SurRung != GameManager.Rung) {
								CutSplash.GetComponent<CutSplash>().CutEffect();
							}
						}
					}
                    if (Application.loadedLevel == 4)
                    {
                        PressFinger.SetActive(false);
                        DragFinger.SetActive(false);
                        CardStackGlow.SetActive(false);
                        CardGlow.SetActive(false);
                        PlayerPrefs.SetInt("FirstRun", 1);
                    }
					playCard("Player1",this.gameObject);
				}else{

                    if (Application.loadedLevel == 4)
                    {
                        PressFinger.SetActive(false);
                        DragFinger.SetActive(true);
                        CardStackGlow.SetActive(false);
                        CardGlow.SetActive(true);
                        DragFinger.transform.position = new Vector3(transform.position.x, DragFinger.transform.position.y, DragFinger.transform.position.z);
                        CardGlow.transform.position = new Vector3(transform.position.x,-530,transform.position.z);
                    }
					transform.position = new Vector3(transform.position.x, -530, transform.position.z);

				}
                Debug.Log("Mouse Down");
            }
			else if(GameManager.inputBool == true && GameManager.playerTurn == 1 && surRungCount != 0){
				// Sound plays only while SoundEffects is 0, which is also its default.
				if (PlayerPrefs.GetInt ("SoundEffects", 0) == 0) {
					GameObject.Find("Rung").GetComponent<AudioSource>().Play();
				}
            	WrongCardPanel.SetActive(true);
				GameManager.MessageDisplayTime = Time.time + 2.0f;
			}
			else if(GameManager.inputBool == true && GameManager.playerTurn != 1)
            {
				if (PlayerPrefs.GetInt ("SoundEffects", 0) == 0) {
					GameObject.Find("Rung").GetComponent<AudioSource>().Play();
				}
			} 
		}
	}
	public void playCard(string player,GameObject cardObject){
		// The integer Random.Range excludes its maximum. The target is therefore x -150..149 and y
		// -150..-51 at z 2, and the tilt is an integer from -90 to 89.
		int RandomX = UnityEngine.Random.Range (-150, 150);
		int RandomY = UnityEngine.Random.Range (-150, -50);
		int RandomZ = 2;
		
		Vector3 targetPosition = new Vector3(RandomX,RandomY,RandomZ);
		rotationAxis = new Vector3(0,0,UnityEngine.Random.Range(-30,30));
		transform.position = new Vector3(transform.position.x,transform.position.y,-5);
		float degreeRandomZ=UnityEngine.Random.Range(-90,90);

        if (PlayerPrefs.GetInt("SoundEffects",0) == 0)
        {
		    GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
        }
		int cardNumber = cardObject.GetComponent<CardModel>().cardNumber;
		int cardIndex = cardObject.GetComponent<CardModel>().cardIndex;
		StartCoroutine( AnimatePlayedCard(targetPosition,rotationAxis, degreeRandomZ,cardNumber,cardIndex,player));
		int playerNumber = cardObject.GetComponent<CardModel>().playerNumber;
		GameObject.Find("CurrentTrickViewer").GetComponent<CardStack>().Push(cardIndex, playerNumber);
		GameObject.Find("TrickCollection").GetComponent<CardStack>().Push(cardIndex, targetPosition,degreeRandomZ);
		// Nulling instead of removing keeps list indices equal to cardNumber.
		GameObject.Find(player).GetComponent<CardStackView>().cardObjectList[cardNumber] = null;
		
		Debug.Log((GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count + 1) %4);
		// The turn passes on unless the count plus one is a multiple of 4. With 5 cards, 6 % 4 is
		// 2, so turn 4 wraps to 1; with 3 cards it stays.
		if ((GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count + 1) %4 != 0) {
			if (GameManager.playerTurn < 4) {
				GameManager.playerTurn ++;
			}
			else {
				GameManager.playerTurn = 1;
			}
		}
	}
}
