/*
 * Drives whole games through the Play helper from the start: it starts a table with a seed and a
 * seat that picks the trump, waits game time, taps objects by name, then reads stacks, views,
 * GameManager fields and scene objects. Deal gives most tests a fixed starting point: five cards
 * to each seat, a tap on a suit as trump, and time for the other eight cards per seat. The waits
 * carry meaning: 7.5 seconds covers the first five cards, and 8 more cover the rest of the deal.
 * PlayUntil then lets the table play on until a condition on the game holds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests
{
    static CardStackView View(string name)
    {
        return Play.Get<CardStackView>(name);
    }

    static CardStack Stack(string name)
    {
        return Play.Get<CardStack>(name);
    }

    static void Deal(int seed, string trump)
    {
        Play.Start(3, seed, 1);
        // After 7.5 seconds only the first five cards per seat are out and the suit choice is
        // waiting. The remaining eight per seat arrive during the next 8 seconds.
        Play.Wait(7.5f);
        Play.Tap(trump);
        Play.Wait(8);
    }

    [Fact]
    public void DeckIsRevealedAndFiveCardsGoToEachSeatFromTheSelector()
    {
        Play.Start(3, seed: 1, rungSelector: 1);
        Play.Wait(2);
        Assert.Equal(52, Stack("CardDealer").CardCount);
        // Every card object's renderer is on, so the whole deck is shown face visible before
        // dealing.
        Assert.True(View("CardDealer").cardObjectList.All(card => card.GetComponent<SpriteRenderer>().enabled));

        Play.Wait(5.5f);
        for (int seat = 1; seat <= 4; seat++)
            Assert.Equal(5, Stack("Player" + seat).CardCount);
        // Five cards to each of four seats leaves 52 - 20 = 32 with the dealer.
        Assert.Equal(32, Stack("CardDealer").CardCount);
        Assert.True(Play.Find("PanelBackGround").activeSelf);
    }

    [Fact]
    public void TappedSuitBecomesTrumpAndTheRestIsDealtOnceAndSorted()
    {
        Play.Start(3, seed: 1, rungSelector: 1);
        Play.Wait(7.5f);
        Play.Tap("Hearts");
        // A tap on the deck mid-deal is registered, and the counts below show it deals no extra
        // cards.
        Assert.Equal("tapped DeckImage", Engine.Tap("DeckImage"));
        Play.Wait(8);

        Assert.Equal("Hearts", GameManager.Rung);
        Assert.Equal("Hearts", Play.Find("CurrentRung").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Play.Find("PanelBackGround"));
        for (int seat = 1; seat <= 4; seat++)
            Assert.Equal(13, Stack("Player" + seat).CardCount);
        // All 52 cards are out, 13 per seat, after one deal.
        Assert.Equal(0, Stack("CardDealer").CardCount);
        // Seat 1's cards sorted left to right by position must also be in ascending card index, so
        // the hand is laid out sorted.
        int[] byPosition = Play.MyCards().OrderBy(c => c.transform.position.x).Select(c => c.GetComponent<CardModel>().cardIndex).ToArray();
        Assert.Equal(byPosition.OrderBy(c => c), byPosition);
        Assert.Equal(1, GameManager.playerTurn);
        Assert.True(Play.Find("user_glow_1").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Play.Find("CardBack1").transform.position.x > 800);
    }

    [Fact]
    public void ComputerSelectorPicksTheSuitOfItsHighestCard()
    {
        Play.Start(3, seed: 2, rungSelector: 3);
        Play.Wait(7.5f);
        // Seat 3 selects, and the waiting text names the opponent picked by character2.
        string name = TableScene.OpponentNames[GameManager.character2];
        Assert.Equal("Please Wait.\"" + name + "\" is Selecting Rung . . .", Play.Find("TextRungSelector").GetComponent<Text>().text);
        // Finds the highest-ranked card among seat 3's first five. On equal ranks the earlier card
        // is kept, since only a strictly higher rank replaces it.
        CardModel highest = View("Player3").cardObjectList.Select(c => c.GetComponent<CardModel>()).Aggregate((a, b) => b.cardRank > a.cardRank ? b : a);

        Play.Wait(10);
        Assert.Equal(highest.cardGroup, GameManager.Rung);
        Assert.Null(Play.Find("SelectingRungPanel"));
        Assert.Equal(13, Stack("Player1").CardCount);
        CardStack trick = Stack("CurrentTrickViewer");
        // The first card of the trick was played by seat 3, so the seat that picked the trump
        // leads.
        Assert.Equal(3, trick.cardPlayers[trick.cards[0]]);
    }

    /// <summary>The offline table whose first five cards, all to seat 1, are Clubs 2 to 6.</summary>
    static CardStack StartWithoutATen()
    {
        Play.Start(3, seed: 1, rungSelector: 1);
        CardStack dealer = Stack("CardDealer");
        // Takes cards 0 to 4 out wherever the shuffle put them, then puts them on top. The deck
        // keeps 52 cards with no duplicates, and those five are dealt first.
        dealer.cards.RemoveAll(card => card < 5);
        dealer.cards.InsertRange(0, new[] { 0, 1, 2, 3, 4 });
        Play.Wait(7.5f);
        // With no ten or higher in seat 1's five cards, the deal-again button appears.
        Assert.True(Play.Find("BtnDealAgain").activeSelf);
        // The dealer is returned so a caller can check that a redeal replaces it.
        return dealer;
    }

    [Fact]
    public void WithoutATenTheDealAgainButtonRedeals()
    {
        CardStack dealer = StartWithoutATen();

        Play.Tap("BtnDealAgain");
        Play.Wait(0.1f);
        // A redeal builds a new dealer stack rather than reusing the old one.
        Assert.NotSame(dealer, Stack("CardDealer"));
        Assert.Null(Play.Find("BtnDealAgain"));
        Play.Wait(7.5f);
        Assert.Equal(5, Stack("Player1").CardCount);
        // The new five cards include at least one card of rank 10 or higher, so the button has no
        // reason to come back.
        Assert.Contains(View("Player1").cardObjectList, card => card.GetComponent<CardModel>().cardRank >= 10);
    }

    [Fact]
    public void ChoosingASuitHidesTheDealAgainButton()
    {
        StartWithoutATen();
        Play.Tap("Diamonds");
        Assert.Null(Play.Find("BtnDealAgain"));
    }

    [Fact]
    public void FirstTapRaisesSecondPlaysAndOutOfTurnOnlySounds()
    {
        Deal(1, "Hearts");
        GameObject card = Play.MyCards()[3];
        // The first tap only lifts the card from -630 to -530. Nothing reaches the pile.
        Play.Tap(card.name);
        Assert.Equal(-530, card.transform.position.y);
        Assert.Equal(0, Stack("TrickCollection").CardCount);

        // A second tap on the raised card plays it, and the turn passes to seat 2.
        Play.Tap(card.name);
        Assert.Equal(new[] { card.GetComponent<CardModel>().cardIndex }, Stack("CurrentTrickViewer").cards);
        Assert.Equal(2, GameManager.playerTurn);
        Assert.DoesNotContain(card, View("Player1").cardObjectList);

        GameObject other = Play.MyCards()[0];
        // It is no longer seat 1's turn, so this tap only plays the sound and the card stays down
        // at -630.
        Play.Tap(other.name);
        Assert.True(Play.Find("Rung").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(-630, other.transform.position.y);

        // Landed, the card shows its face on the pile.
        Play.Wait(3);
        SpriteRenderer onPile = View("TrickCollection").cardObjectList.Single(c => c.GetComponent<CardModel>().cardIndex == card.GetComponent<CardModel>().cardIndex).GetComponent<SpriteRenderer>();
        Assert.True(onPile.enabled);
        // The card object's name is its face sprite's name, which is how the landed card's face is
        // checked.
        Assert.Equal(card.name, onPile.sprite.name);
    }

    [Fact]
    public void ACardOffTheLedSuitShowsWrongCardPanelForTwoSeconds()
    {
        Deal(1, "Hearts");
        // Plays on until seat 1 holds both the led suit and another suit. Playing the other suit
        // then breaks following suit.
        Assert.True(Play.PlayUntil(() => GameManager.SurRung != string.Empty
            && Play.MyCards().Any(c => c.GetComponent<CardModel>().cardGroup == GameManager.SurRung)
            && Play.MyCards().Any(c => c.GetComponent<CardModel>().cardGroup != GameManager.SurRung)));
        GameObject wrong = Play.MyCards().First(c => c.GetComponent<CardModel>().cardGroup != GameManager.SurRung);
        Play.Tap(wrong.name);
        Assert.True(Play.Find("WrongCardPanel").activeSelf);
        // The refused card stays in seat 1's hand.
        Assert.Contains(wrong, View("Player1").cardObjectList);

        Play.Wait(2.5f);
        Assert.Null(Play.Find("WrongCardPanel"));
    }

    [Fact]
    public void TrumpingALedSuitShowsTheCutSplash()
    {
        Deal(1, "Hearts");
        // Waits for a led suit that is not trump, seat 1 void in it but holding a trump, and no
        // trump yet in the trick, so seat 1's trump is the first one played on it.
        Assert.True(Play.PlayUntil(() => GameManager.SurRung != string.Empty && GameManager.SurRung != GameManager.Rung
            && Play.MyCards().All(c => c.GetComponent<CardModel>().cardGroup != GameManager.SurRung)
            && Play.MyCards().Any(c => c.GetComponent<CardModel>().cardGroup == GameManager.Rung)
            && View("CurrentTrickViewer").cardObjectList.All(c => c.GetComponent<CardModel>().cardGroup != GameManager.Rung)));
        GameObject trump = Play.MyCards().First(c => c.GetComponent<CardModel>().cardGroup == GameManager.Rung);
        Play.Tap(trump.name);
        // One tap raises the card and the second plays it.
        Play.Tap(trump.name);
        Assert.True(Play.Find("CutSplash").activeSelf);
        Play.Wait(0.9f);
        // Partway through, the splash's fill is between the bounds, so it is still animating.
        Assert.InRange(Play.Get<Image>("CutSplash").fillAmount, 0.1f, 0.7f);
    }

    [Fact]
    public void AWholeHandEndsOnTheWinningPanelWithTheTeamScore()
    {
        Deal(1, "Hearts");
        // A condition that never holds lets the table play on through the whole hand.
        Play.PlayUntil(() => false);
        Play.Wait(3);

        Assert.Equal(13, GameManager.tricksPlayer1 + GameManager.tricksPlayer2 + GameManager.tricksPlayer3 + GameManager.tricksPlayer4);
        Assert.Equal(52, Stack("TrickCollection").CardCount);
        Assert.True(GameManager.GameFinished);
        Assert.True(Play.Find("PanelWinningScreen").activeSelf);
        // Team 1 is seats 1 and 3, team 2 is seats 2 and 4. Each team scores a point for winning
        // the hand.
        bool team1 = GameManager.tricksPlayer1 + GameManager.tricksPlayer3 > GameManager.tricksPlayer2 + GameManager.tricksPlayer4;
        Assert.Equal(team1 ? "01" : "00", Play.Find("ScoreTeam1").GetComponent<TextMesh>().text);
        Assert.Equal(team1 ? "00" : "01", Play.Find("ScoreTeam2").GetComponent<TextMesh>().text);
        // The winning team's number is stored as RungSelector.
        Assert.Equal(team1 ? 1 : 2, GameManager.RungSelector);
        Assert.Equal("Tricks : " + GameManager.tricksPlayer2, Play.Find("WinTrickPlayer2").GetComponent<Text>().text);
        // Seat 2 shows character1's name. Seat s uses character s - 1, the same mapping as at the
        // end of this class.
        Assert.Equal(TableScene.OpponentNames[GameManager.character1], Play.Find("NamePlayer2").GetComponent<Text>().text);
        Assert.NotNull(Play.Find(team1 ? "WinnerTeam1" : "WinnerTeam2"));
        // If the stored coins start at the default of 500, a team 1 win leaves 550 and a loss
        // leaves them unchanged.
        Assert.Equal(team1 ? 550 : 500, PlayerPrefs.GetInt("AvailableCoins", 500));
    }

    [Fact]
    public void PlayAgainKeepsTheScoreAndDealsANewHand()
    {
        Deal(1, "Hearts");
        Play.PlayUntil(() => false);
        Play.Wait(3);
        int score1 = GameManager.scoreTeam1, score2 = GameManager.scoreTeam2;

        Play.Tap("PlayAgain");
        // No suit is tapped, so the new hand stops at five cards per seat, 20 in all.
        Play.Wait(8);
        Assert.Equal(score1, GameManager.scoreTeam1);
        Assert.Equal(score2, GameManager.scoreTeam2);
        Assert.Equal(0, GameManager.tricksPlayer2);
        Assert.Equal(20, Stack("Player1").CardCount + Stack("Player2").CardCount + Stack("Player3").CardCount + Stack("Player4").CardCount);

    }

    [Fact]
    public void TappingTheCurrentTrickShowsAndHidesItsCards()
    {
        Deal(1, "Hearts");
        Play.PlayUntil(() => View("CurrentTrickViewer").cardObjectList.Count == 3);
        Func<bool[]> shown = () => View("CurrentTrickViewer").cardObjectList.Select(c => c.GetComponent<SpriteRenderer>().enabled).ToArray();
        // The trick's cards are face down until tapped.
        Assert.All(shown(), Assert.False);

        Play.Tap("CurrentTrickViewer");
        Assert.All(shown(), Assert.True);
        // Each shown card's sprite must be the face picked by its own card index.
        Assert.All(View("CurrentTrickViewer").cardObjectList, c => Assert.Equal(c.GetComponent<CardModel>().faces[c.GetComponent<CardModel>().cardIndex].name, c.GetComponent<SpriteRenderer>().sprite.name));
        Play.Tap("CurrentTrickViewer");
        Assert.All(shown(), Assert.False);
    }

    [Fact]
    public void ThreeDistinctOpponentsWithNamesAndAvatars()
    {
        Play.Start(3, seed: 5);
        Play.Wait(0.1f);
        int[] characters = { GameManager.character1, GameManager.character2, GameManager.character3 };
        Assert.Equal(3, characters.Distinct().Count());
        // Each opponent is one of six characters, numbered 0 to 5.
        Assert.All(characters, c => Assert.InRange(c, 0, 5));
        for (int seat = 2; seat <= 4; seat++)
        {
            // Seat s uses the (s - 2)th of the three characters, so seat 2 shows character1.
            string name = TableScene.OpponentNames[characters[seat - 2]];
            Assert.Equal(name, Play.Find("UserNamePlayer" + seat).GetComponent<TextMesh>().text);
            Assert.Equal(name, Play.Find("AvatarPlayer" + seat).GetComponent<SpriteRenderer>().sprite.name);
        }
    }
}
