/*
 * Plays cards on its own for Player2, Player3 and Player4. Update watches GameManager's turn and
 * flags; when an AI seat is due, it closes AllowCardPlay, records the seat and how many cards it
 * has played, and starts WaitAndPlay. After a delay, OnUserTurn hides one face-down card back for
 * each of the seat's last three plays and calls PlayCard. PlayCard chooses a card through the Find
 * helpers, which write SelectedCardObject, while CheckSenior supplies the trick's current winner
 * in SeniorObject and SeniorPlayer. It then turns the chosen card face up, passes it to its
 * CardPlay component and clears the shared fields.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance: Update sets it to false before it starts a play
    /// and starts no other play while it stays false, and nothing in this class sets it back to
    /// true.
    /// </summary>
    public static bool AllowCardPlay = true;

    /// <summary>
    /// Cards played so far by Player2, Player3 and Player4.
    /// </summary>
    private int player2CardCount;
    private int player3CardCount;
    private int player4CardCount;
    /// <summary>
    /// GameObject name of the current seat's hand, read by every Find helper and by PlayCard.
    /// </summary>
    private string player;
    /// <summary>
    /// Cards the current seat had played before this turn; OnUserTurn acts only on values 0 to 12.
    /// </summary>
    private int index;

    // CheckSeniorVariables

    private GameObject SelectedCardObject;

    /// <summary>
    /// The card currently winning the trick, set by CheckSenior, which seeds it only while it is
    /// null.
    /// </summary>
    private GameObject SeniorObject;

    /// <summary>
    /// playerNumber of SeniorObject's owner, compared with playerTurn ± 2 to tell whether the
    /// partner is winning.
    /// </summary>
    private int SeniorPlayer;

    // SoundFX
    public GameObject CutSplash;

    void Start()
    {
    }

    void Update()
    {
        // Turn 1 returns at once, so only turns 2 to 4 start an AI play here.
        if (GameManager.playerTurn == 1)
        {
            return;
        }

        // AllowCardPlay is cleared before the coroutine starts, so later frames of the same turn
        // start no second play. The index is read before the increment, so a seat's first play
        // uses 0.
        if (GameManager.playerTurn == 2 && AllowCardPlay == true && GameManager.isCollectingTrick == false && GameManager.isPlayerChangeable == true)
        {
            AllowCardPlay = false;
            player = "Player2";
            index = player2CardCount;
            player2CardCount++;
            StartCoroutine(WaitAndPlay());
        }

        else if (GameManager.playerTurn == 3 && AllowCardPlay == true && GameManager.isCollectingTrick == false && GameManager.isPlayerChangeable == true)
        {
            // Same steps for Player3, with its own counter.
            AllowCardPlay = false;
            player = "Player3";
            index = player3CardCount;
            player3CardCount++;
            StartCoroutine(WaitAndPlay());
        }

        else if (GameManager.playerTurn == 4 && AllowCardPlay == true && GameManager.isCollectingTrick == false && GameManager.isPlayerChangeable == true)
        {
            // Same steps for Player4, with its own counter.
            AllowCardPlay = false;
            player = "Player4";
            index = player4CardCount;
            player4CardCount++;
            StartCoroutine(WaitAndPlay());
        }
    }

    //AI Thinking
    IEnumerator WaitAndPlay()
    {
        // Waits 20 seconds while GameManager.collectTrick is set and 1.5 seconds otherwise.
        // OnUserTurn reads playerTurn after the wait, not the value Update saw.
        if (GameManager.collectTrick)
        {
            yield return new WaitForSeconds(20f);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }   

        OnUserTurn();
    }

    //AI play
    void OnUserTurn()
    {
        // Plays 0 to 12 go ahead; on plays 10, 11 and 12 one named card back is also sent off
        // toward that seat's side of the screen before the real card is played.
        if (index < 13)
        {
            //Play that card
            if (GameManager.playerTurn == 2)
            {
                if (index == 10)
                {
                    GameObject card = GameObject.Find("CardBack3");
                    StartCoroutine(AnimateCard(card, new Vector3(1050, 50, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 11)
                {
                    GameObject card = GameObject.Find("CardBack2");
                    StartCoroutine(AnimateCard(card, new Vector3(1050, 45, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 12)
                {
                    // Stops every coroutine on this component, including any card-back slides
                    // still running, before the last card back is sent.
                    StopAllCoroutines();
                    GameObject card = GameObject.Find("CardBack1");
                    StartCoroutine(AnimateCard(card, new Vector3(1050, 25.00001f, card.transform.position.z), 0f));     // Cannot re-enable object if set to 25.0f
                    card.SetActive(false);
                }
            }

            else if (GameManager.playerTurn == 3)
            {
                if (index == 10)
                {
                    GameObject card = GameObject.Find("CardBack7");
                    StartCoroutine(AnimateCard(card, new Vector3(0, 532, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 11)
                {
                    GameObject card = GameObject.Find("CardBack8");
                    StartCoroutine(AnimateCard(card, new Vector3(0, 530, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 12)
                {
                    GameObject card = GameObject.Find("CardBack9");
                    StartCoroutine(AnimateCard(card, new Vector3(0, 515, card.transform.position.z), 0f));
                    card.SetActive(false);
                }
            }

            else if (GameManager.playerTurn == 4)
            {
                if (index == 10)
                {
                    GameObject card = GameObject.Find("CardBack4");
                    StartCoroutine(AnimateCard(card, new Vector3(-1050, 28, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 11)
                {
                    GameObject card = GameObject.Find("CardBack5");
                    StartCoroutine(AnimateCard(card, new Vector3(-1050, 26, card.transform.position.z), 0f));
                    card.SetActive(false);
                }

                else if (index == 12)
                {
                    GameObject card = GameObject.Find("CardBack6");
                    StartCoroutine(AnimateCard(card, new Vector3(-1050, 11, card.transform.position.z), 0f));
                    card.SetActive(false);
                }
            }

            PlayCard();
        }
    }

	//Animation routines

    IEnumerator AnimateCard(GameObject gameObj, Vector3 targetPosition, float tiltAroundZ)
    {
        // Each frame the card moves 10·deltaTime of the remaining distance, about 1/6 at 60 fps.
        // The loop ends once the card is within 25.05 units, and the object is then deactivated.
        while (Vector3.Distance(gameObj.transform.position, targetPosition) > 25.05f)
        {
            gameObj.transform.position = Vector3.Lerp(gameObj.transform.position, targetPosition, 10f * Time.deltaTime);
            var target = Quaternion.Euler(0, 0, tiltAroundZ);
            // Slerp clamps its factor to 1, so whenever deltaTime is above 0.02 the tilt is
            // reached in a single frame.
            gameObj.transform.rotation = Quaternion.Slerp(gameObj.transform.rotation, target, Time.deltaTime * 50f);

            yield return null;
        }
        gameObj.SetActive(false);
        yield return 0;
    }

    /// <summary>
    /// Scans CurrentTrickViewer's cards in list order and keeps the winner in SeniorObject, without
    /// clearing it first. The first card seeds the winner. A SurRung card replaces a SurRung winner
    /// only with a higher rank. A Rung card replaces a SurRung winner outright and a Rung winner
    /// only with a higher rank. A winner outside both groups is never replaced.
    /// </summary>
    public void CheckSenior()
    {
        foreach (GameObject cardObject in (GameObject.Find("CurrentTrickViewer")).GetComponent<CardStackView>().cardObjectList)
        {
            if (SeniorObject == null)
            {
                SeniorObject = cardObject;
                SeniorPlayer = cardObject.GetComponent<CardModel>().playerNumber;
            }
            else if (cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung || cardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
            {
                // This branch is reached only when Rung and SurRung name the same group, and then
                // rank alone decides.
                if (SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung && SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
                {
                    if (cardObject.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                    {
                        SeniorObject = cardObject;
                        SeniorPlayer = cardObject.GetComponent<CardModel>().playerNumber;
                    }
                }
                else if (SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung)
                {
                    if (cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung)
                    {
                        if (cardObject.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                        {
                            SeniorObject = cardObject;
                            SeniorPlayer = cardObject.GetComponent<CardModel>().playerNumber;
                        }
                    }
                    else if (cardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
                    {
                        SeniorObject = cardObject;
                        SeniorPlayer = cardObject.GetComponent<CardModel>().playerNumber;
                    }
                }
                else if (SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
                {
                    if (cardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
                    {
                        if (cardObject.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                        {
                            SeniorObject = cardObject;
                            SeniorPlayer = cardObject.GetComponent<CardModel>().playerNumber;
                        }
                    }
                }
            }
        }
    }

    private void PlayCard()
    {
        // While TrickCollection holds fewer than 4 cards, the lowest card is played.
        if (GameObject.Find("TrickCollection").GetComponent<CardStack>().cards.Count < 4)
        {
            FindSmallestCard();
        }
        else if (GameManager.playerTurn == GameManager.PreviousSeniorPlayer || GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Count == 0)
        { 

            if (GameManager.playerTurn == GameManager.PreviousSeniorPlayer && PlayerPrefs.GetInt("NoTrickWithAce", 0) == 0)     // Bypass this pesky line of code if false
            {
                // For example, ranks 14, 9 and 12 give 12. If only aces remain, nothing is
                // selected, and the highest card overall is used instead.
                FindHighestNonAceCard();
                if (SelectedCardObject == null)
                {
                    FindHighestRankCard();
                }
            }
            else
            {
                FindHighestRankCard();
            }
        }

        else
        {
            // Cleared so that CheckSenior starts a fresh scan instead of comparing against a card
            // left over from an earlier trick.
            SeniorObject = null;
            CheckSenior();

            // The partner sits two seats away: seat 2 pairs with 4 and seat 4 with 2, while seat 3
            // matches only 1 (3 − 2), because 3 + 2 is not a seat. Against an ace-rank winner or a
            // partner's winning card, the lowest card is chosen first.
            if (SeniorObject.GetComponent<CardModel>().cardRank == 14 || SeniorPlayer == GameManager.playerTurn + 2 || SeniorPlayer == GameManager.playerTurn - 2)
            {
                Debug.Log("Card Rank 14 || Partner Senior");
                FindSmallestCard();

                if (SeniorPlayer == GameManager.playerTurn + 2 || SeniorPlayer == GameManager.playerTurn - 2)
                {
                    Debug.Log("Partner Senior");
                    if (SelectedCardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung && SelectedCardObject.GetComponent<CardModel>().cardGroup != GameManager.SurRung)
                    {
                        Debug.Log ("Finding BadRung");
                        FindBadRung();
                    }
                }
                else
                {
                    Debug.Log("Rank 14");
                    // Against a rank-14 winner, a choice outside SurRung is swapped for the seat's
                    // lowest Rung card when it holds one.
                    if (SelectedCardObject.GetComponent<CardModel>().cardGroup != GameManager.SurRung)
                    {
                        Debug.Log("Finding Rung");
                        FindRung();
                    }
                }
            }
            else
            {
                Debug.Log("Other");
                // A winner that is Rung but not SurRung is conceded with the lowest card.
                if (SeniorObject.GetComponent<CardModel>().cardGroup != GameManager.SurRung && SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)       
                {
                    FindSmallestCard();                  
                }
                else
                {
                    // The highest SurRung card is tried first. If it ranks below the winner, the
                    // lowest SurRung card is played instead; for example, holding SurRung 9
                    // against a SurRung 12 winner.
                    FindHighestCard();

                    if (SelectedCardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung)          
                    {
                        if (SelectedCardObject.GetComponent<CardModel>().cardRank < SeniorObject.GetComponent<CardModel>().cardRank)       
                        {
                            FindSmallestCard();
                        }
                    }
                    else if (SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)          
                    {
                        FindBadRung();
                    }
                    else            
                    {
                        FindRung();
                    }
                }
            }
        }

        // With a non-empty SurRung that differs from Rung, a Rung card triggers the cut effect
        // when it wins. Since && binds tighter than ||, that means the winner is outside Rung, or
        // is in Rung with a lower rank.
        if (GameManager.SurRung != string.Empty && SelectedCardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung && GameManager.Rung != GameManager.SurRung)
        {
            // SeniorObject is not cleared here, so the scan carries on from any winner already
            // found above.
            CheckSenior();

            if (SeniorObject.GetComponent<CardModel>().cardGroup != GameManager.Rung || SeniorObject.GetComponent<CardModel>().cardGroup == GameManager.Rung && SeniorObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank)
            {
                CutSplash.GetComponent<CutSplash>().CutEffect();
            }
        }

        // cardNumber indexes the seat's cardObjectList, so it must equal the card's position in
        // that list. The card is turned face up before it is passed, with the seat name, to
        // CardPlay.playCard.
        GameObject.Find(player).GetComponent<CardStackView>().cardObjectList[SelectedCardObject.GetComponent<CardModel>().cardNumber].GetComponent<CardModel>().ToggleFace(true);

        GameObject.Find(player).GetComponent<CardStackView>().cardObjectList[SelectedCardObject.GetComponent<CardModel>().cardNumber].GetComponent<CardPlay>().playCard(player, GameObject.Find(player).GetComponent<CardStackView>().cardObjectList[SelectedCardObject.GetComponent<CardModel>().cardNumber]);

        // Resetting the three fields gives the next turn an empty state, which CheckSenior needs
        // in order to seed a new winner.
        SeniorObject = null;
        SeniorPlayer = 0;
        SelectedCardObject = null;
    }

    /// <summary>
    /// Picks the lowest-ranked card outside both Rung and SurRung, skipping null slots. The first
    /// loop only counts matches, so FindSmallestCard can take over when none exist.
    /// </summary>
    private void FindBadRung()
    {
        SelectedCardObject = null;
        int count = 0;

        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup != GameManager.Rung && cardObject.GetComponent<CardModel>().cardGroup != GameManager.SurRung)
            {
                count++;
            }
        }
        if (count != 0)
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup != GameManager.Rung && cardObject.GetComponent<CardModel>().cardGroup != GameManager.SurRung)
                {
                    if (SelectedCardObject == null)
                    {
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank)
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
        else
        {
            FindSmallestCard();
        }
    }

    /// <summary>
    /// Picks the lowest-ranked Rung card and falls back to FindSmallestCard when the hand holds
    /// none. Only a strictly lower rank replaces the current pick, so among equal ranks the earlier
    /// card in list order stays.
    /// </summary>
    private void FindRung()
    {
        SelectedCardObject = null;
        int count = 0;

        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
            {
                count++;
            }
        }

        if (count != 0)
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung)
                {
                    if (SelectedCardObject == null)
                    {
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank)
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
        else
        {
            FindSmallestCard();
        }
    }

    /// <summary>
    /// Picks the highest SurRung card; when none is held, it picks the highest card of any group.
    /// Among equal ranks the earlier card in list order stays.
    /// </summary>
    private void FindHighestCard()
    {
        SelectedCardObject = null;
        int count = 0;

        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung) // Led suit
            {
                count++;
            }
        }

        if (count != 0)
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung) // Led suit
                {
                    if (SelectedCardObject == null)
                    {
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank)
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
        else
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null)
                {
                    if (SelectedCardObject == null)
                    {
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank)
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Highest rank in the whole hand, whatever its group; stays null when every slot is null.
    /// </summary>
    private void FindHighestRankCard()
    {
        SelectedCardObject = null;
        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null)
            {
                if (SelectedCardObject == null)
                {
                    SelectedCardObject = cardObject;
                }
                else if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank)
                {
                    SelectedCardObject = cardObject;
                }
            }
        }
    }

    /// <summary>
    /// Aces (rank 14) are never chosen, even as the first pick. If an ace comes first, the next
    /// non-ace card seeds the choice, and the result stays null when only aces remain.
    /// </summary>
    private void FindHighestNonAceCard()
    {
        SelectedCardObject = null;
        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null)
            {
                if (SelectedCardObject == null)
                {
                    if (cardObject.GetComponent<CardModel>().cardRank != 14)        // 14 = Ace
                    {
                        SelectedCardObject = cardObject;
                    }
                }
                else if (cardObject.GetComponent<CardModel>().cardRank > SelectedCardObject.GetComponent<CardModel>().cardRank && cardObject.GetComponent<CardModel>().cardRank != 14)
                {
                    SelectedCardObject = cardObject;
                }
            }
        }
    }

    /// <summary>
    /// Lowest SurRung card when any is held. Otherwise it takes the lowest card outside Rung, as in
    /// this example: with no SurRung and a hand of Rung 3, other 10, other 7, Rung 3 seeds the
    /// choice, 10 replaces it and 7 replaces 10.
    /// </summary>
    private void FindSmallestCard()
    {
        SelectedCardObject = null;
        int count = 0;

        foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
        {
            if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung) // Led suit
            {
                count++;
            }
        }
        if (count != 0)
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null && cardObject.GetComponent<CardModel>().cardGroup == GameManager.SurRung) // Led suit
                {
                    if (SelectedCardObject == null)
                    {
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank)
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
        else
        {
            foreach (GameObject cardObject in GameObject.Find(player).GetComponent<CardStackView>().cardObjectList)
            {
                if (cardObject != null)
                {
                    if (SelectedCardObject == null)
                    {
                        // The first non-null card seeds the choice even when it is Rung. Any card
                        // outside Rung replaces a Rung seed; later Rung cards never replace it.
                        SelectedCardObject = cardObject;
                    }
                    else if (cardObject.GetComponent<CardModel>().cardGroup != GameManager.Rung && (SelectedCardObject.GetComponent<CardModel>().cardGroup == GameManager.Rung || cardObject.GetComponent<CardModel>().cardRank < SelectedCardObject.GetComponent<CardModel>().cardRank))
                    {
                        SelectedCardObject = cardObject;
                    }
                }
            }
        }
    }
}
