using UnityEngine;

/// <summary>
/// One card object: which card it is (cardIndex 0..51), its suit and rank, the seat that holds or
/// played it, and its slot in that seat's cardObjectList.
/// </summary>
public class CardModel : MonoBehaviour
{
	public Sprite[] faces;
	public Sprite cardBack;

	public int cardIndex;
	public string cardGroup;
	public int cardRank;
	public int playerNumber;
	public int cardNumber;

	public static readonly string[] groups = new string[] { "Clubs", "Diamonds", "Hearts", "Spades" };

	/// <summary>
	/// Suits are contiguous: 0..12 are Clubs 2 to ace, 13..25 Diamonds, and so on.
	/// </summary>
	public void SetCard(int card)
	{
		cardIndex = card;
		cardGroup = groups[card / 13];
		cardRank = card % 13 + 2;
	}

	public void ToggleFace(bool showFace)
	{
		GetComponent<SpriteRenderer>().sprite = showFace ? faces[cardIndex] : cardBack;
	}
}
