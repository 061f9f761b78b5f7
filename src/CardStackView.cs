using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes a card object from cardPrefab for each card pushed on the CardStack beside it, at its next
/// Update, and drops the object of a popped card. A hand (playerNumber 1..4) shows its cards and
/// keeps their slots; a pile's cards start hidden.
/// </summary>
public class CardStackView : MonoBehaviour
{
	CardStack deck;
	// Cards that already have an object, whether or not cardObjectList still holds it.
	List<int> fetchedCards = new List<int>();

	public List<GameObject> cardObjectList = new List<GameObject>();
	public GameObject cardPrefab;
	public bool faceUp;
	public int playerNumber;
	public Vector3 cardOffset;

	void Awake()
	{
		deck = GetComponent<CardStack>();
		deck.CardRemoved += deck_CardRemoved;
	}

	void deck_CardRemoved(object sender, CardRemovedEventArgs e)
	{
		fetchedCards.Remove(e.CardIndex);
		for (int i = 0; i < cardObjectList.Count; i++)
		{
			if (cardObjectList[i] != null && cardObjectList[i].GetComponent<CardModel>().cardIndex == e.CardIndex)
			{
				Destroy(cardObjectList[i]);
				cardObjectList.RemoveAt(i);
				break;
			}
		}
	}

	void Update()
	{
		// Cards cleared from the stack may be pushed again later.
		fetchedCards.RemoveAll(card => !deck.cards.Contains(card));

		foreach (int card in deck.cards)
		{
			if (!fetchedCards.Contains(card))
			{
				AddCard(card);
			}
		}
	}

	void AddCard(int card)
	{
		fetchedCards.Add(card);

		Vector3 position = transform.position + cardOffset * cardObjectList.Count;
		float angle = 0;
		if (deck.cardPositions.ContainsKey(card))
		{
			position = deck.cardPositions[card];
			angle = deck.cardAngles[card];
		}

		GameObject cardCopy = (GameObject)Instantiate(cardPrefab);
		cardCopy.SetActive(true);
		cardCopy.tag = "Card";
		cardCopy.transform.position = position;
		cardCopy.transform.rotation = Quaternion.Euler(0, 0, angle);

		CardModel cardModel = cardCopy.GetComponent<CardModel>();
		cardModel.SetCard(card);
		// Only a face-up card in a hand is named after its face: a reader of names sees no hidden
		// card, and a tap by a card's name reaches the hand's card, not its copy on a pile.
		cardCopy.name = faceUp && playerNumber != 0 ? cardModel.faces[card].name : name + "Card";
		cardModel.playerNumber = deck.cardPlayers.ContainsKey(card) ? deck.cardPlayers[card] : playerNumber;
		cardModel.cardNumber = cardObjectList.Count;
		cardModel.ToggleFace(faceUp);

		SpriteRenderer spriteRenderer = cardCopy.GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = playerNumber != 0;
		spriteRenderer.sortingOrder = cardObjectList.Count;

		cardObjectList.Add(cardCopy);
	}
}
