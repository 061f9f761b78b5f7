/*
 * Drives the card table each frame in scene indices 3, 4 and 5. It mirrors the static scores and
 * trick counts onto text meshes, picks the senior card once four cards sit in CurrentTrickViewer,
 * and decides when the TrickCollection pile goes to a player. Scoring a trick sets
 * CurrentSeniorPlayer, and comparing it with PreviousSeniorPlayer decides whether the pile is
 * collected. A collection hands off to the InvokeMethodTrick coroutine, which animates the cards
 * through CollectTrick and AnimateCollectedCard and then either returns the turn or ends the game.
 * Static flags such as isCollectingTrick, inputBool and playAgain are shared state between these
 * paths.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

public class GameManager : MonoBehaviour {

	public static int FBLogin;
	public static bool collectTrick = false;
	public static bool inputBool = true;
	public static int showCard = 0;
	private int globalCount;
	public static int playerTurn;
	public static Sprite userProfilePicture;
	/// <summary>
	/// Player (1 to 4) who receives the pile being collected. CollectTrick reads it to pick the
	/// animation target, so it must be set before InvokeMethodTrick starts.
	/// </summary>
	private int collectPlayerNumber=1;
	/// <summary>
	/// Index into the TrickCollection view list of the next card CollectTrick animates.
	/// InvokeMethodTrick counts it down from the last index to 0.
	/// </summary>
	private int trickCollectCount;


	public static int previousPlayerTurn;
	public static bool isPlayerChangeable = true;

	/// <summary>
	/// True from the start of a pile collection until InvokeMethodTrick returns the turn. While it
	/// is set, a newly scored senior gets no crown or turn, and no further collection starts.
	/// </summary>
	public static bool isCollectingTrick = false;
	public static bool playAgain;

    public static string loginName = string.Empty; 
    public static string playerName = string.Empty;
    public static string playerAvatarURL = string.Empty;
    public static string userProfileName = string.Empty;

    public static float MessageDisplayTime = 2.0f;

	public static GameObject SeniorObject;
	/// <summary>
	/// Player number of the senior card while a trick is scored. It is reset to 0 afterwards, so
	/// later code reads CurrentSeniorPlayer or tempSeniorPlayer instead.
	/// </summary>
	public static int SeniorPlayer;
	/// <summary>
	/// Winner of the last scored trick that did not trigger a collection. A pile is collected when
	/// CurrentSeniorPlayer matches it, meaning one player won two tricks in a row, or when the pile
	/// is complete.
	/// </summary>
	public static int PreviousSeniorPlayer;
	public static int CurrentSeniorPlayer;
	public static string Rung = string.Empty;
	/// <summary>
	/// Group of the first card of the current trick. It is captured when CurrentTrickViewer holds
	/// one card and cleared after the trick is scored.
	/// </summary>
	public static string SurRung = string.Empty;
	/// <summary>
	/// Copy of the last trick winner that survives the reset of SeniorPlayer. InvokeMethodTrick
	/// uses it to give that player the turn after a pile is collected.
	/// </summary>
	private int tempSeniorPlayer;
	/// <summary>
	/// Lets the four-card scoring run once per trick. It is re-armed on any frame where
	/// CurrentTrickViewer does not hold four cards.
	/// </summary>
	private bool CheckSenior = true;
	/// <summary>
	/// Set when a trick has been scored but not yet collected or recorded as the previous winner.
	/// </summary>
	private bool CheckTrickCollection = false;
	/// <summary>
	/// Rank of the last winning card, after any rank change made during scoring. A value of 14
	/// blocks collection unless the pile holds 52 cards.
	/// </summary>
	private int SeniorCardRank;

	// Last senior card
	private GameObject PreviousSeniorObject;

	public static int tricksPlayer1;
	public static int tricksPlayer2;
	public static int tricksPlayer3;
	public static int tricksPlayer4;
	public static int scoreTeam1;
    public static int scoreTeam2;

	/// <summary>
	/// Set after the final pile is scored; InterstialAdScript polls it to decide when to show an
	/// ad.
	/// </summary>
	public static bool GameFinished;

    public static int character1 = 6;
    public static int character2 = 6;
    public static int character3 = 6;

    //for setting the rung
    public static int RungSelector = 1;

    public static int GameEntry = 25;

	/// <summary>
	/// Resets the CardOrder preference and copies the profile picture and name from
	/// ApplicationManager, but only when a picture exists. It also keeps the screen from sleeping
	/// during play.
	/// </summary>
	void Start()
	{
        PlayerPrefs.SetInt("CardOrder", 0);
        if (ApplicationManager.userProfilePicture != null) {
			userProfilePicture = ApplicationManager.userProfilePicture;
			userProfileName = ApplicationManager.userProfileName;
		}

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }



	void Update()
	{
		if(Application.loadedLevel == 3 || Application.loadedLevel== 4 || Application.loadedLevel== 5)
		{
			
			int dealerCardCount = GameObject.Find("CardDealer").GetComponent<CardStack>().CardCount;

			if(dealerCardCount == 0)
			{
				inputBool = true;
			}

			// Pads single-digit scores with a leading zero, so 7 shows as 07 and 12 shows as 12.
			if(scoreTeam1 < 10)
				GameObject.Find("ScoreTeam1").GetComponent<TextMesh>().text = "0"+scoreTeam1;
			else
				GameObject.Find("ScoreTeam1").GetComponent<TextMesh>().text = ""+scoreTeam1;
			

			if(scoreTeam2 < 10)
				GameObject.Find("ScoreTeam2").GetComponent<TextMesh>().text = "0"+scoreTeam2;
			else
				GameObject.Find("ScoreTeam2").GetComponent<TextMesh>().text = ""+scoreTeam2;

			GameObject.Find("TrickPlayer1").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer1;
			GameObject.Find("TrickPlayer1").GetComponent<MeshRenderer>().sortingOrder = 57;

			GameObject.Find("TrickPlayer2").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer2;
			GameObject.Find("TrickPlayer2").GetComponent<MeshRenderer>().sortingOrder = 57;

			GameObject.Find("TrickPlayer3").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer3;
			GameObject.Find("TrickPlayer3").GetComponent<MeshRenderer>().sortingOrder = 57;

			GameObject.Find("TrickPlayer4").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer4;
			GameObject.Find("TrickPlayer4").GetComponent<MeshRenderer>().sortingOrder = 57;

			GameObject.Find("ScoreTeam1").GetComponent<MeshRenderer>().sortingOrder = 57;
			GameObject.Find("ScoreTeam2").GetComponent<MeshRenderer>().sortingOrder = 57;


			// collectTrick is cleared once the pile's view list is empty, which happens after
			// InvokeMethodTrick clears that list.
			if(GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count == 0)
			{
				collectTrick = false;
			}
				
			// The first card played sets the lead group for this trick.
			if(GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count == 1)
			{
				SurRung = GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList[0].GetComponent<CardModel>().cardGroup;
			}
			
			// Runs once per trick. The first card starts as senior, and each later card, in play
			// order, replaces it only by the rules below.
			if(GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count == 4 && CheckSenior)
			{
				CheckSenior = false;			
				foreach (GameObject cardObj in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList)
				{
					if(SeniorObject == null)
					{
						SeniorObject =  cardObj;
						SeniorPlayer = cardObj.GetComponent<CardModel>().playerNumber;

						// Only applicable when the previous senior card and the current card are both Aces
						if(PreviousSeniorObject != null && PreviousSeniorObject.GetComponent<CardModel>().cardRank == 14 && SeniorObject.GetComponent<CardModel>().cardRank == 14)
						{
							// A repeated rank-14 lead keeps its rank only if it is in the Rung
							// group and the pile already holds 52 cards. Otherwise its CardModel
							// rank is lowered to 2, so any later card of that group outranks it.
							// The change is made on the card itself, and SeniorCardRank records it
							// if this card stays senior.
							if (SeniorObject.GetComponent<CardModel>().cardGroup == Rung
								&& GameObject.Find ("TrickCollection").GetComponent<CardStack> ().cards.Count == 52) { 
								Debug.Log ("Senior");
							} else {
								SeniorObject.GetComponent<CardModel>().cardRank = 2;
							}

						}
					 }
					else if (cardObj.GetComponent<CardModel>().cardGroup == SurRung || cardObj.GetComponent<CardModel>().cardGroup == Rung)
					{
						// Reached only when the lead group is the Rung group, so a plain rank
						// comparison settles it.
						if (SeniorObject.GetComponent<CardModel>().cardGroup == SurRung 
							&& SeniorObject.GetComponent<CardModel>().cardGroup == Rung) {
							
							if (cardObj.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
							{
								SeniorObject =  cardObj;
								SeniorPlayer = cardObj.GetComponent<CardModel>().playerNumber;
							}

						}else if (SeniorObject.GetComponent<CardModel>().cardGroup == SurRung) {
							if (cardObj.GetComponent<CardModel>().cardGroup == SurRung
								&& cardObj.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank) {
								SeniorObject = cardObj;
								SeniorPlayer = cardObj.GetComponent<CardModel>().playerNumber;
							} else if (cardObj.GetComponent<CardModel>().cardGroup == Rung) {
								SeniorObject = cardObj;
								SeniorPlayer = cardObj.GetComponent<CardModel>().playerNumber;
							}
						
						
						} else if (SeniorObject.GetComponent<CardModel>().cardGroup == Rung) {
							if (cardObj.GetComponent<CardModel>().cardGroup == Rung
								&& cardObj.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank) {
								SeniorObject = cardObj;
								SeniorPlayer = cardObj.GetComponent<CardModel>().playerNumber;
							} 
						}
							
					

					}
					tempSeniorPlayer = SeniorPlayer;
				}

				// Hides the four played cards and empties the viewer. The empty list re-arms
				// CheckSenior on a later frame.
				foreach (GameObject cardObj in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList)
				{
					cardObj.GetComponent<SpriteRenderer>().enabled = false;
				}

				GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Clear();

				if(GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled == true)
				{
					GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled = false;
				}

				if(GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled == true)
				{
					GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled = false;
				}

				if(GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled == true)
				{
					GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled = false;
				}

				if(GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled == true)
				{
					GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled = false;
				}

				// During a pile collection the turn is left alone, because InvokeMethodTrick hands
				// it back later. SeniorPlayer must be 1 to 4 here, or the crown lookup finds no
				// object.
				if(!isCollectingTrick)
				{
					GameObject.Find("crown"+SeniorPlayer).GetComponent<SpriteRenderer>().enabled = true;

					CommonMethod.ChangePlayer(SeniorPlayer);
					playerTurn = SeniorPlayer;


				}
				CurrentSeniorPlayer = SeniorPlayer;
				CheckTrickCollection = true;
				SurRung = string.Empty;
				SeniorPlayer = 0;
				// The rank is read from SeniorObject before it is nulled. Nulling it lets the
				// first card of the next trick become senior.
				SeniorCardRank = SeniorObject.GetComponent<CardModel>().cardRank;
				PreviousSeniorObject = SeniorObject;
				SeniorObject = null;
			}
			else if(GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count != 4)
			{
				CheckSenior = true;
			}

			bool trickCollectionHandled = false;

			// A pile is collected only if the winning rank is not 14 or the pile is complete. It
			// also needs the same player to have won this trick and the one before, unless all 52
			// cards are in the pile.
			if(SeniorCardRank != 14 || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52)
			{
				if(CheckTrickCollection && (CurrentSeniorPlayer == PreviousSeniorPlayer || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52))
				{
					// The pile must hold whole tricks and more than 8 cards, so the earliest
					// collection is 12 cards, or three tricks. An ongoing collection or playAgain
					// also blocks it.
					if(GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count % 4 == 0
					   && GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count != 0
					   && GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count > 8
					   && !isCollectingTrick && !playAgain)
					{
						if(SeniorCardRank != 14 || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52 ||  PlayerPrefs.GetInt("NoTrickWithAce",0) ==0)
						{
							if(!GameObject.Find("GameManager").GetComponent<AudioSource>().isPlaying && !isCollectingTrick && PlayerPrefs.GetInt("SoundEffects") ==0)
								GameObject.Find("GameManager").GetComponent<AudioSource>().Play();

							// The turn is set to 0, and inputBool and isPlayerChangeable are
							// cleared, so the turn-change block below stays off during the
							// collection.
							CommonMethod.ChangePlayer(0);

							isPlayerChangeable = false;
							isCollectingTrick = true;
							CheckTrickCollection = false;
							inputBool = false;
							collectTrick = true;

							collectPlayerNumber = CurrentSeniorPlayer;

							// The winner is credited one trick per four cards in the pile, so
							// collecting 12 cards adds 3.
							if(collectPlayerNumber == 1)
							{
								tricksPlayer1 = tricksPlayer1+(GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count/4);
								GameObject.Find("TrickPlayer1").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer1;
							}
							else if(collectPlayerNumber == 2)
							{
								tricksPlayer2 = tricksPlayer2+(GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count/4);
								GameObject.Find("TrickPlayer2").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer2;
							}
							else if(collectPlayerNumber == 3)
							{
								tricksPlayer3 = tricksPlayer3+(GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count/4);
								GameObject.Find("TrickPlayer3").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer3;
							}
							else if(collectPlayerNumber == 4)
							{
								tricksPlayer4 = tricksPlayer4+(GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count/4);
								GameObject.Find("TrickPlayer4").GetComponent<TextMesh>().text = "Tricks : "+tricksPlayer4;
							}

							// The step count is the pile size, so each card is animated once
							// before the pile is hidden and cleared.
							StartCoroutine(InvokeMethodTrick(CollectTrick,0.0f,GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count));

							// Both winners are zeroed, so the next collection again needs two
							// consecutive wins by one player.
							CurrentSeniorPlayer = 0;
							PreviousSeniorPlayer = 0;
						}
						trickCollectionHandled = true;
					}
				}
			}
			
			// A scored trick that was not collected becomes the reference winner for the next
			// trick. isPlayerChangeable is restored unless this frame handled a collection.
			if(CheckTrickCollection && CurrentSeniorPlayer != PreviousSeniorPlayer
			   && GameObject.Find ("TrickCollection").GetComponent<CardStack>().cards.Count % 4 == 0
			   && GameObject.Find ("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count != 0
			   && !isCollectingTrick
			   && !playAgain)
			{
				CheckTrickCollection = false;
				PreviousSeniorPlayer = CurrentSeniorPlayer;
				CurrentSeniorPlayer = 0;

				isPlayerChangeable = true;
			}else if(!trickCollectionHandled){
				isPlayerChangeable = true;
			}


			// Hands the turn to playerTurn when it differs from previousPlayerTurn. It does not do
			// so while input is blocked, a collection runs, the pile view holds 12 cards, the pile
			// is complete, or four cards wait to be scored.
			if(isPlayerChangeable && playerTurn != previousPlayerTurn && inputBool && !GameManager.isCollectingTrick
			   && GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count !=12 
				&& GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count !=52
			    && GameObject.Find ("CurrentTrickViewer").GetComponent<CardStackView> ().cardObjectList.Count != 4)
			{
				CommonMethod.ChangePlayer(playerTurn);
			}



			// Starts the deal once: the 52 dealer cards are revealed one every 0.03 seconds, and
			// then InvokeMethod calls DealCards. Setting showCard to 1 stops it from restarting.
			if(showCard == 0)
			{
				if(dealerCardCount == 52 && GameObject.Find("CardDealer").GetComponent<CardStackView>().cardObjectList.Count == 52)
				{
					if(PlayerPrefs.GetInt("SoundEffects") ==0)
						GameObject.Find("CardDealer").GetComponent<AudioSource>().Play();
					
					StartCoroutine(InvokeMethod(showDeckCard, 0.03f, 52));
					SurRung = string.Empty;
					GameLogic.AllowCardPlay = true;
					playAgain = false;
					showCard = 1;
				}
			}


		}
			
	}

	/// <summary>
	/// After a 2 second pause this runs invokeCount+2 steps. The first invokeCount steps call the
	/// action with trickCollectCount counting down, so 12 cards are animated from index 11 down to
	/// 0. The next step hides and clears the pile, and the last either ends the game or returns the
	/// turn.
	/// </summary>
	public System.Collections.IEnumerator InvokeMethodTrick(Action method, float interval, int invokeCount)
	{
		yield return new WaitForSeconds(2);
		for(int i=0; i<=invokeCount+1; i++)
		{
			if(i == invokeCount)
			{
				yield return new WaitForSeconds(0.5f);
				foreach (GameObject cardObj in GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList)
				{
					cardObj.GetComponent<SpriteRenderer>().enabled = false;
				}
				GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Clear();	
			}else if(i == invokeCount+1)
			{
				if(GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52)
				{
					// Team 1 is players 1 and 3, team 2 is players 2 and 4, and a tie in tricks
					// counts for team 2. RungSelector stays on 1 or 3 when team 1 wins, and on 2
					// or 4 when team 2 wins; otherwise it steps forward. So a team 1 win moves 2
					// to 3 and wraps 4 to 1, and a team 2 win moves 1 to 2 and 3 to 4.
					if(tricksPlayer1+tricksPlayer3 > tricksPlayer2+tricksPlayer4)
					{
						scoreTeam1 = scoreTeam1+1;

                        if(RungSelector!=1 && RungSelector != 3)
                        {
                            if (RungSelector < 4)
                                RungSelector += 1;
                            else
                                RungSelector = 1;
                        }
                    }
					else{
						scoreTeam2 = scoreTeam2+1;

                        if (RungSelector != 2 && RungSelector != 4)
                        {
                            if (RungSelector < 4)
                                RungSelector += 1;
                            else
                                RungSelector = 1;
                        }
                    }

                    yield return new WaitForSeconds(0.5f);
                    AdMobBannerScript.HideBanner();
                    GameFinished = true;
                    GameObject.Find("WinManager").GetComponent<WinningPanel>().DisplayWinningPanel();


                }else{
					// Not the last trick: after 2 seconds the last trick winner gets the turn and
					// card play is reopened.
					yield return new WaitForSeconds(2);
					playerTurn = tempSeniorPlayer;
					CommonMethod.ChangePlayer(tempSeniorPlayer);

					isCollectingTrick = false;
				
					GameLogic.AllowCardPlay = true;
				}
			}else{
				trickCollectCount = invokeCount-1-i;
				method();
			}
			
			yield return new WaitForSeconds(interval);
		}
	}
	
	/// <summary>
	/// Plays the collect sound when SoundEffects is 0 and starts moving card trickCollectCount
	/// toward the fixed spot for collectPlayerNumber. Values outside 1 to 4 move nothing. No move
	/// is awaited, so the moves overlap.
	/// </summary>
	void CollectTrick()
	{
        if (collectPlayerNumber == 1) {
            if (PlayerPrefs.GetInt("SoundEffects") == 0)
                GameObject.Find ("main screen_style_new").GetComponent<AudioSource> ().Play ();

            StartCoroutine (AnimateCollectedCard (new Vector3 (-1070f, -608f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList [trickCollectCount]));
		}
		else if(collectPlayerNumber == 2)
		{
			if(PlayerPrefs.GetInt("SoundEffects") ==0)
				GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();


			StartCoroutine (AnimateCollectedCard (new Vector3 (1056f, -114f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList [trickCollectCount]));
		}
		else if(collectPlayerNumber == 3)
		{
			if(PlayerPrefs.GetInt("SoundEffects") ==0)
				GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();


			StartCoroutine (AnimateCollectedCard (new Vector3 (-7f, 380f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList [trickCollectCount]));
		}
		else if(collectPlayerNumber == 4) 	
		{
			if(PlayerPrefs.GetInt("SoundEffects") ==0)
				GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
			
			StartCoroutine (AnimateCollectedCard (new Vector3 (-1070f, -110f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList [trickCollectCount]));
		}
	}
	
	/// <summary>
	/// Each frame the card covers 5 × deltaTime of the remaining distance, so it slows as it nears
	/// the target and stops within 0.05 units. At 60 frames per second about a twelfth of the gap
	/// closes per frame.
	/// </summary>
	IEnumerator AnimateCollectedCard(Vector3 targetPosition, GameObject cardCopy) 
	{
		while (Vector3.Distance (cardCopy.transform.position, targetPosition) > 0.05f) {
			cardCopy.transform.position = Vector3.Lerp (cardCopy.transform.position, targetPosition, 5f * Time.deltaTime);
			yield return null;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Calls the action invokeCount times with globalCount set to the step index, waiting interval
	/// between calls. One second later it asks DebugDealer to deal with the current RungSelector,
	/// except in scene index 5.
	/// </summary>
	public System.Collections.IEnumerator InvokeMethod(Action method, float interval, int invokeCount)
	{
		
		for(int i=0; i<invokeCount; i++)
		{
			globalCount = i;
			
			method();
			yield return new WaitForSeconds(interval);
		}
        yield return new WaitForSeconds(1);
        if (Application.loadedLevel != 5)
        {
            GameObject.Find("main screen_style_new").GetComponent<DebugDealer>().DealCards(RungSelector);
        }
        }
	/// <summary>
	/// Reveals the dealer card at globalCount, so it relies on InvokeMethod setting globalCount
	/// just before each call.
	/// </summary>
	void showDeckCard()
	{
		if(Application.loadedLevel == 3 || Application.loadedLevel== 4 || Application.loadedLevel== 5)
		{
			GameObject.Find("CardDealer").GetComponent<CardStackView> ().cardObjectList [globalCount].GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

	void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
