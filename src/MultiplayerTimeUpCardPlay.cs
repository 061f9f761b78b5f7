/*
 * Picks and plays a card from the hand object named Player1. PlayCard chooses a strategy from how
 * many cards TrickCollection holds, whose turn it is and which card leads the trick in
 * CurrentTrickViewer, found by CheckSenior. One of the Find helpers then writes its choice into
 * SelectedCardObject. Each helper rescans the hand list and compares each CardModel's group with
 * the shared MultiPlayerGameManager.Rung and SurRung values, and its rank, and several fall back
 * to FindSmallestCard when nothing fits. After choosing, PlayCard may trigger the cut splash
 * effect, flips the card face up, passes it to MultiPlayerCardPlay.playCard and clears the shared
 * selection and senior fields.
 */
using UnityEngine;

public class MultiplayerTimeUpCardPlay : MonoBehaviour {

	/// <summary>
	/// Name of the hand object looked up with GameObject.Find; every helper reads the CardStackView
	/// list of this object.
	/// </summary>
	private string player = "Player1";
	public static bool AllowCardPlay = true;
	/// <summary>
	/// Output of the Find helpers; each helper first sets it to null, so it stays null only when
	/// its scan accepts no card.
	/// </summary>
	private GameObject SelectedCardObject;
	/// <summary>
	/// Card currently leading the trick, as found by CheckSenior; it must be null before a fresh
	/// scan, because CheckSenior only seeds it when it is null.
	/// </summary>
	private GameObject SeniorObject = null;
	public GameObject CutSplash;
	/// <summary>
	/// playerNumber of the SeniorObject card; it is 0 when no scan has run since the last play.
	/// </summary>
	private int SeniorPlayer = 0;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Walks the current trick in order. The first card becomes the senior whatever its group, and
	/// a later card can only take over if it is in Rung or SurRung. A SurRung senior loses to a
	/// higher SurRung card or to any Rung card, and a Rung senior loses only to a higher Rung card.
	/// Example: SurRung 9 from player 1, SurRung 12 from player 2 and Rung 3 from player 3 give
	/// senior Rung 3 and SeniorPlayer 3.
	/// </summary>
	public void CheckSenior(){
		foreach (GameObject card in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList) {
			if (SeniorObject == null) {
				SeniorObject = card;
				SeniorPlayer = card.GetComponent<CardModel>().playerNumber;
			} else {
				if(card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung || card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung){
					// Holds only when Rung and SurRung are the same value; a higher card of that
					// group then replaces the senior.
					if(SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung && SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung){
						if(card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank){
							SeniorObject = card;
							SeniorPlayer = card.GetComponent<CardModel>().playerNumber;
						}
					}else if(SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung){
						if(card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung && card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank){
							SeniorObject = card;
							SeniorPlayer = card.GetComponent<CardModel>().playerNumber;
						}else if(card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung){
							SeniorObject = card;
							SeniorPlayer = card.GetComponent<CardModel>().playerNumber;
						}
					}else if(SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung){
						if(card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung && card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank){
							SeniorObject = card;
							SeniorPlayer = card.GetComponent<CardModel>().playerNumber;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses a card for the situation and plays it; every branch must leave SelectedCardObject
	/// set, because the later lines read it without checking.
	/// </summary>
	public void PlayCard()
	{
		Debug.Log("Play Card");
		Debug.Log("SurRung : " + MultiPlayerGameManager.SurRung + ", Rung : " + MultiPlayerGameManager.Rung);

		// While TrickCollection holds fewer than four cards, the rest of the logic is skipped and
		// the smallest card is played.
		int playedCards = GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count;
		if (playedCards < 4) {
			FindSmallestCard();
		} else {
			// Leading case: the turn belongs to the previous senior player, or the current trick
			// shows no cards yet.
			if (MultiPlayerGameManager.playerTurn == MultiPlayerGameManager.PreviousSeniorPlayer || GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count == 0) {
				// With PlayerPrefs NoTrickWithAce at 0, which is also its value when unset, the
				// previous senior leads its highest card below rank 14. It falls back to the
				// overall highest card only when that search finds none.
				if (MultiPlayerGameManager.playerTurn == MultiPlayerGameManager.PreviousSeniorPlayer && PlayerPrefs.GetInt("NoTrickWithAce",0) == 0) {
					FindHighestNonAceCard ();
					if (SelectedCardObject == null) {
						FindHighestRankCard ();
					}
				} else {
					FindHighestRankCard ();
				}
			} else {
				// Cleared so that CheckSenior starts from the first card of the trick, not from a
				// senior kept from an earlier scan.
				SeniorObject = null;
				CheckSenior ();
				// Seats two apart count as partners. With playerTurn 1, SeniorPlayer 3 matches
				// playerTurn + 2; with playerTurn 4, SeniorPlayer 2 matches playerTurn - 2. A rank
				// 14 senior or a partner senior leads to a low play.
				if(SeniorObject.GetComponent<CardModel>().cardRank == 14 || SeniorPlayer == MultiPlayerGameManager.playerTurn + 2 || SeniorPlayer == MultiPlayerGameManager.playerTurn - 2)
				{
					Debug.Log("Card Rank 14 || Partner Senior");
					FindSmallestCard();
					if(SeniorPlayer == MultiPlayerGameManager.playerTurn + 2 || SeniorPlayer == MultiPlayerGameManager.playerTurn - 2)
					{
						Debug.Log("Partner Senior");
						// A partner already leads, so a Rung card from FindSmallestCard is swapped
						// for the lowest card outside Rung and SurRung, when the hand holds one.
						if(SelectedCardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung && SelectedCardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.SurRung){
							Debug.Log("Finding BadRung");
							FindBadRung();
						}
					}else{
						Debug.Log("Rank 14");
						// Against a rank 14 senior that is not a partner, a chosen card outside
						// SurRung is swapped for the lowest Rung card, or for the smallest card
						// again when the hand holds no Rung.
						if(SelectedCardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.SurRung)
						{
							Debug.Log("Finding Rung");
							FindRung();
						}
					}
				}else{
					Debug.Log("Other");
					// When the senior is a Rung card outside SurRung, the player plays its
					// smallest card instead of competing.
					if(SeniorObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.SurRung && SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
					{
						FindSmallestCard();
					}else{
						// Tries the highest SurRung card; if even that ranks below the senior, the
						// smallest card is played instead.
						FindHighestCard();
						if (SelectedCardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung) {
							if (SelectedCardObject.GetComponent<CardModel>().cardRank < SeniorObject.GetComponent<CardModel>().cardRank) {
								FindSmallestCard ();
							}
						} else {
							// Reached only when the hand has no SurRung card. A Rung senior gets
							// the lowest card outside both groups; any other senior gets the
							// lowest Rung card.
							if (SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung) {
								FindBadRung();
							} else {
								FindRung();
							}
						}
					}
				}
			}
		}
		// Cut effect: a chosen Rung card, with Rung different from a non-empty SurRung, that would
		// beat the current senior starts the CutSplash animation.
		if (MultiPlayerGameManager.SurRung != string.Empty) {
			if (SelectedCardObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung) {
				if (MultiPlayerGameManager.Rung != MultiPlayerGameManager.SurRung) {
					CheckSenior ();
					// Triggers when the senior is outside Rung, or is a Rung card of lower rank
					// than the chosen one; for example, senior Rung 8 with chosen Rung 11
					// triggers, and senior Rung 12 does not.
					if (SeniorObject.GetComponent<CardModel> ().cardGroup != MultiPlayerGameManager.Rung || (SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung) && SeniorObject.GetComponent<CardModel> ().cardRank < SelectedCardObject.GetComponent<CardModel> ().cardRank) {
						CutSplash.GetComponent<CutSplash> ().CutEffect ();
					}
				}
			}
		}
		// The chosen card is looked up again in the hand list by its cardNumber, so that number
		// must equal its index in the list; the card is turned face up before it is played.
		GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList [SelectedCardObject.GetComponent<CardModel>().cardNumber].GetComponent<CardModel>().ToggleFace(true);
		GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList [SelectedCardObject.GetComponent<CardModel>().cardNumber].GetComponent<MultiPlayerCardPlay>().playCard(player,GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList [SelectedCardObject.GetComponent<CardModel>().cardNumber]);
		// Reset so that the next call starts with no senior or selection left over from this play.
		SeniorObject = null;
		SeniorPlayer = 0;
		SelectedCardObject = null;
	}

	/// <summary>
	/// Selects the lowest-ranked hand card outside both Rung and SurRung. The first pass only
	/// counts such cards, so that finding none hands over to FindSmallestCard. Only a strictly
	/// lower rank replaces the selection, so on equal ranks the earlier card wins.
	/// </summary>
	private void FindBadRung()
	{
		SelectedCardObject = null;
		int count = 0;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
			if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.Rung && cardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.SurRung){
				count ++;
			}
		}		
		if (count != 0) {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.Rung && cardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.SurRung) {		
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		} else {
			FindSmallestCard ();
		}
	}

	/// <summary>
	/// Same two-pass pattern as FindBadRung, limited to Rung cards and picking the lowest Rung
	/// rank.
	/// </summary>
	private void FindRung()
	{
		SelectedCardObject = null;
		int count = 0;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
			if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung){
				count ++;
			}
		}		
		if (count != 0) {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung) {		
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		} else {
			FindSmallestCard ();
		}
	}

	/// <summary>
	/// Picks the highest SurRung card or, when the hand has none, the highest-ranked card of any
	/// group; on equal ranks the earlier card is kept.
	/// </summary>
	private void FindHighestCard()
	{
		SelectedCardObject = null;
		int count = 0;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
			if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung){
				count ++;
			}
		}		
		if (count != 0) {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung) {		
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		} else {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null) {
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Highest rank across the whole hand, skipping null slots; the first of several equal ranks
	/// wins.
	/// </summary>
	private void FindHighestRankCard()
	{
		SelectedCardObject = null;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {
			if (cardObject != null) {
				if (SelectedCardObject == null) {
					SelectedCardObject = cardObject;
				} else {
					if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank) {
						SelectedCardObject = cardObject;
					}
				}
			}
		}
	}

	/// <summary>
	/// Highest rank below 14. A rank 14 card is never selected, so the result stays null when every
	/// card has rank 14 or the hand is empty, which PlayCard checks.
	/// </summary>
	private void FindHighestNonAceCard()
	{
		SelectedCardObject = null;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {
			if (cardObject != null) {
				if (SelectedCardObject == null) {
					if (cardObject.GetComponent<CardModel>().cardRank != 14) {
						SelectedCardObject = cardObject;
					}
				} else {
					if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank && cardObject.GetComponent<CardModel>().cardRank != 14) {
						SelectedCardObject = cardObject;
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses the lowest SurRung card if any; otherwise the lowest card outside Rung, or the first
	/// card when all are Rung.
	/// </summary>
	private void FindSmallestCard()
	{
		SelectedCardObject = null;
		int count = 0;
		foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
			if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung){
				count ++;
			}
		}		
		if (count != 0) {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung) {		
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		} else {
			foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView> ().cardObjectList) {	
				if (cardObject != null) {
					if (SelectedCardObject == null) {
						SelectedCardObject = cardObject;
					} else {
						// A Rung card is kept only until a card outside Rung appears; after that,
						// non-Rung cards compete by lower rank. Example: for the hand Rung 2,
						// other 10, other 5, Rung 2 is taken first, 10 replaces it, and then 5
						// replaces 10.
						if (cardObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.Rung && (SelectedCardObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung || cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank)) {
							SelectedCardObject = cardObject;
						}
					}
				}
			}
		}
	}
}
