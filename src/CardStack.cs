using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cards of one pile or hand as ints 0..51; CardStackView on the same object shows them. The
/// game deck fills itself with the 52 cards shuffled.
/// </summary>
public class CardStack : MonoBehaviour
{
	public bool isGameDeck;
	public List<int> cards = new List<int>();

	// What the two-argument and three-argument pushes say of a card, read by CardStackView.
	public Dictionary<int, int> cardPlayers = new Dictionary<int, int>();
	public Dictionary<int, Vector3> cardPositions = new Dictionary<int, Vector3>();
	public Dictionary<int, float> cardAngles = new Dictionary<int, float>();

	public event CardRemovedEventHandler CardRemoved;

	public int CardCount
	{
		get { return cards.Count; }
	}

	void Awake()
	{
		if (isGameDeck)
		{
			CreateDeck();
		}
	}

	void CreateDeck()
	{
		cards.Clear();
		for (int i = 0; i < 52; i++)
		{
			cards.Add(i);
		}
		// Swaps each card with a random one at or before it.
		for (int i = cards.Count - 1; i > 0; i--)
		{
			int k = Random.Range(0, i + 1);
			int temp = cards[k];
			cards[k] = cards[i];
			cards[i] = temp;
		}
	}

	public int Pop()
	{
		int card = cards[0];
		cards.RemoveAt(0);

		if (CardRemoved != null)
		{
			CardRemoved(this, new CardRemovedEventArgs(card));
		}
		return card;
	}

	public void Push(int card)
	{
		cards.Add(card);
	}

	public void Push(int card, int playerNumber)
	{
		cardPlayers[card] = playerNumber;
		cards.Add(card);
	}

	public void Push(int card, Vector3 position, float angle)
	{
		cardPositions[card] = position;
		cardAngles[card] = angle;
		cards.Add(card);
	}
}
