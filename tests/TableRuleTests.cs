/*
 * Checks the table's rules by building a game state directly instead of dealing: SetTable starts a
 * game, sets the trump and the previous trick's winner, fills the pile, and pushes the current
 * trick's cards under the seats that play before the given one. Each test then pushes the card or
 * hand it needs, waits some game time, and reads the stacks, the crowns and the GameManager
 * fields. The helpers Card and Stack turn readable names such as "Clubs K" into card indices and
 * find stacks by object name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the table rests on, on a table set up by pushing cards as the game's scripts do,
/// without a deal.
/// </summary>
public class TableRuleTests
{
    static int Card(string card)
    {
        // The text must be a suit name, one space, then a rank letter, so Card("Clubs T") takes
        // the index of Clubs in CardModel.groups times 13, plus 8.
        string[] parts = card.Split(' ');
        // Rank letters run from two to ace; T is the ten, at offset 8.
        string ranks = "23456789TJQKA";
        // The suit's position in CardModel.groups picks the block of 13, and the rank letter picks
        // the offset inside it.
        return Array.IndexOf(CardModel.groups, parts[0]) * 13 + ranks.IndexOf(parts[1]);
    }

    static CardStack Stack(string name)
    {
        return Play.Get<CardStack>(name);
    }

    /// <summary>
    /// A table with the trump chosen, earlier tricks' cards in the pile, and the current trick's
    /// cards pushed by the seats before the one to play.
    /// </summary>
    static void SetTable(string rung, int pileCards, int seatToPlay, string[] trick, int previousSenior = 0)
    {
        Play.Start(3);
        GameManager.showCard = 1;
        GameManager.Rung = rung;
        GameManager.PreviousSeniorPlayer = previousSenior;
        int[] trickCards = trick.Select(Card).ToArray();
        // Earlier tricks are Diamonds, which no case plays.
        for (int i = 0; i < pileCards; i++)
            Stack("TrickCollection").Push(13 + i, Vector3.zero, 0);
        // The trick's cards go into the viewer, with the seat that played each, and also onto the
        // pile. The pile therefore holds pileCards plus the trick's length.
        for (int i = 0; i < trickCards.Length; i++)
        {
            // Works back from the seat to play, wrapping round four seats. With seatToPlay 2 and
            // two cards, the first card goes to seat 4 and the second to seat 1.
            int player = ((seatToPlay - 1 - (trickCards.Length - i)) % 4 + 4) % 4 + 1;
            Stack("CurrentTrickViewer").Push(trickCards[i], player);
            Stack("TrickCollection").Push(trickCards[i], Vector3.zero, 0);
        }
        // The first card's suit becomes the led suit. An empty trick leaves it empty, as it is
        // when a seat leads.
        GameManager.SurRung = trick.Length > 0 ? CardModel.groups[trickCards[0] / 13] : string.Empty;
        GameManager.playerTurn = seatToPlay;
    }

    [Theory]
    [InlineData("first trick: lowest of the led suit", 0, new[] { "Clubs 3" }, new[] { "Clubs A", "Clubs 4", "Hearts 5" }, 0, "Clubs 4")]
    [InlineData("first trick, void: lowest card outside trump", 0, new[] { "Clubs 3" }, new[] { "Spades 2", "Hearts 9", "Hearts 5" }, 0, "Hearts 5")]
    [InlineData("partner wins: lowest of the led suit", 4, new[] { "Clubs K", "Clubs 5" }, new[] { "Clubs A", "Clubs 3", "Hearts 5" }, 0, "Clubs 3")]
    [InlineData("partner wins, void: lowest card outside trump", 4, new[] { "Clubs K", "Clubs 5" }, new[] { "Spades 3", "Hearts 9", "Hearts 5" }, 0, "Hearts 5")]
    [InlineData("opponent's ace: lowest of the led suit", 4, new[] { "Clubs A" }, new[] { "Clubs K", "Clubs 3", "Hearts 5" }, 0, "Clubs 3")]
    [InlineData("opponent's ace, void: lowest trump", 4, new[] { "Clubs A" }, new[] { "Spades 9", "Spades 4", "Hearts 5" }, 0, "Spades 4")]
    [InlineData("highest of the led suit to win", 4, new[] { "Clubs T" }, new[] { "Clubs K", "Clubs 3", "Hearts 5" }, 0, "Clubs K")]
    [InlineData("cannot beat it: lowest of the led suit", 4, new[] { "Clubs Q" }, new[] { "Clubs J", "Clubs 3" }, 0, "Clubs 3")]
    [InlineData("void: lowest trump", 4, new[] { "Clubs T" }, new[] { "Spades 9", "Spades 4", "Hearts 5" }, 0, "Spades 4")]
    [InlineData("trumped already, void: lowest card outside trump", 4, new[] { "Clubs T", "Spades 9" }, new[] { "Hearts 9", "Spades 2", "Hearts 4" }, 0, "Hearts 4")]
    [InlineData("leading after a win: highest card but an ace", 4, new string[0], new[] { "Hearts A", "Hearts 9", "Clubs 5" }, 2, "Hearts 9")]
    public void ComputerSeatChoosesItsCard(string rule, int pileCards, string[] trick, string[] hand, int previousSenior, string expected)
    {
        // Seat 2 is the computer seat under test, with Spades as trump in every case.
        SetTable("Spades", pileCards, 2, trick, previousSenior);
        foreach (string card in hand)
            Stack("Player2").Push(Card(card));
        // Gives the computer seat time to play. The card it chose is then the last one in the
        // trick viewer.
        Play.Wait(1.8f);

        Assert.True(Card(expected) == Stack("CurrentTrickViewer").cards.Last(), rule);
    }

    [Theory]
    [InlineData("the highest of the led suit", new[] { "Clubs T", "Clubs K", "Hearts A", "Clubs 3" }, 2)]
    [InlineData("a trump over the led suit", new[] { "Clubs T", "Clubs A", "Spades 2", "Clubs 3" }, 3)]
    [InlineData("the higher trump", new[] { "Clubs T", "Spades 5", "Spades 9", "Clubs 3" }, 3)]
    public void SeniorCardWinsTheTrickShowsItsCrownAndLeads(string rule, string[] trick, int winner)
    {
        // Seat 4 plays last, so trick[0] belongs to seat 1 and the card at index k to seat k+1.
        // Clubs K at index 1 therefore wins for seat 2.
        SetTable("Spades", 4, 4, trick.Take(3).ToArray());
        // Pushing the fourth card completes the trick, so the winner, the crowns and the turn can
        // be checked shortly after.
        Stack("CurrentTrickViewer").Push(Card(trick[3]), 4);
        Stack("TrickCollection").Push(Card(trick[3]), Vector3.zero, 0);
        Play.Wait(0.1f);

        Assert.True(Play.Find("crown" + winner) != null && Play.Find("crown" + winner).GetComponent<SpriteRenderer>().enabled, rule);
        // Exactly one crown is lit, so a previous winner's crown must go dark.
        Assert.Equal(1, Enumerable.Range(1, 4).Count(seat => Play.Find("crown" + seat).GetComponent<SpriteRenderer>().enabled));
        Assert.Equal(winner, GameManager.playerTurn);
        Assert.Empty(Play.Get<CardStackView>("CurrentTrickViewer").cardObjectList);
    }

    [Theory]
    [InlineData("second win running after the third trick", 8, 2, "Clubs K", 0, 3)]
    [InlineData("a first win is only remembered", 8, 3, "Clubs K", 0, 0)]
    [InlineData("not before the third trick", 4, 2, "Clubs K", 0, 0)]
    [InlineData("held back after an ace's win", 8, 2, "Clubs A", 1, 0)]
    public void PileIsCollectedByASeatWinningTwiceRunning(string rule, int pileCards, int previousSenior, string winningCard, int noTrickWithAce, int tricks)
    {
        // Set in every case, so a value saved by an earlier case does not carry over.
        PlayerPrefs.SetInt("NoTrickWithAce", noTrickWithAce);
        // The winning card sits at index 1, which is seat 2. With eight cards already in the pile,
        // seat 4's card completes the third trick: twelve cards, which is three tricks.
        SetTable("Spades", pileCards, 4, new[] { "Clubs T", winningCard, "Clubs 3" }, previousSenior);
        Stack("CurrentTrickViewer").Push(Card("Clubs 4"), 4);
        Stack("TrickCollection").Push(Card("Clubs 4"), Vector3.zero, 0);
        Play.Wait(0.1f);

        Assert.True(tricks == GameManager.tricksPlayer2, rule);
        Assert.Equal("Tricks : " + tricks, Play.Find("TrickPlayer2").GetComponent<TextMesh>().text);
        // Waits for the pile to be taken. Its view empties only when the seat collected it.
        Play.Wait(6);
        Assert.Equal(tricks == 0, Play.Get<CardStackView>("TrickCollection").cardObjectList.Count > 0);
        // The winner leads next whether or not it took the pile.
        Assert.Equal(2, GameManager.playerTurn);
    }
}
