using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

/// <summary>
/// The server's rules that the online table shows: who wins a trick, and when a trick is crowned or
/// the pile collected. The room's rules are driven directly; the server does not check hands, so a
/// trick's winner is made by giving that seat the only trump.
/// </summary>
public class OnlineRuleTests
{
    static int Card(string card)
    {
        string[] parts = card.Split(' ');
        return Array.IndexOf(Table.Suits, parts[0]) * 13 + "23456789TJQKA".IndexOf(parts[1]);
    }

    [Theory]
    [InlineData("a trump beats the led suit's ace", new[] { "Clubs A", "Hearts 2", "Clubs K", "Spades A" }, 1)]
    [InlineData("the higher trump wins", new[] { "Hearts 3", "Hearts 9", "Clubs A", "Hearts 5" }, 1)]
    [InlineData("another suit never wins", new[] { "Clubs 5", "Spades A", "Clubs 9", "Diamonds K" }, 2)]
    public void TrickWinner(string rule, string[] cards, int winner)
    {
        Assert.True(winner == Table.TrickWinner(cards.Select(Card).ToList(), "Hearts"), rule);
    }

    /// <summary>Plays one trick from the seat in turn, the winner playing a trump; returns what the last confirmation brought.</summary>
    static List<string> Trick(Table table, int winner, Queue<int> trumps, Queue<int> others)
    {
        List<Msg> result = null;
        for (int i = 0; i < 4; i++)
        {
            int seat = table.Turn;
            int card = seat == winner ? trumps.Dequeue() : others.Dequeue();
            table.Handle(seat, "move", new JsonObject { ["suit"] = Table.SuitOf(card), ["rank"] = Table.RankOf(card) });
            for (int other = 1; other <= 4; other++)
                if (other != seat)
                    result = table.Handle(other, "cardConfirmation", null);
        }
        return result.Select(m => m.Cmd + " " + (m.Params["seat"] ?? m.Params["winner"])).ToList();
    }

    [Fact]
    public void SameSeatTwiceRunningAfterEightCardsCollectsAndTheLastTrickCollectsTheRest()
    {
        Table table = new Table(new Random(1));
        for (int seat = 1; seat <= 4; seat++)
        {
            table.Names[seat] = "P" + seat;
            table.Handle(seat, "ready", null);
        }
        table.Handle(1, "selectRung", new JsonObject { ["suit"] = "Hearts" });
        for (int seat = 1; seat <= 4; seat++)
            table.Handle(seat, "distributionConfirmation", null);
        var trumps = new Queue<int>(Enumerable.Range(26, 13));
        var others = new Queue<int>(Enumerable.Range(0, 52).Where(c => c / 13 != 2));

        Assert.Equal(new[] { "crown 2", "turn 2" }, Trick(table, 2, trumps, others));
        Assert.Equal(new[] { "crown 2", "turn 2" }, Trick(table, 2, trumps, others));
        Assert.Equal(new[] { "collect 2" }, Trick(table, 2, trumps, others));
        Assert.Equal(3, table.Tricks[2]);
        for (int seat = 1; seat <= 3; seat++)
            Assert.Empty(table.Handle(seat, "trickConfirmation", null));
        Assert.Equal("turn", table.Handle(4, "trickConfirmation", null).Single().Cmd);

        Assert.Equal(new[] { "crown 3", "turn 3" }, Trick(table, 3, trumps, others));
        Assert.Equal(new[] { "crown 4", "turn 4" }, Trick(table, 4, trumps, others));
        Assert.Equal(new[] { "collect 4" }, Trick(table, 4, trumps, others));
        Assert.Equal(3, table.Tricks[4]);
        for (int seat = 1; seat <= 4; seat++)
            table.Handle(seat, "trickConfirmation", null);
        for (int trick = 7; trick <= 12; trick++)
            Assert.Equal(new[] { "crown " + (trick % 2 + 1), "turn " + (trick % 2 + 1) }, Trick(table, trick % 2 + 1, trumps, others));
        Assert.Equal(new[] { "collect 2", "score 2" }, Trick(table, 2, trumps, others));
        Assert.Equal(new[] { 0, 0, 10, 0, 3 }, table.Tricks);
        Assert.Equal(2, table.Chooser);
    }
}
