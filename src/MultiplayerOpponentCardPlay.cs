using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

//This script is for when the card played by Main user is received here
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute (Type a_Type)
	{
	}
}

public class MultiplayerOpponentCardPlay : MonoBehaviour
{
	GameObject SeniorObject;
	int SeniorPlayer;

	public GameObject CutSplash;
	int player2CardCount;// Counter of calls for player 2.
	/// <summary>
	/// Counter of calls for player 3, used like player2CardCount.
	/// </summary>
	int player3CardCount;
	/// <summary>
	/// Counter of calls for player 4, used like player2CardCount.
	/// </summary>
	int player4CardCount;
	string player;
	int index;

	void Start ()
	{
	}

	void Update ()
	{
		
	}

	//This Function will update card count of remaining cards to distribute after first 10 cards of each player
	void userCardCount (int playerNumber)
	{
		//playerNumber = 1, then skip function
		if (playerNumber == 1)
			return;

		// Each opponent has its own counter, and the value before the increment is passed on. For
		// example, player 2's eleventh call gives index 10 and hides CardBack3.
		if (playerNumber == 2) {
			index = player2CardCount;
			player2CardCount++;
			CheckCardAnimation (index, playerNumber);
		} else if (playerNumber == 3) {
			index = player3CardCount;
			player3CardCount++;
			CheckCardAnimation (index, playerNumber);
		} else if (playerNumber == 4) {
			index = player4CardCount;
			player4CardCount++;
			CheckCardAnimation (index, playerNumber);
		}

	}

	//Play opponent cards
	public void PlayOpponentCard (int playerNumber, string cardGroup, int cardRank)
	{
		string playerName = "Player" + playerNumber;
		// The counter advances before the hand is searched, so it counts every call for this
		// player even when no card in the hand matches.
		userCardCount (playerNumber);
		// The loop stops at the match: playCard empties the card's slot in the list being walked.
		foreach (GameObject card in GameObject.Find(playerName).GetComponent<CardStackView>().cardObjectList) {
			if (card != null) {
				if (card.GetComponent<CardModel> ().cardGroup == cardGroup && card.GetComponent<CardModel> ().cardRank == cardRank) {
					Debug.Log ("Card Group : " + card.GetComponent<CardModel> ().cardGroup);
					Debug.Log ("Card Rank : " + card.GetComponent<CardModel> ().cardRank);
					Debug.Log ("Player : " + playerName);
					//Set CutEffect if SurRung has happened
					if (MultiPlayerGameManager.SurRung != string.Empty && card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung && MultiPlayerGameManager.Rung != MultiPlayerGameManager.SurRung) {
						// These are cleared first because CheckSenior takes the first table card
						// only while SeniorObject is null.
						SeniorObject = null;
						SeniorPlayer = 0;
						CheckSenior ();
						// The effect plays when the leading table card is not Rung, or is a lower
						// Rung. With an empty table SeniorObject stays null and no effect plays.
						if (SeniorObject != null && ((SeniorObject.GetComponent<CardModel> ().cardGroup != MultiPlayerGameManager.Rung) || (SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung && SeniorObject.GetComponent<CardModel> ().cardRank < card.GetComponent<CardModel> ().cardRank))) {
							CutSplash.GetComponent<CutSplash> ().CutEffect ();
						}
					}
					card.GetComponent<CardModel> ().ToggleFace (true);//Show card before playing
					card.GetComponent<MultiPlayerCardPlay> ().playCard (playerName, card);
					break;
				}
			}
		}
	}

	void CheckCardAnimation (int index, int playerNumber)
	{
		// Only indices 10, 11 and 12 hide a card back; the first ten calls per player do nothing
		// here.
		if (index < 13) {
			if (playerNumber == 2) {
				if (index == 10) {
					GameObject cardBack = GameObject.Find ("CardBack3");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (1050.0f, 50.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 11) {
					GameObject cardBack = GameObject.Find ("CardBack2");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (1050.0f, 45.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 12) {
					// This stops every coroutine on this component, including card-back animations
					// still running for players 3 and 4.
					StopAllCoroutines ();
					GameObject cardBack = GameObject.Find ("CardBack1");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (1050.0f, 25.00001f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				}
			} else if (playerNumber == 3) {
				if (index == 10) {
					GameObject cardBack = GameObject.Find ("CardBack7");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (0.0f, 532.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 11) {
					GameObject cardBack = GameObject.Find ("CardBack8");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (0.0f, 530.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 12) {
					GameObject cardBack = GameObject.Find ("CardBack9");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (0.0f, 515.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				}
			} else if (playerNumber == 4) {
				if (index == 10) {
					GameObject cardBack = GameObject.Find ("CardBack4");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (-1050.0f, 28.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 11) {
					GameObject cardBack = GameObject.Find ("CardBack5");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (-1050.0f, 26.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				} else if (index == 12) {
					GameObject cardBack = GameObject.Find ("CardBack6");
					StartCoroutine (AnimateCard (cardBack, new Vector3 (-1050.0f, 11.0f, cardBack.transform.position.z), 0.0f));
					cardBack.SetActive (false);
				}
			}
		}
	}

	IEnumerator AnimateCard (GameObject gameObj, Vector3 targetPosition, float tiltAroundZ)
	{
		while (Vector3.Distance (gameObj.transform.position, targetPosition) > 25.05f) {
			gameObj.transform.position = Vector3.Lerp (gameObj.transform.position, targetPosition, 10 * Time.deltaTime);
			//tilt
			Quaternion target = Quaternion.Euler (0, 0, tiltAroundZ);
			gameObj.transform.rotation = Quaternion.Slerp (gameObj.transform.rotation, target, Time.deltaTime * 50.0f);
			yield return null;
		}
		gameObj.SetActive (false);
		yield return 0;
	}

	/// <summary>
	/// The first table card starts as senior; after that only Rung or SurRung cards can replace it.
	/// A Rung card beats SurRung, and within one group the higher rank wins.
	/// </summary>
	public void CheckSenior ()
	{
		//Check Senior card on Table
		foreach (GameObject card in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList) {
			if (SeniorObject == null) {
				SeniorObject = card;
				SeniorPlayer = card.GetComponent<CardModel> ().playerNumber;
			} else if (card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.SurRung || card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung) {
				// This holds only when Rung and SurRung name the same group.
				if (SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.SurRung && SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung) {
					if (card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank) {
						SeniorObject = card;
						SeniorPlayer = card.GetComponent<CardModel> ().playerNumber;
					}
				} else if (SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.SurRung) {
					//Checks if Senior card is surRung and card group from turn is surRung and the rank is greater, then assign this card to senior
					//OR
					//If the card received is rung, then assign this card to senior
					if ((card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.SurRung && card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank)
					    || (card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung)) {
						SeniorObject = card;
						SeniorPlayer = card.GetComponent<CardModel> ().playerNumber;
					}
				} else if (SeniorObject.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung) {
					//Checks if Senior card is rung and card group from turn is rung and the rank is greater, then assign this card to senior
					if (card.GetComponent<CardModel> ().cardGroup == MultiPlayerGameManager.Rung && card.GetComponent<CardModel> ().cardRank > SeniorObject.GetComponent<CardModel> ().cardRank) {
						SeniorObject = card;
						SeniorPlayer = card.GetComponent<CardModel> ().playerNumber;
					}
				}
			}
		}
	}
}
