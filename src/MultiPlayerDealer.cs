/*
 * Moves cards from the dealer CardStack to four player stacks in two timed rounds, then fans out
 * card backs and sorts the first player's hand on screen. DealCards starts a coroutine that calls
 * DealFirstSet 21 times, 0.2 seconds apart, giving five cards to each player in turn, starting
 * with the player numbered by RungSelector. Round one ends with either a check of Player1's hand
 * followed by the Manager's TestYNC, or a waiting panel naming the player choosing the rung.
 * SelectRungAndDealRemaining then copies MultiPlayerGameManager.Rung and runs DealSecondSet 33
 * times to deal eight four-card blocks, after which SetCards runs twice to animate card backs,
 * sort Player1's hand, send a distribution confirmation and snap the hand into place. globalCount,
 * cardAnimationCount and extraShuffleCount are written by the invoke coroutines and read by the
 * methods they call, so those methods depend on being driven by them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Looks up scene objects by name ("Player1" to "Player4", "Manager", "SFSController", "CardBack1"
/// to "CardBack9"), so those objects and the components read from them must exist while a deal
/// runs.
/// </summary>
public class MultiPlayerDealer : MonoBehaviour
{
	/// <summary>
	/// dealer is popped once per dealing call. The two rounds pop 20 + 32 = 52 cards, 13 per
	/// player, so dealer must hold at least 52 cards.
	/// </summary>
	public CardStack dealer, player1, player2, player3, player4;

	/// <summary>
	/// globalCount is set by InvokeMethod before each call and picks which player's block the
	/// current card belongs to; cardAnimationCount is set by InvokeMethodCards and picks the
	/// SetCards phase, 0 or 1.
	/// </summary>
	int globalCount, cardAnimationCount;

	/// <summary>
	/// Assigned in Start and played by InvokeMethod and by the first SetCards phase.
	/// </summary>
	AudioSource audio;

	/// <summary>
	/// Selects the ShowHideCards action: 0 hides, 1 re-sorts, 2 or more shows.
	/// InvokeAnimationMethod writes it after each call.
	/// </summary>
	int extraShuffleCount;
	/// <summary>
	/// Both are filled by SortCards and reused by the re-sort step of ShowHideCards, so they stay
	/// null until SortCards has run.
	/// </summary>
	List<int> sortedCards , dealtCards;

	public GameObject BtnDealAgain;

	/// <summary>
	/// Player number from 1 to 4 who receives the first block in both rounds and whose name
	/// SelectOpponentRung shows. Any other value makes DealFirstSet and DealSecondSet only log.
	/// </summary>
	int RungSelector;
	/// <summary>
	/// Holds a cardGroup value, taken either from MultiPlayerGameManager.Rung or from
	/// FindHighestRankCard.
	/// </summary>
	string Rung = string.Empty;
	string [] names = {"Q of Heart", "Beginner" , "Killer" , "Gambler" , "Boss" ,"Q of Ace"};

	/// <summary>
	/// SelectingRungPanel and TextRungSelector are shown by SelectOpponentRung; finger and
	/// CardStackGlow are turned on by the second SetCards phase in level 4.
	/// </summary>
	public GameObject SelectingRungPanel, TextRungSelector, finger, CardStackGlow;

	/// <summary>
	/// Resets the counters, the selector and the rung. Running coroutines, the card lists and the
	/// object's layer are left as they are.
	/// </summary>
	public void reInitializeDealer(){
		globalCount = 0;
		cardAnimationCount = 0;
		extraShuffleCount = 0;
		RungSelector = 0;
		Rung = string.Empty;
	}

	private void Start()
	{
		// InvokeMethod calls audio.Play on every step, so an AudioSource on this GameObject is
		// needed before any deal starts.
		audio = GetComponent<AudioSource> ();

	}

	/// <summary>
	/// 21 calls: globalCount 0 to 19 deal twenty cards, and the call at 20 finishes the round. The
	/// round takes about 21 × 0.2 = 4.2 seconds.
	/// </summary>
	public void DealCards(int Selector)
	{
		RungSelector = Selector;
		StartCoroutine(InvokeMethod(DealFirstSet, 0.2f, 21));
		// Puts this object on the Ignore Raycast layer once dealing begins. Nothing here sets it
		// back.
		gameObject.layer = LayerMask.NameToLayer ("Ignore Raycast");
	}

	/// <summary>
	/// 33 calls: globalCount 0 to 31 deal 32 cards, and the call at 32 finishes. InvokeMethod
	/// starts its counter at 0 again, so globalCount restarts for round two.
	/// </summary>
	public void DealRemainingCards(){
		StartCoroutine(InvokeMethod(DealSecondSet, 0.2f, 33));
	}

	/// <summary>
	/// Maps selectors 2, 3 and 4 to the same player number; any other value leaves 0 and looks up
	/// "Player0". DealFirstSet only reaches it from selectors 2 to 4. The message uses that
	/// player's PlayerModel first name, and the panel stays up until SelectRungAndDealRemaining
	/// hides it.
	/// </summary>
	IEnumerator SelectOpponentRung(){
		int index = 0;

		if (RungSelector == 2) {
			index = 2;
		} else if (RungSelector == 3) {
			index = 3;
		} else if (RungSelector == 4) {
			index = 4;
		} 

		string value = "Please Wait.\"" + GameObject.Find ("Player" + index).GetComponent<PlayerModel> ().playerFirstName + "\" is Selecting Rung . . .";
		SelectingRungPanel.SetActive (true);
		TextRungSelector.GetComponent<Text> ().text = value;
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// Reads the static MultiPlayerGameManager.Rung, so it must be set before this call. The
	/// selector passed decides who gets the first four-card block of round two.
	/// </summary>
	public void SelectRungAndDealRemaining(int selector){

		if (SelectingRungPanel.activeSelf) {
			SelectingRungPanel.SetActive (false);
		}
		GameObject.Find("Manager").GetComponent<TestModalPanel>().setSprite(MultiPlayerGameManager.Rung);
		Rung = MultiPlayerGameManager.Rung;

		RungSelector = selector;
		DealRemainingCards();
	}

	/// <summary>
	/// Scans the cardObjectList of the player numbered RungSelector, skips null entries
	/// (CallingCoroutine nulls played cards) and keeps the first card with the highest cardRank,
	/// because the test is strict. Ranks [null, 7, 12, 12] keep the first 12. At least one non-null
	/// entry is needed, since cardObj is read after the loop.
	/// </summary>
	void FindHighestRankCard(){
			GameObject cardObj = null;

			foreach (GameObject obj in GameObject.Find("Player" + RungSelector).GetComponent<CardStackView>().cardObjectList) {
				if (obj != null) {
					if (cardObj == null) {
						cardObj = obj;
					} else if (obj.GetComponent<CardModel>().cardRank > cardObj.GetComponent<CardModel>().cardRank) {
						cardObj = obj;
					}
				}
			}
			// Only the suit-like cardGroup of the winning card is kept, not the card itself.
			Rung = cardObj.GetComponent<CardModel>().cardGroup;

	}

	/// <summary>
	/// Each selector branch splits globalCount into eight blocks of four, and receivers rotate from
	/// the RungSelector player around 1→2→3→4→1 twice. With selector 3 and globalCount 13, the
	/// block is 13/4 = 3, which lands in the "&lt; 16" branch, so player2 gets the card. At 32 no
	/// card is dealt.
	/// </summary>
	private void DealSecondSet()
	{
		Debug.Log ("Rung Selector : " + RungSelector);
		Debug.Log ("Select Rung and Deal Remaining Cards . . .");
		Debug.Log ("Global Count : " + globalCount);

		if (RungSelector == 1) {

			if (globalCount < 4) {
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 8) {

				// The equality test fires only on the first card of a block, so the previous
				// receiver's CardStackView has all its coroutines stopped once, as the turn passes
				// on.
				if(globalCount == 4){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}

				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 12) {
				if(globalCount == 8){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 16) {
				if(globalCount == 12){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 16){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 24) {
				if(globalCount == 20){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 28) {
				if(globalCount == 24){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 32) {
				if(globalCount == 28){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
			}
		} else if (RungSelector == 2) {
			if (globalCount < 4) {
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 8) {
				if(globalCount == 4){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 12) {
				if(globalCount == 8){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 16) {
				if(globalCount == 12){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 16){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 24) {
				if(globalCount == 20){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 28) {
				if(globalCount == 24){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 32) {
				if(globalCount == 28){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player1").GetComponent<CardStackView>().StopAllCoroutines();
				StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
			}
		} else if (RungSelector == 3) {
			if (globalCount < 4) {
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 8) {
				if(globalCount == 4){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 12) {
				if(globalCount == 8){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 16) {
				if(globalCount == 12){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 16){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 24) {
				if(globalCount == 20){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 28) {
				if(globalCount == 24){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 32) {
				if(globalCount == 28){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player2").GetComponent<CardStackView>().StopAllCoroutines();
				StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
			}
		} else if (RungSelector == 4) {
			if (globalCount < 4) {
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 8) {
				if(globalCount == 4){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 12) {
				if(globalCount == 8){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 16) {
				if(globalCount == 12){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 16){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 24) {
				if(globalCount == 20){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 28) {
				if(globalCount == 24){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 32) {
				if(globalCount == 28){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));

			}
		} 
	}


	/// <summary>
	/// Same rotation as DealSecondSet but with four blocks of five. With selector 4 and globalCount
	/// 7, the block is 7/5 = 1, which lands in the "&lt; 10" branch, so player1 gets the card. The
	/// call at 20 deals nothing and closes the round.
	/// </summary>
	private void DealFirstSet()
	{
		Debug.Log ("Rung Selector : " + RungSelector);
		Debug.Log ("Deal Cards . . .");
		Debug.Log ("Global Count : " + globalCount);
		if (RungSelector == 1) {
			if (globalCount < 5) {
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 10) {

				if(globalCount == 5){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();

				}

				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 15) {

				if(globalCount == 10){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 20) {

				if(globalCount == 15){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				// Counts Player1's cards with cardRank 10 or more, reading each entry's CardModel,
				// so no entry may be null here. With zero such cards, outside level 4, the
				// deal-again button is shown; TestYNC runs either way.
				int count = 0;
				for (int i = 0; i < GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList.Count; i++) {
					if (GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList [i].GetComponent<CardModel>().cardRank >= 10) {
						count = count + 1;
					}
				}
				if (count == 0 && Application.loadedLevel != 4) {
					BtnDealAgain.SetActive (true);
				}
				GameObject.Find("Manager").GetComponent<TestModalPanel>().TestYNC();
			}
		} else if (RungSelector == 2) {
			if (globalCount < 5) {
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 10) {
				if(globalCount == 5){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 15) {
				if(globalCount == 10){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 15){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				// For selectors 2 to 4, round one ends on the waiting panel. Round two starts only
				// when SelectRungAndDealRemaining is called.
				StartCoroutine(SelectOpponentRung());
			}
		} else if (RungSelector == 3) {
			if (globalCount < 5) {
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else if (globalCount < 10) {
				if(globalCount == 5){
					GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 15) {
				if(globalCount == 10){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 15){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else {
				
				GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				StartCoroutine(SelectOpponentRung());
			}
		} else if (RungSelector == 4) {
			if (globalCount < 5) {
				Debug.Log ("Dealing to Player 4");
				player4.Push (dealer.Pop ());
			} else if (globalCount < 10) {
				if(globalCount == 5){
					GameObject.Find ("Player4").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 1");
				player1.Push (dealer.Pop ());
			} else if (globalCount < 15) {
				if(globalCount == 10){
					GameObject.Find ("Player1").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 2");
				player2.Push (dealer.Pop ());
			} else if (globalCount < 20) {
				if(globalCount == 15){
					GameObject.Find ("Player2").GetComponent<CardStackView> ().StopAllCoroutines();
				}
				Debug.Log ("Dealing to Player 3");
				player3.Push (dealer.Pop ());
			} else {
				GameObject.Find ("Player3").GetComponent<CardStackView> ().StopAllCoroutines();
				StartCoroutine(SelectOpponentRung());
			}
		}

	}

	/// <summary>
	/// Sets globalCount before each call so the called method knows its step. Sound plays when the
	/// SoundEffects preference is 0; PlayerPrefs.GetInt returns 0 for a missing key, so sound is on
	/// by default. It also plays on the closing call that deals no card.
	/// </summary>
	public  IEnumerator InvokeMethod(Action method, float interval, int invokeCount)
	{
		int i = 0;
		while (i < invokeCount)
		{
			globalCount = i;
			method.Invoke();
			if (PlayerPrefs.GetInt ("SoundEffects") == 0) {
				audio.Play ();
			}
			yield return new WaitForSeconds(interval);
			i++;
		}
	}

	/// <summary>
	/// Waits 0.5 s first. With 2 calls and an interval of 2.5 s, SetCards runs at 0.5 s with count
	/// 0 and at 3.0 s with count 1.
	/// </summary>
	public  IEnumerator InvokeMethodCards(Action method, float interval, int invokeCount)
	{
		yield return new WaitForSeconds (0.5f);
		int i = 0;
		while (i < invokeCount)
		{
			cardAnimationCount = i;
			method.Invoke();
			yield return new WaitForSeconds(interval);
			i++;
		}
	}



	/// <summary>
	/// Phase 0 animates the nine card backs and sorts Player1's hand. Phase 1 freezes the layout
	/// and places the hand at its final height.
	/// </summary>
	void SetCards(){

		if (cardAnimationCount < 1) {

			if (PlayerPrefs.GetInt ("SoundEffects") == 0) {
				audio.Play ();
			}
			GameObject cardBack = GameObject.Find ("CardBack1");
			// CardBack1–3, CardBack4–6 and CardBack7–9 each go to one of three fixed local areas,
			// each with its own tilt. All nine move at once as separate coroutines.
			StartCoroutine (AnimateCard (cardBack, new Vector3 (694, 49, cardBack.transform.position.z), 43.5f));

			cardBack = GameObject.Find ("CardBack4");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-1174, 56, cardBack.transform.position.z), 345f));

			cardBack = GameObject.Find ("CardBack7");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-113, 548, cardBack.transform.position.z), 345f));

			cardBack = GameObject.Find ("CardBack2");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (725, 69, cardBack.transform.position.z), 33.569633f));

			cardBack = GameObject.Find ("CardBack5");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-1142, 54, cardBack.transform.position.z), 333f));

			cardBack = GameObject.Find ("CardBack8");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-81, 546, cardBack.transform.position.z), 333f));

			cardBack = GameObject.Find ("CardBack3");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (757, 74, cardBack.transform.position.z), 15f));

			cardBack = GameObject.Find ("CardBack6");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-1109, 39, cardBack.transform.position.z) , 320.62115f));

			cardBack = GameObject.Find ("CardBack9");
			StartCoroutine (AnimateCard (cardBack, new Vector3 (-48, 531, cardBack.transform.position.z), 320.62115f));



			// Sorting starts while the card-back animations are still running, since both are
			// coroutines on this component.
			SortCards ();

			// Sent right after the sort animations start, not when they finish.
			GameObject.Find ("SFSController").GetComponent<SFSGameController> ().sendDistributionConfirmation ();
		} else {

			bool value = GameObject.Find ("user_glow_1").GetComponent<SpriteRenderer> ().enabled;

			// Ends every coroutine on this component, including card-back and sort animations
			// still in motion and the InvokeMethodCards loop that called this.
			StopAllCoroutines ();

			for (int i = 0; i < GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList.Count; i++) {
				GameObject card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList [i];
				// Only y is forced to -630 in world space; x and z stay wherever the stopped sort
				// animation left them.
				card.transform.position = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
			}


			// The finger and glow objects are shown only in level 4.
			if (Application.loadedLevel == 4) {
				finger.SetActive (true);
				CardStackGlow.SetActive (true);
			}
		}

	}

	void SortCards(){

		// dealtCards keeps the hand in dealt order so that, after sorting, each value can be traced
		// back to its dealt position.
		sortedCards = GameObject.Find ("Player1").GetComponent<CardStack> ().cards;
		dealtCards = new List<int> ();
		for (int i = 0; i < sortedCards.Count; i++) {
			dealtCards.Add (sortedCards [i]);
		}

		// Sorts ascending by card value; Sort then matches each sorted value back to its dealt
		// index to find the card object to move.
		sortedCards.Sort ();
		Sort (sortedCards, dealtCards);

	}

	/// <summary>
	/// For each sorted slot i, finds the last j in dealtCards with the same value (0 if none) and
	/// sends cardObjectList[j] to x = -692 + 145·i and z = 13 - i. Dealt [30, 5, 17] sorts to [5,
	/// 17, 30]: object 1 goes to x -692, object 2 to -547, object 0 to -402. cardObjectList has to
	/// be in the same order as the dealt values.
	/// </summary>
	void Sort(List<int> sortedCards, List<int> dealtCards){
		for (int i = 0; i < sortedCards.Count; i++) {

			int index = 0;
			for (int j = 0; j < dealtCards.Count; j++) {
				if (sortedCards [i] == dealtCards [j]) {
					index = j;
				}

			}


			// Null entries are skipped, but slot i still advances, so a gap stays where that card
			// would sit.
			if (GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList [index] != null) {


				// With 13 cards the last slot lands at x -692 + 1740 = 1048 and z 1. sortingOrder
				// i draws later slots on top.
				float offset = 145 * i;

				GameObject card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList [index];
				StartCoroutine (AnimateSortingCards (card, new Vector3 (-692 + offset, card.transform.position.y, 13 - i)));
				card.GetComponent<SpriteRenderer> ().sortingOrder = i;
			}
			
		}

		// Raised once every animation has been started, not once they have finished.
		MultiPlayerGameManager.inputBool = true;
	}

	/// <summary>
	/// Each frame moves 2·deltaTime of the remaining world-space distance, so the card eases out
	/// (about 3.3% per frame at 60 fps). It stops within 0.05 units.
	/// </summary>
	IEnumerator AnimateSortingCards(GameObject gameObj, Vector3 targetPosition){
		while (Vector3.Distance (gameObj.transform.position, targetPosition) > 0.05f) {
			gameObj.transform.position = Vector3.Lerp (gameObj.transform.position, targetPosition, 2f * Time.deltaTime);
			yield return null;
		}
		yield return 0;
	}

		
	/// <summary>
	/// extraShuffleCount is written after each call, so each call reads the value left by the pass
	/// before. Starting from 0, the calls read 0, 0, 1, 2 and so on.
	/// </summary>
	IEnumerator InvokeAnimationMethod(Action method, float interval, int invokeCount)
	{
		yield return new WaitForSeconds (0.5f);
		int i = 0;
		while (i < invokeCount)
		{
			method.Invoke();
			extraShuffleCount = i;
			yield return new WaitForSeconds(interval);
			i++;
		}
	}

	/// <summary>
	/// The re-sort step needs SortCards to have filled sortedCards and dealtCards.
	/// </summary>
	void ShowHideCards(){

		if (extraShuffleCount == 0) {
			HideCards ();
		}else if(extraShuffleCount == 1){
			Sort (sortedCards, dealtCards);
		}else {
			ShowCards ();
		}
	}

	/// <summary>
	/// Raises Player1's first 13 card objects to y -630 with no tilt. Indices 0 to 12 must exist
	/// and be non-null.
	/// </summary>
	void ShowCards(){

		GameObject card ;
		Vector3 targetPosition = Vector3.zero;

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[0];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[1];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[2];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition , 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[3];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[4];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[5];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[6];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[7];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[8];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[9];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[10];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition , 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[11];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[12];
		targetPosition = new Vector3 (card.transform.position.x, -630, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));
	}

	/// <summary>
	/// Lowers the same 13 cards to y -972, below the -630 row ShowCards uses.
	/// </summary>
	void HideCards(){
		GameObject card ;
		Vector3 targetPosition = Vector3.zero;

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[0];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[1];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[2];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition , 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[3];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[4];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[5];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[6];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[7];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[8];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[9];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition , 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[10];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[11];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));

		card = GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList[12];
		targetPosition = new Vector3 (card.transform.position.x, -972, card.transform.position.z);
		StartCoroutine (AnimateCard (card, targetPosition, 0));
	}


	/// <summary>
	/// Same easing as AnimateSortingCards, but at 10·deltaTime, five times faster.
	/// </summary>
	IEnumerator AnimateSortCards(GameObject gameObj, Vector3 targetPosition){
		while (Vector3.Distance (gameObj.transform.position, targetPosition) > 0.05f) {
			gameObj.transform.position = Vector3.Lerp (gameObj.transform.position, targetPosition, 10f * Time.deltaTime);
			yield return null;
		}
		yield return 0;
	}

	/// <summary>
	/// Eases localPosition by 5·deltaTime per frame. Rotation slerps toward the Z tilt at
	/// 50·deltaTime, and since Slerp clamps t at 1, it snaps fully whenever a frame takes 0.02 s or
	/// more. The loop ends on position alone.
	/// </summary>
	IEnumerator AnimateCard(GameObject gameObj, Vector3 targetPosition, float tiltAroundZ){
		while (Vector3.Distance (gameObj.transform.localPosition, targetPosition) > 0.05f) {
			gameObj.transform.localPosition = Vector3.Lerp (gameObj.transform.localPosition, targetPosition, 5f * Time.deltaTime);
			// Tilt card around Z axis
			Quaternion target = Quaternion.Euler(0, 0,tiltAroundZ);
			// Rotate card
				gameObj.transform.rotation = Quaternion.Slerp(gameObj.transform.rotation, target, Time.deltaTime * 50.0f);
					yield return null;

		}

		yield return 0;
	}

	/// <summary>
	/// Acts on this component's own GameObject: z is first forced to -5, then it heads for a random
	/// point with x in [-150, 150), y in [-100, 100) and z 2, since the integer Random.Range
	/// excludes its upper bound. The tilt is drawn from [-90, 90).
	/// </summary>
	void CallingCoroutine() {

		int x = UnityEngine.Random.Range (-150, 150);
		int y = UnityEngine.Random.Range (-100, 100);
		int z = 2;

		Vector3 targetPosition = new Vector3 (x, y, z);
		// Tilt card around Z axis
		Vector3 rotationAxis = new Vector3(0, 0, UnityEngine.Random.Range(-30, 30));
		transform.position = new Vector3 (transform.position.x, transform.position.y, -5.0f);
		float tiltAroundZ = UnityEngine.Random.Range (-90, 90);

		if (PlayerPrefs.GetInt ("SoundEffects") == 0) {
			GameObject.Find ("main screen_style_new").GetComponent<AudioSource> ().Play ();
		}
		StartCoroutine(CardDisplayCoroutine(targetPosition, rotationAxis , tiltAroundZ));

		int cardNumber = gameObject.GetComponent<CardModel> ().cardNumber;
		// Clears this card's slot in Player1's cardObjectList, which is why the scans above skip
		// nulls. cardNumber must be a valid index there.
		GameObject.Find ("Player1").GetComponent<CardStackView> ().cardObjectList [cardNumber] = null;
	}


	/// <summary>
	/// Uses the stored CardOrder + 1 so each displayed card draws above the last: stored 3 gives 4,
	/// saved as 4 on arrival. The value is written only when the card lands, so a card started
	/// before an earlier one lands reads the same stored number.
	/// </summary>
	IEnumerator CardDisplayCoroutine(Vector3 targetPosition, Vector3 rotationAxis , float tiltAroundZ)
	{
		int sortingOrder = PlayerPrefs.GetInt ("CardOrder") + 1;
		Debug.Log ("Card order is : " + sortingOrder);
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = sortingOrder;
		while (Vector3.Distance(transform.position, targetPosition) > 0.05f)
		{
			transform.position = Vector3.Lerp(transform.position, targetPosition, 10f * Time.deltaTime);
			// Tilt card around Z axis
			Quaternion target = Quaternion.Euler(0, 0,tiltAroundZ);
			// Rotate card
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5.0f);

			yield return null;

		}

		PlayerPrefs.SetInt ("CardOrder" , sortingOrder);

		// Removes the CardPlay component once the card has arrived.
		Destroy(gameObject.GetComponent<CardPlay>());
		yield return 0;
	}



	void Update(){
	}

	private void FixedUpdate()
	{
		
	}
}
