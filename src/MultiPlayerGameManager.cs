/*
 * Drives the table scene of a four-player card game through shared static state that other classes
 * read and write. Each frame in scenes 3 to 5, Update redraws the team scores and per-player trick
 * counts. It also decides whether the cards gathered in TrickCollection go to the current senior
 * player, and starts the deck reveal once the dealer holds all 52 cards. Collection runs as a
 * coroutine that animates each card toward the winner's seat and hides the cards. It then either
 * ends the game and rotates RungSelector, or sends a trick confirmation through the SFS
 * controller. sfsTrickCollection starts the same coroutine for a seat passed in by the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MultiPlayerGameManager : MonoBehaviour
{

    /// <summary>
    /// Seat (1 to 4) whose screen position CollectTrick moves cards toward; any other value moves
    /// no card.
    /// </summary>
    int collectPlayerNumber = 1;

    /// <summary>
    /// Tricks won per seat; seats 1 and 3 together are compared against seats 2 and 4 together when
    /// the game ends.
    /// </summary>
    public static int tricksPlayer1 = 0, tricksPlayer2 = 0, tricksPlayer3 = 0, tricksPlayer4 = 0;
    public static int scoreTeam1 = 0, scoreTeam2 = 0;

    public static int FBLogin = 0;
    public static bool collectTrick;
    public static bool inputBool;
    public static int showCard;
    /// <summary>
    /// Index of the dealer card that showDeckCard reveals, set by InvokeMethod before each call.
    /// </summary>
    int globalCount;
    public static bool GameFinished = false;
    public static int playerTurn;
    public static string userProfileName = string.Empty;
    public static Sprite userProfilePicture;
    /// <summary>
    /// Index into the TrickCollection card list for the next CollectTrick call, counting down from
    /// the last card.
    /// </summary>
    int trickCollectCount;
    public static int previousPlayerTurn;
    public static bool isPlayerChangeable = false;
    public static bool isCollectingTrick = false;
    public static bool playAgain = false;

    public Transform LoadingBar;

    public static string Rung = string.Empty;
    public static string SurRung = string.Empty;
    public static int character1 = 6, character2 = 6, character3 = 6;
    /// <summary>
    /// Value handed to DealCards, moved on at game end depending on which side won more tricks.
    /// </summary>
    public static int RungSelector = 1;
    public static int GameEntry = 25;
    public static float userTurnTime;
    public static bool noTrickWithAce = true;
    public static bool noAceOnAce = true;
    public static float MessageDisplayTime = 0.0f;
    public static GameObject SeniorObject;
    public static int SeniorPlayer = 0;

    public static int PreviousSeniorPlayer = 0;
    /// <summary>
    /// Seats of the current and previous senior players; 0 means none and both are reset to 0 after
    /// each collection.
    /// </summary>
    public static int CurrentSeniorPlayer = 0;

    int tempSeniorPlayer;
    bool CheckSenior = true;
    /// <summary>
    /// Must be true for Update to start a collection or record a senior player; both of those paths
    /// set it back to false.
    /// </summary>
    bool CheckTrickCollection = false;
    /// <summary>
    /// While this equals 14, Update starts no collection until TrickCollection holds all 52 cards.
    /// </summary>
    int SeniorCardRank = 0;
    GameObject PreviousSeniorObject;


    /// <summary>
    /// Resets the shared static state for a new game. scoreTeam1, scoreTeam2, userTurnTime,
    /// noTrickWithAce and noAceOnAce are not touched, so team scores carry over.
    /// </summary>
    public static void reInitialize()
    {
        FBLogin = 0;
        collectTrick = false;
        inputBool = false;
        showCard = 0;
        playerTurn = 0;
        userProfilePicture = null;
        userProfileName = string.Empty;
        previousPlayerTurn = 0;
        isPlayerChangeable = false;
        isCollectingTrick = false;
        playAgain = false;
        Rung = string.Empty;
        SurRung = string.Empty;

        MessageDisplayTime = 0.0f;
        SeniorObject = null;
        SeniorPlayer = 0;
        PreviousSeniorPlayer = 0;
        CurrentSeniorPlayer = 0;

        tricksPlayer1 = 0;
        tricksPlayer2 = 0;
        tricksPlayer3 = 0;
        tricksPlayer4 = 0;
        character1 = 6;
        character2 = 6;
        character3 = 6;
        RungSelector = 1;
        GameEntry = 25;

        GameFinished = false;
    }

    void Start()
    {
        userTurnTime = 0.0f;
        PlayerPrefs.SetInt("CardOrder", 0);

        // The profile name is copied only together with a picture; with no picture both keep their
        // current values.
        if (ApplicationManager.userProfilePicture != null)
        {
            userProfilePicture = ApplicationManager.userProfilePicture;
            userProfileName = ApplicationManager.userProfileName;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        // All of Update runs only in scenes 3, 4 and 5, and each object it looks up by name must
        // exist there, or the component access throws.
        if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
        {
            int dealerCardCount = GameObject.Find("CardDealer").GetComponent<CardStack>().CardCount;
            // Pads single-digit scores to two characters: 7 shows as "07", while 12 shows as "12".
            if (scoreTeam1 < 10)
            {
                GameObject.Find("ScoreTeam1").GetComponent<TextMesh>().text = "0" + scoreTeam1;
            }
            else
            {
                GameObject.Find("ScoreTeam1").GetComponent<TextMesh>().text = string.Empty + scoreTeam1;
            }

            if (scoreTeam2 < 10)
            {
                GameObject.Find("ScoreTeam2").GetComponent<TextMesh>().text = "0" + scoreTeam2;
            }
            else
            {
                GameObject.Find("ScoreTeam2").GetComponent<TextMesh>().text = string.Empty + scoreTeam2;
            }

            GameObject.Find("TrickPlayer1").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer1;
            GameObject.Find("TrickPlayer1").GetComponent<MeshRenderer>().sortingOrder = 57;
            GameObject.Find("TrickPlayer2").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer2;
            GameObject.Find("TrickPlayer2").GetComponent<MeshRenderer>().sortingOrder = 57;
            GameObject.Find("TrickPlayer3").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer3;
            GameObject.Find("TrickPlayer3").GetComponent<MeshRenderer>().sortingOrder = 57;
            GameObject.Find("TrickPlayer4").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer4;
            GameObject.Find("TrickPlayer4").GetComponent<MeshRenderer>().sortingOrder = 57;

            GameObject.Find("ScoreTeam1").GetComponent<MeshRenderer>().sortingOrder = 57;
            GameObject.Find("ScoreTeam2").GetComponent<MeshRenderer>().sortingOrder = 57;

            // An empty collection view means no collection is pending, so the flag is cleared.
            if (GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count == 0)
            {
                collectTrick = false;
            }
    
            if(GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count != 4)
            {
                CheckSenior = true;
            }

            bool trickCollectionStarted = false;

            // Cards are awarded only when certain conditions all hold. The same senior player must
            // have been recorded twice in a row, or all 52 cards must be in TrickCollection. The
            // count must be a whole number of tricks above 8 cards, so at least three tricks. No
            // collection or replay may already be running.
            if ((SeniorCardRank != 14 || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52))
            {
                if (CheckTrickCollection && ((CurrentSeniorPlayer == PreviousSeniorPlayer || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52)))
                {
                    if (GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count % 4 == 0 &&
                    GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count != 0 &&
                    GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count > 8 && !isCollectingTrick && !playAgain)
                    {
                        trickCollectionStarted = true;
                        if (SeniorCardRank != 14 || GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52 || PlayerPrefs.GetInt("NoTrickWithAce", 0) == 0)
                        {
                            // The collect sound plays only when it is not already playing and the
                            // SoundEffects preference is 0.
                            if (!GameObject.Find("MultiPlayerGameManager").GetComponent<AudioSource>().isPlaying && !isCollectingTrick)
                            {
                                if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
                                {
                                    GameObject.Find("MultiPlayerGameManager").GetComponent<AudioSource>().Play();
                                }
                            }
                            // Turn passing and input are switched off for the collection, and
                            // isCollectingTrick stops a second collection from starting in later
                            // frames.
                            CommonMethod.ChangePlayer(0);
                            isPlayerChangeable = false;
                            isCollectingTrick = true;
                            CheckTrickCollection = false;
                            inputBool = false;
                            collectTrick = true;

                            collectPlayerNumber = CurrentSeniorPlayer;

                            // Each group of 4 cards counts as one trick, so 12 collected cards add
                            // 3 to the winner's tally.
                            if (collectPlayerNumber == 1)
                            {
                                tricksPlayer1 += GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count / 4;
                                GameObject.Find("TrickPlayer1").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer1;
                            }
                            else if (collectPlayerNumber == 2)
                            {
                                tricksPlayer2 += GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count / 4;
                                GameObject.Find("TrickPlayer2").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer2;
                            }
                            else if (collectPlayerNumber == 3)
                            {
                                tricksPlayer3 += GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count / 4;
                                GameObject.Find("TrickPlayer3").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer3;
                            }
                            else if (collectPlayerNumber == 4)
                            {
                                tricksPlayer4 += GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count / 4;
                                GameObject.Find("TrickPlayer4").GetComponent<TextMesh>().text = "Tricks : " + tricksPlayer4;
                            }

                            // The card count is read now; the coroutine animates that many cards
                            // before it hides and clears the list.
                            StartCoroutine(InvokeMethodTrick(CollectTrick, 0.0f, GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count));
                            // Clearing both seniors means the next award again needs the same
                            // senior recorded twice in a row.
                            CurrentSeniorPlayer = 0;
                            PreviousSeniorPlayer = 0;
                        }
                    }
                }
                
            }

            // Every frame that does not start a collection sets isPlayerChangeable back to true
            // here.
            if (!trickCollectionStarted)
            {
                // A senior who differs from the previous one is only stored as previous; the cards
                // stay in TrickCollection for a later award.
                if (CheckTrickCollection && CurrentSeniorPlayer != PreviousSeniorPlayer && GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count % 4 == 0 &&
                        GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count != 0 && !isCollectingTrick && !playAgain)
                {
                    CheckTrickCollection = false;
                    PreviousSeniorPlayer = CurrentSeniorPlayer;
                    CurrentSeniorPlayer = 0;
                    isPlayerChangeable = true;
                }
                else
                {
                    isPlayerChangeable = true;
                }
            }

            // showCard keeps the reveal to one start per deal, because StartShowDeckMethod sets it
            // to 1.
            if (showCard == 0 && dealerCardCount == 52 && GameObject.Find("CardDealer").GetComponent<CardStackView>().cardObjectList.Count == 52)
            {
                StartShowDeckMethod();
            }
        }
    }

    /// <summary>
    /// Collects the trick for a seat given by the caller. It hides and clears the cards in
    /// CurrentTrickViewer first, then animates TrickCollection toward that seat. Unlike Update, it
    /// adds nothing to the trick tallies.
    /// </summary>
    public void sfsTrickCollection(int playerId)
    {
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        }
        foreach (GameObject gameObj in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList)
        {
            gameObj.GetComponent<SpriteRenderer>().enabled = false;
        }
        GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Clear();
        collectPlayerNumber = playerId;
        StartCoroutine(InvokeMethodTrick(CollectTrick, 0.0f, GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count));
    }


    /// <summary>
    /// Plays the deal sound and reveals the 52 dealer cards one every 0.03 s, about 1.56 s in all;
    /// InvokeMethod then waits 1 s and deals. Setting showCard to 1 stops Update from starting this
    /// again.
    /// </summary>
    public void StartShowDeckMethod()
    {
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            GameObject.Find("CardDealer").GetComponent<AudioSource>().Play();
        }

        StartCoroutine(InvokeMethod(showDeckCard, 0.03f, 52));
        SurRung = string.Empty;

        GameLogic.AllowCardPlay = true;
        playAgain = false;
        showCard = 1;
    }

    /// <summary>
    /// Waits 2 s, then runs invokeCount + 2 steps: one call of method per card, one step that hides
    /// and clears the collected cards, and a final step that either ends the game or confirms the
    /// trick.
    /// </summary>
    public IEnumerator InvokeMethodTrick(System.Action method, float interval, int invokeCount)
    {
        yield return new WaitForSeconds(2.0f);
        for (int i = 0; i <= invokeCount + 1; i++)
        {
            if (i == invokeCount)
            {
                yield return new WaitForSeconds(0.5f);
                foreach (GameObject gameObj in GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList)
                {
                    gameObj.GetComponent<SpriteRenderer>().enabled = false;
                }
                GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Clear();
            }
            else if (i == invokeCount + 1)
            {
                if (GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count == 52)
                {
                    // Seats 1 and 3 win only with strictly more tricks; a tie takes the same
                    // branch as a win for seats 2 and 4.
                    if (tricksPlayer1 + tricksPlayer3 > tricksPlayer2 + tricksPlayer4)
                    {
                        // After a win by seats 1 and 3, the selector moves only from 2 to 3 or
                        // from 4 to 1. The other branch moves it only from 1 to 2 or from 3 to 4.
                        if (MultiPlayerGameManager.RungSelector != 1 && MultiPlayerGameManager.RungSelector != 3)
                        {
                            if (MultiPlayerGameManager.RungSelector < 4)
                            {
                                MultiPlayerGameManager.RungSelector++;
                            }
                            else
                            {
                                MultiPlayerGameManager.RungSelector = 1;
                            }
                        }

                    }
                    else
                    {
                        if (MultiPlayerGameManager.RungSelector != 2 && MultiPlayerGameManager.RungSelector != 4)
                        {
                            if (MultiPlayerGameManager.RungSelector < 4)
                            {
                                MultiPlayerGameManager.RungSelector++;
                            }
                            else
                            {
                                MultiPlayerGameManager.RungSelector = 1;
                            }
                        }

                    }
                    yield return new WaitForSeconds(0.5f);
                    AdMobBannerScript.HideBanner();
                    GameFinished = true;
                    GameObject.Find("WinManager").GetComponent<WinningPanel>().DisplayWinningPanel();
                }
                else
                {
                    // Mid-game, waits 2 s, removes the crown and sends the trick confirmation
                    // through the SFS controller.
                    yield return new WaitForSeconds(2.0f);
                    CommonMethod.disableCrown();
                    GameObject.Find("SFSController").GetComponent<SFSGameController>().sendTrickConfirmation();
                }
            }
            else
            {
                // Cards are taken from the end of the list: with invokeCount 12, i = 0 animates
                // card 11 and i = 11 animates card 0.
                trickCollectCount = invokeCount - 1 - i;
                method();
            }

            // Both callers pass an interval of 0, so each card's animation starts one frame after
            // the one before.
            yield return new WaitForSeconds(interval);
        }
    }
    /// <summary>
    /// Starts one card moving from TrickCollection toward the seat in collectPlayerNumber, using
    /// the card at trickCollectCount. It returns without waiting for the move to finish.
    /// </summary>
    void CollectTrick()
    {
        if (collectPlayerNumber == 1)
        {
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
            }
            StartCoroutine(AnimateCollectedCard(new Vector3(-1070.0f, -608.0f),GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList[trickCollectCount]));
        }
        else if (collectPlayerNumber == 2)
        {
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
            }
            StartCoroutine(AnimateCollectedCard(new Vector3(1056.0f, -114.0f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList[trickCollectCount]));
        }
        else if (collectPlayerNumber == 3)
        {
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
            }
            StartCoroutine(AnimateCollectedCard(new Vector3(-7.0f, 380.0f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList[trickCollectCount]));
        }
        else if (collectPlayerNumber == 4)
        {
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
            }
            StartCoroutine(AnimateCollectedCard(new Vector3(-1070.0f, -110.0f), GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList[trickCollectCount]));
        }
    }

    /// <summary>
    /// Each frame the card eases 5 * deltaTime of the remaining way toward its target, and stops
    /// within 0.05 units.
    /// </summary>
    IEnumerator AnimateCollectedCard(Vector3 targetPosition,GameObject cardCopy)
    {
        // Lerp caps its factor at 1, so a frame of 0.2 s or longer puts the card straight onto the
        // target.
        while (Vector3.Distance(cardCopy.transform.position, targetPosition) > 0.05f)
        {
            cardCopy.transform.position = Vector3.Lerp(cardCopy.transform.position, targetPosition, 5 * Time.deltaTime);
            yield return null;
        }

        yield return 0;
    }

    /// <summary>
    /// Calls method invokeCount times, setting globalCount to the step index first so the callee
    /// knows which card to act on. It then waits 1 s and deals with RungSelector, except when scene
    /// 5 is loaded.
    /// </summary>
    public IEnumerator InvokeMethod(System.Action method, float interval, int invokeCount)
    {
        for (int i = 0; i < invokeCount; i++)
        {
            globalCount = i;
            method();
            yield return new WaitForSeconds(interval);
        }
        yield return new WaitForSeconds(1.0f);
        if (Application.loadedLevel != 5)
        {
            GameObject.Find("main screen_style_new").GetComponent<DebugDealer>().DealCards(MultiPlayerGameManager.RungSelector);
        }
    }

    void showDeckCard()
    {
        // Shows the dealer card at globalCount by enabling its sprite; outside scenes 3 to 5 it
        // does nothing.
        if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
        {
            GameObject.Find("CardDealer").GetComponent<CardStackView>().cardObjectList[globalCount].GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Reloads the current scene; static fields keep their values across the load, and reInitialize
    /// is what clears them.
    /// </summary>
    void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
