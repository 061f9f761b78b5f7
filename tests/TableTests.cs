using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
    static CardStackView View(string name)
    {
        return Play.Get<CardStackView>(name);
    }

    [Fact]
    public void T1_DeckIsRevealedAndFiveCardsGoToEachSeatFromTheSelector()
    {
        Play.Start(3, seed: 1, rungSelector: 1);
        Play.Wait(2);
        Assert.Equal(52, Play.Get<CardStack>("CardDealer").CardCount);
        Assert.True(View("CardDealer").cardObjectList.All(card => card.GetComponent<SpriteRenderer>().enabled));

        Play.Wait(5.5f);
        for (int seat = 1; seat <= 4; seat++)
            Assert.Equal(5, Play.Get<CardStack>("Player" + seat).CardCount);
        Assert.Equal(32, Play.Get<CardStack>("CardDealer").CardCount);
        Assert.True(Play.Find("PanelBackGround").activeSelf);
    }
}
