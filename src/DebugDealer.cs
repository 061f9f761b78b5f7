/*
 * Deals a four-seat card game in two timed phases, then lays out seat 1's hand. DealCards steps
 * DealFirstSet every 0.2 s, giving five cards to each seat from RungSelector onward. It then
 * either calls TestYNC for seat 1 or starts SelectOpponentRung, which takes the suit of that
 * seat's highest-ranked card, waits behind a panel and calls DealRemainingCards. That steps
 * DealSecondSet through two more rounds of four. SetCards then moves the card backs, sorts
 * Player1's hand and gives the turn to RungSelector. The steppers write globalCount and
 * cardAnimationCount before each call, and the dealing methods branch on those values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scene objects are looked up by name each time they are used: "Player1" to "Player4" for
/// CardStackView and CardStack, "Manager" for TestModalPanel, "CardBack1" to "CardBack9",
/// "user_glow_1" and "main screen_style_new". If any is missing, GameObject.Find returns null and
/// the GetComponent call after it throws.
/// </summary>
public class DebugDealer : MonoBehaviour
{
    /// <summary>
    /// Every deal step pops one card from this stack and pushes it onto a seat. The two phases pop
    /// 20 + 32 = 52 cards in all.
    /// </summary>
    public CardStack dealer;
    /// <summary>
    /// Seat stacks numbered 1 to 4. Deal order follows these numbers from RungSelector and wraps
    /// from 4 back to 1.
    /// </summary>
    public CardStack player1;
    public CardStack player2;
    public CardStack player3;
    public CardStack player4;

    /// <summary>
    /// Step index that InvokeMethod writes before each call. DealFirstSet and DealSecondSet compare
    /// it against block edges to pick the seat. For example, in the first phase 0–4 goes to the
    /// first seat and 5–9 to the next.
    /// </summary>
    int globalCount = 0;
    /// <summary>
    /// Step index from InvokeMethodCards. At 0, SetCards runs its layout and sort pass; at 1, it
    /// runs the final snap.
    /// </summary>
    int cardAnimationCount = 0;

    /// <summary>
    /// Cached in Start. It plays after every deal step and at the start of SetCards whenever the
    /// "SoundEffects" pref is 0 or unset.
    /// </summary>
    private AudioSource audio;
    /// <summary>
    /// Written by InvokeAnimationMethod after each call, not before, so ShowHideCards sees the
    /// previous step's index. Nothing here resets it, so a second run carries on from the last
    /// value.
    /// </summary>
    int extraShuffleCount = 0;

    /// <summary>
    /// Hand values in ascending order once SortCards has run. They are kept together with
    /// dealtCards so ShowHideCards can run Sort again later.
    /// </summary>
    List<int> sortedCards;
    List<int> dealtCards;
    /// <summary>
    /// The seat that gets the first block of each round and whose hand sets the rung. Only seat 1
    /// is routed to TestYNC. Any value outside 1–4 matches no branch in either deal method: the
    /// steps still run and play sound, but no card moves.
    /// </summary>
    int RungSelector = GameManager.RungSelector;
    /// <summary>
    /// Set from the chosen card's cardGroup. Only "Clubs", "Diamonds", "Hearts" and "Spades" lead
    /// to a TestModalPanel call.
    /// </summary>
    string Rung = string.Empty;

    /// <summary>
    /// Shown only when seat 1's first five cards contain no cardRank of 10 or more, and only
    /// outside build index 4.
    /// </summary>
    public GameObject BtnDealAgain;

    /// <summary>
    /// Kept active for the 2 s wait while another seat picks the rung. TextRungSelector carries the
    /// wait message.
    /// </summary>
    public GameObject SelectingRungPanel;
    public GameObject TextRungSelector;

    /// <summary>
    /// Both this and CardStackGlow are switched on at the end of SetCards, and only in build index
    /// 4.
    /// </summary>
    public GameObject finger;
    public GameObject CardStackGlow;
    /// <summary>
    /// Indexed by GameManager.character1, character2 or character3 for seats 2, 3 and 4, or by 0
    /// otherwise. The index must be 0 to 5, or the lookup throws.
    /// </summary>
    string[] names=new string[]{"Q of Heart","Beginner","Killer","Gambler","Boss","Q of Ace"};

    // Use this for initialization
    void Start()
    {
        // Must run before the first deal step, because InvokeMethod and SetCards call audio.Play
        // whenever sound is on.
        audio = GetComponent<AudioSource>();
    }

    public void DealCards(int Selector)
    {
        // StartCoroutine runs InvokeMethod up to its first yield at once, so step 0 already deals
        // with this value. Later steps read whatever Update has copied from GameManager since
        // then.
        RungSelector = Selector;
        // 21 steps 0.2 s apart, about 4.2 s in all. Indices 0–19 deal five cards to each seat, and
        // index 20 ends the phase.
        StartCoroutine(InvokeMethod(DealFirstSet, 0.2f, 21));
        // Default physics raycasts skip this layer, so this object stops taking raycast hits.
        // Nothing in this class sets the layer back.
        gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
    }

    public void DealRemainingCards()
    {
        // 33 steps at 0.2 s. Indices 0–31 deal eight blocks of four and index 32 ends the phase,
        // so each seat ends with 5 + 4 + 4 = 13 cards.
        StartCoroutine(InvokeMethod(DealSecondSet, 0.2f, 33));
    }

    /// <summary>
    /// Runs when seat 2, 3 or 4 got the first cards. It picks the rung from that seat's hand at
    /// once but applies it only after a 2 s wait with the panel up, then starts the second phase.
    /// </summary>
    IEnumerator SelectOpponentRung()
    {
        // Stays 0 when RungSelector is not 2 to 4, so the message then uses names[0].
        int index=0;
        if (RungSelector == 2)
        {
            index = GameManager.character1;
        }
        else if (RungSelector == 3)
        {
            index = GameManager.character2;
        }
        else if (RungSelector == 4)
        {
            index = GameManager.character3;
        }
            string str="Please Wait.\"" + names[index] + "\" is Selecting Rung . . .";
        
        SelectingRungPanel.SetActive(true);
        TextRungSelector.GetComponent<Text>().text=str;

        // Rung is fixed here, before the wait, so any change to that hand during the 2 s does not
        // affect the choice.
        FindHighestRankCard();

        yield return new WaitForSeconds(2.0f);
        // If Rung matches none of the four names, no TestModalPanel method is called, but the
        // panel still closes and dealing goes on.
        if (Rung == "Clubs")
        {
            GameObject.Find("Manager").GetComponent<TestModalPanel>().TestClubFunction();
        }
        else if (Rung == "Diamonds")
        {
            GameObject.Find("Manager").GetComponent<TestModalPanel>().TestDiamondFunction();
        }
        else if (Rung == "Hearts")
        {
            GameObject.Find("Manager").GetComponent<TestModalPanel>().TestHeartFunction();
        }
        else if (Rung == "Spades")
        {
            GameObject.Find("Manager").GetComponent<TestModalPanel>().TestSpadeFunction();
        }
        SelectingRungPanel.SetActive(false);

        // The second phase starts on the dealer component of "main screen_style_new", and the
        // scene name decides which dealer type that is. In any other scene nothing more is dealt
        // from here.
        if (Application.loadedLevelName == "MainTableSceneNew")
        {
            GameObject.Find("main screen_style_new").GetComponent<DebugDealer>().DealRemainingCards();
        }
        else if (Application.loadedLevelName == "MultiplayerGameScene")
        {
            GameObject.Find("main screen_style_new").GetComponent<MultiPlayerDealer>().DealRemainingCards();
        }
    }

    /// <summary>
    /// Walks seat RungSelector's cardObjectList, skips null slots and keeps the first card with the
    /// strictly largest cardRank. For ranks 3, 12, 7, 12 it picks the card at index 1, because the
    /// later equal rank fails the strict less-than test. It needs at least one non-null card, since
    /// obj is dereferenced at the end.
    /// </summary>
    void FindHighestRankCard()
    {
        GameObject obj = null;

        // The object name is built from the seat number, e.g. "Player3", so RungSelector must be 1
        // to 4 for the find to succeed.
        foreach (GameObject card in GameObject.Find("Player" + RungSelector).GetComponent<CardStackView>().cardObjectList)
        {
            if (card != null)
            {
                if (obj == null)
                    obj = card;
                else if (obj.GetComponent<CardModel>().cardRank < card.GetComponent<CardModel>().cardRank)
                    obj = card;
            }
        }
        Rung = obj.GetComponent<CardModel>().cardGroup;
    }

    /// <summary>
    /// Called for globalCount 0–32. Eight blocks of four go round the table twice from
    /// RungSelector; with RungSelector 3 the order is 3,4,1,2,3,4,1,2. At the first step of each
    /// block, the seat that just finished has its view coroutines stopped. Step 32 stops the last
    /// seat and schedules SetCards.
    /// </summary>
    void DealSecondSet()
    {
        if (RungSelector == 1)
        {
            if (globalCount < 4)
                player1.Push(dealer.Pop());
            else if (globalCount < 8)
            {
                if (globalCount == 4)
                {
                    // Stops every coroutine that the finished seat's CardStackView has started. It
                    // fires only on the first step of the next block, after that seat's fourth
                    // card is pushed.
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 12)
            {
                if (globalCount == 8)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 16)
            {
                if (globalCount == 12)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 16)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 24)
            {
                if (globalCount == 20)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 28)
            {
                if (globalCount == 24)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 32)
            {
                if (globalCount == 28)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                // Schedules two SetCards calls. After a 0.5 s lead-in, step 0 does the layout and
                // sort, and step 1 follows 2.5 s later.
                StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
            }
        }
        else if (RungSelector == 2)
        {
            if (globalCount < 4)
                player2.Push(dealer.Pop());
            else if (globalCount < 8)
            {
                if (globalCount == 4)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 12)
            {
                if (globalCount == 8)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 16)
            {
                if (globalCount == 12)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 16)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 24)
            {
                if (globalCount == 20)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 28)
            {
                if (globalCount == 24)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 32)
            {
                if (globalCount == 28)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else
            {
                // With RungSelector 2 the last block went to seat 1, so Player1 is the view
                // stopped here.
                GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
            }
        }
        else if (RungSelector == 3)
        {
            if (globalCount < 4)
                player3.Push(dealer.Pop());
            else if (globalCount < 8)
            {
                if (globalCount == 4)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 12)
            {
                if (globalCount == 8)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 16)
            {
                if (globalCount == 12)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 16)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 24)
            {
                if (globalCount == 20)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 28)
            {
                if (globalCount == 24)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 32)
            {
                if (globalCount == 28)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
            }
        }
        else if (RungSelector == 4)
        {
            if (globalCount < 4)
                player4.Push(dealer.Pop());
            else if (globalCount < 8)
            {
                if (globalCount == 4)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 12)
            {
                if (globalCount == 8)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 16)
            {
                if (globalCount == 12)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 16)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 24)
            {
                if (globalCount == 20)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 28)
            {
                if (globalCount == 24)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 32)
            {
                if (globalCount == 28)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                StartCoroutine(InvokeMethodCards(SetCards, 2.5f, 2));
            }
        }
    }

    /// <summary>
    /// Called for globalCount 0–20. Steps 0–19 give five cards to each seat in order from
    /// RungSelector, wrapping from 4 to 1; for example, RungSelector 2 deals to 2,3,4,1. Step 20
    /// stops the last seat's view and then branches: seat 1 checks its hand and calls TestYNC,
    /// while seats 2 to 4 start SelectOpponentRung.
    /// </summary>
    void DealFirstSet()
    {
        if (RungSelector == 1)
        {
            if (globalCount < 5)
                player1.Push(dealer.Pop());
            else if (globalCount < 10)
            {
                if (globalCount == 5)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 15)
            {
                if (globalCount == 10)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 15)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                int tenCardCount = 0;
                // Counts seat 1's cards with cardRank 10 or more. Ranks 2, 5, 9, 10, 14 give a
                // count of 2, so the button stays hidden.
                for (int i = 0; i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++)
                {
                    if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i].GetComponent<CardModel>().cardRank >= 10)
                        tenCardCount = tenCardCount + 1;
                }
                // With no such card the deal-again button is shown, except in build index 4.
                // TestYNC runs in either case.
                if (tenCardCount == 0 )
                {
                    if (Application.loadedLevel != 4)
                    {
                        BtnDealAgain.SetActive(true);
                    }
                }
                GameObject.Find("Manager").GetComponent<TestModalPanel>().TestYNC();
            }
        }
        else if (RungSelector == 2)
        {
            if (globalCount < 5)
                player2.Push(dealer.Pop());
            else if (globalCount < 10)
            {
                if (globalCount == 5)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else if (globalCount < 15)
            {
                if (globalCount == 10)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 15)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                // Seats 2 to 4 choose the rung with no input, and that coroutine goes on to start
                // the second phase itself.
                StartCoroutine(SelectOpponentRung());
            }
        }
        else if (RungSelector == 3)
        {
            if (globalCount < 5)
                player3.Push(dealer.Pop());
            else if (globalCount < 10)
            {
                if (globalCount == 5)
                {
                    GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player4.Push(dealer.Pop());
            }
            else if (globalCount < 15)
            {
                if (globalCount == 10)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 15)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                StartCoroutine(SelectOpponentRung());
            }
        }
        else if (RungSelector == 4)
        {
            if (globalCount < 5)
                player4.Push(dealer.Pop());
            else if (globalCount < 10)
            {
                if (globalCount == 5)
                {
                    GameObject.Find("Player4").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player1.Push(dealer.Pop());
            }
            else if (globalCount < 15)
            {
                if (globalCount == 10)
                {
                    GameObject.Find("Player1").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player2.Push(dealer.Pop());
            }
            else if (globalCount < 20)
            {
                if (globalCount == 15)
                {
                    GameObject.Find("Player2").GetComponent<CardStackView>().StopAllCoroutines();
                }
                player3.Push(dealer.Pop());
            }
            else
            {
                GameObject.Find("Player3").GetComponent<CardStackView>().StopAllCoroutines();
                StartCoroutine(SelectOpponentRung());
            }
        }
    }
    /// <summary>
    /// Sets globalCount to the step index before each call, so the called method can work out its
    /// seat from it. The first call is immediate and each later call follows one interval.
    /// </summary>
    public IEnumerator InvokeMethod(System.Action method, float interval, int invokeCount)
    {
        for (int i = 0; i < invokeCount; i++)
        {
            globalCount = i;
            method();
            // Sound plays after every call, including the closing step, when the pref is 0 or
            // missing, since 0 is the default.
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                audio.Play();
            }

            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Waits 0.5 s, then calls the method with cardAnimationCount set to 0, 1 and so on. With
    /// interval 2.5 and count 2, the calls land at 0.5 s and 3.0 s. The StopAllCoroutines in
    /// SetCards' second call also ends this coroutine, but that call is already its last.
    /// </summary>
    public IEnumerator InvokeMethodCards(System.Action method, float interval, int invokeCount)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < invokeCount; i++)
        {
            cardAnimationCount = i;
            method();
            yield return new WaitForSeconds(interval);
        }
    }

    void SetCards()
    {
        if (cardAnimationCount < 1)
        {
            if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                audio.Play();
            }

            // The nine card backs move in three groups of three. In each group x steps by about 32
            // units and the tilt changes; for example, CardBack1 to CardBack3 go to x 894, 926 and
            // 958 with tilts 43.5, 33.6 and 15 degrees.
            GameObject cardBack1 = GameObject.Find("CardBack1");
            StartCoroutine(AnimateCard(cardBack1, new Vector3(894, -128.0f, cardBack1.transform.position.z), 43.5f));

            GameObject cardBack4 = GameObject.Find("CardBack4");
            StartCoroutine(AnimateCard(cardBack4, new Vector3(-974, -122.0f, cardBack4.transform.position.z), 345.0f));

            GameObject cardBack7 = GameObject.Find("CardBack7");
            StartCoroutine(AnimateCard(cardBack7, new Vector3(87, 370.0f, cardBack7.transform.position.z), 345.0f));

            GameObject cardBack2 = GameObject.Find("CardBack2");
            StartCoroutine(AnimateCard(cardBack2, new Vector3(926, -109.0f, cardBack2.transform.position.z), 33.56963f));

            GameObject cardBack5 = GameObject.Find("CardBack5");
            StartCoroutine(AnimateCard(cardBack5, new Vector3(-942, -124, cardBack5.transform.position.z), 333.0f));

            GameObject cardBack8 = GameObject.Find("CardBack8");
            StartCoroutine(AnimateCard(cardBack8, new Vector3(119, 368.0f, cardBack8.transform.position.z), 333.0f));

            GameObject cardBack3 = GameObject.Find("CardBack3");
            StartCoroutine(AnimateCard(cardBack3, new Vector3(958, -104, cardBack3.transform.position.z), 15.0f));

            GameObject cardBack6 = GameObject.Find("CardBack6");
            StartCoroutine(AnimateCard(cardBack6, new Vector3(-909, -139, cardBack6.transform.position.z), 320.6211f));

            GameObject cardBack9 = GameObject.Find("CardBack9");
            StartCoroutine(AnimateCard(cardBack9, new Vector3(152, 353, cardBack9.transform.position.z), 320.6211f));

            // Runs in the same frame as the card-back moves, so the hand slides into sorted order
            // while the backs fly out.
            SortCards();

            // The turn goes to the seat that got the first cards of each round.
            CommonMethod.ChangePlayer(RungSelector);
            GameManager.playerTurn = RungSelector;
        }
        else
        {
            bool flag = GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled;
            // Stops every coroutine this component started, including any sort or card-back lerp
            // still running, and those cards freeze where they are. At 60 fps a sort lerp with
            // factor 2 still has about 0.6% of its distance left after the 2.5 s gap.
            StopAllCoroutines();
            for (int i = 0; i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++)
            {
                GameObject obj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i];
                // A card played before this pass has left a null slot.
                if (obj == null) continue;
                // Only y changes here. x and z keep whatever the sort reached before it was
                // stopped.
                obj.transform.position = new Vector3(obj.transform.position.x, -630, obj.transform.position.z);
            }
            if (Application.loadedLevel == 4)
            {
                finger.SetActive(true);
                CardStackGlow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// dealtCards keeps the hand's order from before sorting. Sort uses it to find where each sorted
    /// value sits in cardObjectList, which still follows the dealt order.
    /// </summary>
    void SortCards()
    {
        // Whatever list CardStack.cards returns is sorted in place below. The copy taken next is
        // what lets Sort map values back to slots.
        sortedCards = GameObject.Find("Player1").GetComponent<CardStack>().cards;
        dealtCards = new List<int>();

        for (int i = 0; i < sortedCards.Count; i++)
        {
            dealtCards.Add(sortedCards[i]);
        }

        sortedCards.Sort();
        // Example: dealt values 30, 5, 18 sort to 5, 18, 30. Sort then sends cardObjectList[1] to
        // x -692, [2] to x -547 and [0] to x -402.
        Sort(sortedCards, dealtCards);
    }

    /// <summary>
    /// For each position i in sorted order, finds the matching card's dealt index and slides that
    /// card to slot i. A value missing from dealtCards falls back to index 0. With duplicate values
    /// the last match wins, so both map to one card. Null slots (played cards) are skipped, but
    /// they still take up a position.
    /// </summary>
    void Sort(List<int> sortedCards, List<int> dealtCards)
    {
        for (int i = 0; i < sortedCards.Count; i++)
        {
            int index = 0;
            // The scan does not stop at the first hit, which is how the last match comes to win.
            for (int j = 0; j < dealtCards.Count; j++)
            {
                if (sortedCards[i] == dealtCards[j])
                {
                    index = j;
                }
            }

            if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[index] != null)
            {
                // Slot i lands at x = -692 + 145·i, with z = 13 - i and sortingOrder i. For 13
                // cards that spans x -692 to 1048 and z 13 to 1, so later cards sit nearer and
                // draw on top. y stays at the value read when the move starts.
                float offset = 145 * i;

                GameObject gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[index];
                StartCoroutine(AnimateSortingCards(gameObj, new Vector3(-692 + offset, gameObj.transform.position.y, 13 - i)));
                gameObj.GetComponent<SpriteRenderer>().sortingOrder = i;
            }
        }
    }

    /// <summary>
    /// Each frame moves 2·deltaTime of the remaining gap, an ease-out that ends once the card is
    /// within 0.05 units; at 60 fps that is about 3.3% per frame. The final yield adds one more
    /// frame before the coroutine ends.
    /// </summary>
    IEnumerator AnimateSortingCards(GameObject gameObj, Vector3 targetPosition)
    {
        while (Vector3.Distance(gameObj.transform.position, targetPosition) > 0.05f)
        {
            gameObj.transform.position = Vector3.Lerp(gameObj.transform.position, targetPosition, 2 * Time.deltaTime);
            yield return null;
        }
        yield return 0;
    }

    /// <summary>
    /// Waits 0.5 s and then calls the method once per interval. extraShuffleCount is set after each
    /// call, so with ShowHideCards, four steps and a start value of 0, the calls see 0, 0, 1, 2:
    /// hide, hide, sort, show.
    /// </summary>
    IEnumerator InvokeAnimationMethod(System.Action method, float interval, int invokeCount)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < invokeCount; i++)
        {
            method();
            extraShuffleCount = i;
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Uses the sortedCards and dealtCards from the last SortCards call, so SortCards must run first.
    /// </summary>
    void ShowHideCards()
    {
        // Branches on the value the previous step left, not on the current step index.
        if (extraShuffleCount == 0)
        {
            HideCards();
        }
        else if (extraShuffleCount == 1)
        {
            Sort(sortedCards, dealtCards);
        }
        else
        {
            ShowCards();
        }
    }

    /// <summary>
    /// Raises hand slots 0–12 to y -630, the same y the final SetCards snap uses, with tilt 0. All
    /// 13 slots must be present and non-null, because each one is dereferenced without a check.
    /// </summary>
    void ShowCards()
    {
        GameObject gameObj; Vector3 targetPosition = Vector3.zero;

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[0];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[1];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[2];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[3];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[4];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[5];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[6];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[7];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[8];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[9];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[10];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[11];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[12];
        targetPosition = new Vector3(gameObj.transform.position.x, -630, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));
    }

    /// <summary>
    /// Lowers hand slots 0–12 to y -972, 342 units below the shown position, keeping x and z. Like
    /// ShowCards, it needs all 13 slots non-null.
    /// </summary>
    void HideCards()
    {
        GameObject gameObj; Vector3 targetPosition = Vector3.zero;

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[0];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[1];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[2];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[3];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[4];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[5];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[6];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[7];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[8];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[9];
        targetPosition = new Vector3(gameObj.transform.position.x, -972 , gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[10];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[11];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));

        gameObj = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[12];
        targetPosition = new Vector3(gameObj.transform.position.x, -972, gameObj.transform.position.z);
        StartCoroutine(AnimateCard(gameObj, targetPosition, 0));
    }

    /// <summary>
    /// The same ease-out as AnimateSortingCards but with factor 10, about 16.7% of the gap per
    /// frame at 60 fps.
    /// </summary>
    IEnumerator AnimateSortCards(GameObject gameObj, Vector3 targetPosition)
    {
        while (Vector3.Distance(gameObj.transform.position, targetPosition) > 0.05f)
        {
            gameObj.transform.position = Vector3.Lerp(gameObj.transform.position, targetPosition, 10 * Time.deltaTime);
            yield return null;
        }
        yield return 0;
    }

    /// <summary>
    /// Position eases with factor 5, and rotation turns toward the z tilt with factor 50. Slerp
    /// clamps t to 1, so at frames of 0.02 s or longer the rotation snaps at once. The loop ends on
    /// distance alone, so a card already within 0.05 units is never rotated.
    /// </summary>
    IEnumerator AnimateCard(GameObject gameObj, Vector3 targetPosition, float tiltAroundZ)
    {
        while (Vector3.Distance(gameObj.transform.position, targetPosition) > 0.05f)
        {
            gameObj.transform.position = Vector3.Lerp(gameObj.transform.position, targetPosition, 5 * Time.deltaTime);
            Quaternion target = Quaternion.Euler(0, 0, tiltAroundZ);
            gameObj.transform.rotation = Quaternion.Slerp(gameObj.transform.rotation, target, Time.deltaTime * 50.0f);
            yield return null;
        }
        yield return 0;
    }

    /// <summary>
    /// Moves this component's own object to a random spot near the origin and frees its hand slot.
    /// Integer Random.Range excludes the upper bound, so x falls in -150..149, y in -100..99 and
    /// the tilt in -90..89 degrees.
    /// </summary>
    void CallingCoroutine()
    {
        int xAxisRand = Random.Range(-150, 150);
        int yAxisRand = Random.Range(-100, 100);
        int zAxisRand = 2;
        Vector3 newPosition = new Vector3(xAxisRand, yAxisRand, zAxisRand);

        Vector3 rotationAxis = new Vector3(0, 0, Random.Range(-30, 30));
        // z is set to -5 first and then eased toward 2 together with x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, -5.0f);
        float tiltAroundZ = Random.Range(-90, 90);

        if (PlayerPrefs.GetInt("SoundEffects",0) == 0)
        {
            GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
        }
        StartCoroutine(CardDisplayCoroutine(newPosition, rotationAxis, tiltAroundZ));
        int cardNumber = gameObject.GetComponent<CardModel>().cardNumber;
        // The slot at index cardNumber is cleared right away, while the card is still moving. This
        // is the null that the sort and snap passes skip, so the object needs a CardModel whose
        // cardNumber is a valid slot.
        GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[cardNumber] = null;
    }

    /// <summary>
    /// A draw-order counter is kept in PlayerPrefs. A stored "CardOrder" of 3 gives this card order
    /// 4 and stores 4 once it lands, so the next card gets 5; a missing key reads as 0, giving 1.
    /// The value is stored only on arrival, so two cards started before either lands read the same
    /// order.
    /// </summary>
    IEnumerator CardDisplayCoroutine(Vector3 targetPosition, Vector3 rotationAxis, float tiltAroundZ)
    {
        int sortingOrder = PlayerPrefs.GetInt("CardOrder") + 1;
        Debug.Log("Card order is : " + sortingOrder);

        GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;

        while (Vector3.Distance(transform.position, targetPosition) > 0.05f)
        {
            transform.position = Vector3.Lerp(transform.position, targetPosition, 10 * Time.deltaTime);
            Quaternion target = Quaternion.Euler(0, 0, tiltAroundZ);
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5.0f);
            yield return null;
        }
        PlayerPrefs.SetInt("CardOrder",sortingOrder);
        // Reached only once the card is within 0.05 units of its target, so CardPlay stays on the
        // card for the whole flight.
        Destroy(gameObject.GetComponent<CardPlay>());
        yield return 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so a value passed to DealCards lasts only until the next Update unless
        // GameManager holds the same seat.
        RungSelector = GameManager.RungSelector;
    }

    void FixedUpdate()
    {
    }
}
