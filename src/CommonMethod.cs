/*
 * Static helpers drive the table's on-screen state by looking up scene objects by name.
 * updateCrown and disableCrown toggle four crown sprites. ChangePlayer and ChangeMultiPlayer light
 * one of four player glows and write turn flags into GameManager or MultiPlayerGameManager
 * statics. destroyGame destroys the cards and empties each named stack so a new deal starts empty.
 * GameObject.Find only finds active objects, so every named object must be active or the chained
 * GetComponent call throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonMethod : MonoBehaviour
{

    /// <summary>
    /// Empties the current trick view and crowns playerNumber's seat. Card objects are hidden and
    /// dropped from the list but not destroyed, so they remain in the scene.
    /// </summary>
    public static void updateCrown(int playerNumber) 
    {
            foreach (GameObject card in GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList)
		    {
			    card.GetComponent<SpriteRenderer>().enabled = false;
            }
            
			// The list is cleared only after the loop, because emptying it first would leave the
			// cards visible with nothing left to hide them.
			GameObject.Find("CurrentTrickViewer").GetComponent<CardStackView>().cardObjectList.Clear();
			
             // All four crowns go off first so that at most one is lit afterwards.
             if (GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled = false;
			 }

             if (GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled = false;
			 }
             if (GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled = false;
			 }
             if (GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled = false;
			 }

             
        
        // Values 1 to 4 light the matching crown, so 3 lights crown3. Any other value, including
        // 0, leaves every crown off and only logs a message.
        if (playerNumber == 1)
		{
           GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled = true;
        }
         else if(playerNumber == 2)
        {
           GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled = true;


        }
        else if(playerNumber == 3)
        {
           GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled = true;


        }
        else if(playerNumber == 4)
        {
           GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled = true;
          

        }
        else
        {
            Debug.Log("کوئی کھلاڑی سینئر نہیں۔");
        }




    }


         /// <summary>
         /// Turns every crown off without touching the trick view. Each crown ends disabled whether
         /// or not it was lit.
         /// </summary>
         public static void disableCrown()
         {
             if (GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown1").GetComponent<SpriteRenderer>().enabled = false;
			 }

             if (GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown2").GetComponent<SpriteRenderer>().enabled = false;
			 }
             if (GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown3").GetComponent<SpriteRenderer>().enabled = false;
			 }
             if (GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled == true)
			 {
				GameObject.Find("crown4").GetComponent<SpriteRenderer>().enabled = false;
			 }

         }
    /// <summary>
    /// Moves the glow to playerNumber in a multiplayer game and stores it in
    /// MultiPlayerGameManager.playerTurn. Only seat 1 also starts the turn timer, the loading bar
    /// and the sounds. Values outside 0 to 4 change nothing.
    /// </summary>
    public static void ChangeMultiPlayer(int playerNumber)
    {
        // 0 clears every glow and the turn. The next check is a plain if, but none of its branches
        // match 0.
        if (playerNumber == 0)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
            MultiPlayerGameManager.playerTurn= 0;
            MultiPlayerGameManager.isPlayerChangeable = true;

        }
        if (playerNumber == 1)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
            // This writes to GameManager.previousPlayerTurn, not to a MultiPlayerGameManager
            // field.
            GameManager.previousPlayerTurn = playerNumber;

            // The sound plays only when it is not already playing and the SoundEffects preference
            // is 0. That is also the value when the preference is unset, so sound is on by
            // default.
            if (!GameObject.Find("Table with Logo").GetComponent<AudioSource>().isPlaying
                        && PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("Table with Logo").GetComponent<AudioSource>().Play();
            }
            // The deadline is 21 seconds ahead, so at Time.time 100 it becomes 121. The loading
            // bar below starts at the same 21.
            MultiPlayerGameManager.userTurnTime = Time.time + 21;
            MultiPlayerGameManager.inputBool = true;
            MultiPlayerGameManager.playerTurn= playerNumber;

            // The bar is activated before its amount and sound are set.
            GameObject loadingMeter = GameObject.Find("GameManager").GetComponent<MultiPlayerGameManager>().LoadingBar.gameObject;
            loadingMeter.SetActive(true);
            loadingMeter.GetComponent<RPB>().currentAmount = 21;
            if (!loadingMeter.GetComponent<AudioSource>().isPlaying
                    && PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                loadingMeter.GetComponent<AudioSource>().Play();
            }
            MultiPlayerGameManager.isPlayerChangeable = true;

        }
        else if (playerNumber == 2)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
            MultiPlayerGameManager.playerTurn= playerNumber;
            MultiPlayerGameManager.isPlayerChangeable = true;
        }
        else if (playerNumber == 3)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
            MultiPlayerGameManager.playerTurn = playerNumber;
            MultiPlayerGameManager.isPlayerChangeable = true;

        }
        else if (playerNumber == 4)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = true;
            MultiPlayerGameManager.playerTurn = playerNumber;
            MultiPlayerGameManager.isPlayerChangeable = true;

        }
    }
    /// <summary>
    /// The single-player counterpart records playerNumber in GameManager.previousPlayerTurn. It
    /// sets GameManager.playerTurn only for 0 and starts no timer. Only seat 1 plays the table
    /// sound and sets inputBool.
    /// </summary>
    public static void ChangePlayer(int playerNumber)
    {
		if (playerNumber == 0)
		{
			GameObject.Find ("user_glow_1").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("user_glow_2").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("user_glow_3").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("user_glow_4").GetComponent<SpriteRenderer> ().enabled = false;
			GameManager.playerTurn = 0;
			GameManager.isPlayerChangeable = true;

		}
		if (playerNumber == 1)
		{
			GameObject.Find ("user_glow_1").GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find ("user_glow_2").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("user_glow_3").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("user_glow_4").GetComponent<SpriteRenderer> ().enabled = false;
			GameManager.previousPlayerTurn = playerNumber;

            if (!GameObject.Find("Table with Logo").GetComponent<AudioSource>().isPlaying
                        && PlayerPrefs.GetInt("SoundEffects", 0) == 0)
            {
                GameObject.Find("Table with Logo").GetComponent<AudioSource>().Play();
            }
            GameManager.inputBool = true;
			GameManager.isPlayerChangeable = true;

        }
        else if (playerNumber == 2)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
			GameManager.previousPlayerTurn = playerNumber;

			GameManager.isPlayerChangeable = true;
		}
        else if (playerNumber == 3)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = false;
			GameManager.previousPlayerTurn = playerNumber;

			GameManager.isPlayerChangeable = true;

		}
        else if (playerNumber == 4)
        {
            GameObject.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("user_glow_4").GetComponent<SpriteRenderer>().enabled = true;
			GameManager.previousPlayerTurn = playerNumber;

			GameManager.isPlayerChangeable = true;

		}
    }
      

    /// <summary>
    /// Resets the table for a new deal. It destroys each object tagged Card and empties the object
    /// lists and card data of the players, dealer, trick collection and current trick viewer. It
    /// then blanks the CurrentRung sprite and shows DeckImage again.
    /// </summary>
    public static void destroyGame()
    {
		GameObject[] cardObjs = GameObject.FindGameObjectsWithTag("Card");

		foreach (GameObject card in cardObjs) {

			// Destroy takes effect at the end of the frame, so the cards still exist while the
			// rest of this method runs. The lists below are emptied so that none of them keeps
			// references to these objects.
			Destroy (card);
		}

		//---clears cardObjectLists of all stacks
		GameObject.Find ("Player1").GetComponent<CardStackView>().cardObjectList.Clear();
		GameObject.Find ("Player2").GetComponent<CardStackView>().cardObjectList.Clear();
		GameObject.Find ("Player3").GetComponent<CardStackView>().cardObjectList.Clear();
		GameObject.Find ("Player4").GetComponent<CardStackView>().cardObjectList.Clear();
		GameObject.Find ("CardDealer").GetComponent<CardStackView>().cardObjectList.Clear();

		// Both the view lists and the CardStack data are cleared for each stack, which keeps the
		// two in step.
		GameObject.Find ("CardDealer").GetComponent<CardStack>().cards.Clear ();
		GameObject.Find ("Player1").GetComponent<CardStack>().cards.Clear ();
		GameObject.Find ("Player2").GetComponent<CardStack>().cards.Clear ();
		GameObject.Find ("Player3").GetComponent<CardStack>().cards.Clear ();
		GameObject.Find ("Player4").GetComponent<CardStack>().cards.Clear ();
		GameObject.Find ("CurrentRung").GetComponent<SpriteRenderer> ().sprite = null;

		// clear all the cards from the trick collection;

		GameObject.Find ("TrickCollection").GetComponent<CardStackView> ().cardObjectList.Clear ();
		GameObject.Find ("TrickCollection").GetComponent<CardStack> ().cards.Clear ();

		GameObject.Find ("CurrentTrickViewer").GetComponent<CardStackView> ().cardObjectList.Clear ();
		GameObject.Find ("CurrentTrickViewer").GetComponent<CardStack> ().cards.Clear ();


        GameObject.Find ("DeckImage").GetComponent<SpriteRenderer>().enabled = true;
    }
    /// <summary>
    /// Slides the card to x 0, y 0 and keeps its z. This must be called on a CommonMethod instance
    /// in the scene, because the coroutine runs on that MonoBehaviour.
    /// </summary>
    public void callCoroutine(GameObject card)
    {
       StartCoroutine(moveCardsToCenter( card, new Vector3(0, 0, card.transform.position.z) ));
    }

    /// <summary>
    /// Each frame moves the card a fraction of 10 × deltaTime of the remaining distance, about 0.17
    /// at 60 fps, so it slows as it nears. Lerp clamps that fraction to 1, so a frame of 0.1 s or
    /// longer puts the card straight on target.
    /// </summary>
    IEnumerator moveCardsToCenter(GameObject cardObj, Vector3 targetPosition)
    {
        // The loop stops within 0.05 units without snapping, so the card rests slightly off exact
        // center.
        while (Vector3.Distance(cardObj.transform.position, targetPosition) > 0.05f)
        {
            cardObj.transform.position = Vector3.Lerp(cardObj.transform.position, targetPosition, 10 * Time.deltaTime);
            yield return null;
        }


         // This wait only delays the end of the coroutine, because callCoroutine does not wait on
         // it.
         yield return new WaitForSeconds(1.0f);
    }



    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
