/*
 * Handles tapping, checking and playing a card in a multiplayer trick game. A tap on one of player
 * 1's cards checks whose turn it is and the SurRung follow rule, then either raises the card or,
 * if it is already raised, plays it. Before a play, CheckSenior finds the strongest card in the
 * current trick to decide whether to show the cut effect. playCard pushes the card onto both trick
 * stacks, empties its hand slot, notifies the network controller and starts AnimatePlayedCard,
 * which slides the card to a random spot, destroys it and reveals its entry in the trick pile.
 * State is shared through static MultiPlayerGameManager and GameLogic fields and the CardOrder
 * preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MultiPlayerCardPlay : MonoBehaviour
{

    private Vector3 rotationAxis;
    private SpriteRenderer spriteRenderer;

    private Vector3 firstPressPos;
    private Vector2 currentSwipe;
    private Vector3 secondPressPos;
    private Vector3 currentPressPos;

    /// <summary>
    /// Runs as a coroutine, one step per frame. The sorting order is one above the stored
    /// CardOrder, or 1 when none is stored, so each newly played card draws above the ones before
    /// it.
    /// </summary>
    IEnumerator AnimatePlayedCard(Vector3 targetPosition, Vector3 rotationAxis, float tiltAroundZ, int cardNumber, int cardIndex, string player)
    {
        int sortingOrder =  PlayerPrefs.GetInt("CardOrder") + 1;
        Debug.Log("Card order is : " + sortingOrder);
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;

        //Card Animation
        while (Vector3.Distance(transform.position, targetPosition) > 0.05f)
        {
            //moving towards
            transform.position = Vector3.Lerp(transform.position, targetPosition, 10f * Time.deltaTime);
            // Both moves ease exponentially: at 60 fps, 10 * deltaTime is about 0.17, so each
            // frame covers roughly a sixth of the remaining distance, and the loop ends once the
            // card is within 0.05 units; the rotation eases toward the tilt at half that rate.
            Quaternion target = Quaternion.Euler(0, 0, tiltAroundZ);

            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5.0f);
            
            yield return null;
        }
        // The order is saved only after the card lands, so the next played card reads this value
        // and sorts above it.
        PlayerPrefs.SetInt("CardOrder", sortingOrder);

        // The moving card is removed once it lands, and the trick pile's entry with the same
        // cardIndex is shown in its place.
        Destroy(gameObject.GetComponent<CardPlay>());
        Destroy(gameObject);
        GameObject trickCollection = GameObject.Find("TrickCollection");
        // Shows this card's entry of the trick pile now that the moving card has gone.
        trickCollection.GetComponent<CardStackView>().cardObjectList.Find(card => card.GetComponent<CardModel>().cardIndex == cardIndex).GetComponent<SpriteRenderer>().enabled = true;

        // For Player1, play is allowed again after a one-second wait; for other players it is
        // allowed at once.
        if (player == "Player1")
        {
            yield return new WaitForSeconds(1f);
            GameLogic.AllowCardPlay = true;
        }
        else
        {
            GameLogic.AllowCardPlay = true;
        }
        yield return 0;

    }

    private GameObject SeniorObject;
    public GameObject WrongCardPanel;
    public GameObject CutSplash;
    public GameObject DragFinger;
    public GameObject PressFinger;
    public GameObject CardGlow;
    public GameObject CardStackGlow;
    public GameObject PlayNowPanel;
    public Transform LoadingBar;

    /// <summary>
    /// Leaves the strongest card of the current trick in SeniorObject, and the first card in the
    /// list starts as senior. Callers must set SeniorObject to null first, because any non-null
    /// value is treated as the current senior. If the trick is empty, it stays null.
    /// </summary>
    public void CheckSenior()
    {
        GameObject currentTrickViewer = GameObject.Find("CurrentTrickViewer");
        foreach (GameObject card in currentTrickViewer.GetComponent<CardStackView>().cardObjectList)
        {
            if (SeniorObject == null)
            {
                SeniorObject = card;
            }
            else
            {
                // Only SurRung or Rung cards can take over the senior spot, and a card of any
                // other suit never replaces it.
                if (card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung || card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
                {
                    // This is true only when SurRung and Rung hold the same value, and then the
                    // higher rank wins.
                    if (SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung && SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
                    {
                        if (card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                        {
                            SeniorObject = card;
                        }
                    }
                    else
                    {
                        // A SurRung senior gives way to a higher SurRung card or to any Rung card,
                        // whatever its rank.
                        if (SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung)
                        {
                            if (card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung && card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                            {
                                SeniorObject = card;
                            }
                            else if (card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
                            {
                                SeniorObject = card;
                            }
                        }
                        else
                        {
                            // A Rung senior gives way only to a higher-ranked Rung card.
                            if (SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
                            {
                                if (card.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung)
                                {
                                    if (card.GetComponent<CardModel>().cardRank > SeniorObject.GetComponent<CardModel>().cardRank)
                                    {
                                        SeniorObject = card;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Only player 1's own cards react. The first valid tap raises the card to y = -530 and lowers
    /// the others, and a tap on a card already at -530 plays it.
    /// </summary>
    void OnMouseDown()
    {
        if (this.gameObject.GetComponent<CardModel>().playerNumber == 1)
        {
            //check for surrung
            int surRungCount = 0;
            // Counts the SurRung cards still in hand. Played slots are null, as set in playCard,
            // and are skipped.
            for (int i = 0; i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++)
            {
                if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i] != null) {
                    if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i].GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung)
                    {
                        surRungCount++;
                    }
                }
            }

            if (MultiPlayerGameManager.inputBool == true && MultiPlayerGameManager.playerTurn == 1)
            {
                // Follow rule: the card may be played if it is SurRung, if SurRung is empty, or if
                // the hand holds no SurRung card. For example, holding two SurRung cards and
                // tapping a card of another suit leads to the wrong-card branch.
                if (transform.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung || MultiPlayerGameManager.SurRung == string.Empty || surRungCount == 0)
                {
                    
                    for (int i = 0; i < GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList.Count; i++)
                    {
                        int cardNumber = this.gameObject.GetComponent<CardModel>().cardNumber;
                        // cardNumber is the card's slot in the hand list, so this skips the tapped
                        // card and drops every other card to -630.
                        if (cardNumber != i)
                        {
                            if (GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i] != null)
                            {
                                GameObject card = GameObject.Find("Player1").GetComponent<CardStackView>().cardObjectList[i];
                                card.transform.position = new Vector3(card.transform.position.x, -630, card.transform.position.z);
                            }
                        }
                        
                    }

                    firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    // The exact comparison works because the raise below sets y to exactly -530.
                    if (this.transform.position.y == -530)
                    {
                        //play card

                        SeniorObject = null;
                        CheckSenior();
                        if (SeniorObject != null)
                        {
                            // The cut effect shows when this card is Rung, SurRung differs from
                            // Rung, and the senior is either not Rung or a lower Rung. For
                            // example, with a SurRung 10 as senior and this card a Rung 3, the
                            // splash plays.
                            if (SeniorObject.GetComponent<CardModel>().cardGroup != MultiPlayerGameManager.Rung || (SeniorObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung && SeniorObject.GetComponent<CardModel>().cardRank < this.transform.gameObject.GetComponent<CardModel>().cardRank))
                            {
                                if (this.transform.gameObject.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.Rung && MultiPlayerGameManager.SurRung != MultiPlayerGameManager.Rung)
                                {
                                    CutSplash.GetComponent<CutSplash>().CutEffect();
                                }
                            }
                                                        
                        }
                        playCard("Player1", this.gameObject);
                    }
                    else
                    {
                        this.transform.position = new Vector3(this.transform.position.x, -530, this.transform.position.z);
                    }
   
                    Debug.Log("Mouse Down");
                }
                else
                {
                    // A SoundEffects value of 0, which is also the default when it is unset, is
                    // the setting that plays sounds.
                    if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
                    {
                        GameObject.Find("Rung").GetComponent<AudioSource>().Play();
                    }
                    
                    WrongCardPanel.SetActive(true);
                    // MessageDisplayTime holds an absolute time, two seconds after this tap.
                    MultiPlayerGameManager.MessageDisplayTime = Time.time + 2;
                }
            }
            else if (MultiPlayerGameManager.inputBool == true && MultiPlayerGameManager.playerTurn != 1)
            {
                // A tap out of turn only plays the error sound.
                if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
                {
                    GameObject.Find("Rung").GetComponent<AudioSource>().Play();
                }
            }
        }
    }
    

    /// <summary>
    /// Plays cardObject for the named player but animates this component's own object. Integer
    /// Random.Range leaves out its upper bound, so the landing point has x from -150 to 149 and y
    /// from -150 to -51, at z 2.
    /// </summary>
    public void playCard(string player, GameObject cardObject)
    {


        int RandomValueX = Random.Range(-150, 150);
        int RandomValueY = Random.Range(-150, -50);
        int RandomValueZ = 2;

        Vector3 targetPosition = new Vector3(RandomValueX, RandomValueY, RandomValueZ);

        rotationAxis = new Vector3(0, 0, Random.Range(-30, 30));
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -5);
        // The tilt is a whole number of degrees from -90 to 89.
        float randomAngle = Random.Range(-90, 90);

        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            GameObject.Find("main screen_style_new").GetComponent<AudioSource>().Play();
        }

        int cardNumber = cardObject.GetComponent<CardModel>().cardNumber;
        int cardIndex = cardObject.GetComponent<CardModel>().cardIndex;
        // The coroutine starts before the stack pushes below. Its reveal step runs only after the
        // card lands, and by then the TrickCollection entry exists.
        StartCoroutine(AnimatePlayedCard(targetPosition, rotationAxis, randomAngle,cardNumber, cardIndex, player));

        int playerNumber = cardObject.GetComponent<CardModel>().playerNumber;
        Debug.Log("Card index is " + cardIndex);
        GameObject.Find("CurrentTrickViewer").GetComponent<CardStack>().Push(cardIndex, playerNumber);
        // TrickCollection gets the same target position and angle as the animation, so its entry
        // sits exactly where the moving card lands.
        GameObject.Find("TrickCollection").GetComponent<CardStack>().Push(cardIndex, targetPosition, randomAngle);
        if (this.LoadingBar.gameObject.activeSelf)
        {
            this.LoadingBar.gameObject.SetActive(false);
            
        }
        // The slot is set to null rather than removed, so the remaining cards keep list indices
        // equal to their cardNumber.
        GameObject.Find(player).GetComponent<CardStackView>().cardObjectList[cardNumber] = null;
        // On player 1's turn, the card's group and rank are sent and playerTurn is set to 0; on
        // any other turn, only a confirmation is sent.
        if (MultiPlayerGameManager.playerTurn == 1)
        {
            GameObject.Find("SFSController").GetComponent<SFSGameController>().sendMove(cardObject.GetComponent<CardModel>().cardGroup, cardObject.GetComponent<CardModel>().cardRank);
            MultiPlayerGameManager.playerTurn = 0;
        }
        else
        {
            GameObject.Find("SFSController").GetComponent<SFSGameController>().sendCardConfirmation();
        }

        // Logs (pile count + 1) mod 4; with 3 cards already in the pile it prints 0.
        Debug.Log((GameObject.Find("TrickCollection").GetComponent<CardStackView>().cardObjectList.Count + 1) % 4); 
    }


}
