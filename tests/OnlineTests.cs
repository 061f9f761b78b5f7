/*
 * Plays the multiplayer scenes against an in-process GameServer. The game client runs the scenes,
 * and three Bot instances, each with its own SmartFox connection, fill the other seats. Menu
 * starts the server and publishes its port through SFS_PORT before the scene loads; Table5 then
 * seats the client and the bots in one room in join order. Nothing advances on its own: Until runs
 * engine frames and dispatches the bots' queued events, and Playing wraps Until to choose trump
 * and play cards on the client's turns. The bots record every deal, message, move and final score,
 * so the tests compare what the server sent with what the client shows, and Dispose disconnects
 * everyone and stops the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GameServer;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The online jobs: one client scene of host/ (the engine is one world a process) and three bare
/// clients that join the same room of an in-process server and answer as the protocol asks.
/// </summary>
public class OnlineTests : IDisposable
{
    /// <summary>A bare client: readies, confirms, picks Hearts when it chooses, plays a card of the led suit when it can.</summary>
    sealed class Bot
    {
        /// <summary>
        /// Each bot's own connection; its events are dispatched only when Until calls
        /// ProcessEvents.
        /// </summary>
        public readonly SmartFox Sfs = new SmartFox();
        /// <summary>
        /// The deck of every "deal" message, in arrival order; Deals[0] is the first deal of the
        /// room.
        /// </summary>
        public readonly List<int[]> Deals = new List<int[]>();
        public readonly List<string> Messages = new List<string>();   // "crown 3", as cmd and seat
        /// <summary>
        /// The last "score" message's parameters, kept for the end-of-hand checks.
        /// </summary>
        public ISFSObject Score;
        public readonly List<int> Moves = new List<int>();   // seat * 100 + card, as the server relays them
        /// <summary>
        /// The bot's thirteen cards, worked out from the whole deck as soon as it is dealt.
        /// </summary>
        List<int> hand = new List<int>();
        /// <summary>
        /// Suit of the first card of the current trick; null between tricks.
        /// </summary>
        string led;

        public Bot(int port, string name)
        {
            // Logs in under the given name as soon as the connection event arrives; all later
            // server traffic goes through OnMessage.
            Sfs.AddEventListener(SFSEvent.CONNECTION, e => Sfs.Send(new LoginRequest(name)));
            Sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnMessage);
            Sfs.Connect("127.0.0.1", port);
        }

        /// <summary>
        /// The PlayerId the server gave this bot on joining the room, used as its seat.
        /// </summary>
        int Seat { get { return Sfs.MySelf.PlayerId; } }

        public void Send(string cmd, string suit = null)
        {
            // Sends an extension command to the last joined room, with a "suit" string only when
            // one is given.
            ISFSObject p = SFSObject.NewInstance();
            if (suit != null)
                p.PutUtfString("suit", suit);
            Sfs.Send(new ExtensionRequest(cmd, p, Sfs.LastJoinedRoom));
        }

        void OnMessage(BaseEvent e)
        {
            string cmd = (string)e.Params["cmd"];
            ISFSObject p = (ISFSObject)e.Params["params"];
            // Every message is read with a "seat" int, and Messages stores the pair as "cmd seat",
            // for example "crown 3".
            int seat = p.GetInt("seat");
            Messages.Add(cmd + " " + seat);
            if (cmd == "deal")
            {
                int[] deck = p.GetIntArray("deck");
                Deals.Add(deck);
                // Computes the whole hand at once; the bot at the chooser's seat answers straight
                // away with Hearts.
                hand = Hand(deck, p.GetInt("chooser"), Seat);
                if (p.GetInt("chooser") == Seat)
                    Send("selectRung", "Hearts");
            }
            else if (cmd == "rung")
                Send("distributionConfirmation");
            else if (cmd == "move")
            {
                // Card index is the suit's position in Table.Suits × 13 + rank − 2, so ranks 2–14
                // map to 0–12. For example, the suit at position 1 with rank 5 gives 13 + 3 = 16,
                // which Moves stores as 316 when seat 3 plays it.
                int card = Array.IndexOf(Table.Suits, p.GetUtfString("suit")) * 13 + p.GetInt("rank") - 2;
                Moves.Add(seat * 100 + card);
                // Only the trick's first move sets led; crown and collect clear it again.
                led = led ?? Table.SuitOf(card);
                // Confirms other seats' moves but never its own.
                if (seat != Seat)
                    Send("cardConfirmation");
            }
            else if (cmd == "turn" && seat == Seat)
            {
                // Takes the first held card of the led suit, otherwise the first card in the hand.
                int card = hand.Where(c => Table.SuitOf(c) == led).DefaultIfEmpty(hand[0]).First();
                // Removed at once so the same card is never sent twice.
                hand.Remove(card);
                ISFSObject move = SFSObject.NewInstance();
                move.PutUtfString("suit", Table.SuitOf(card));
                move.PutInt("rank", Table.RankOf(card));
                Sfs.Send(new ExtensionRequest("move", move, Sfs.LastJoinedRoom));
            }
            else if (cmd == "crown" || cmd == "collect")
            {
                // Crown and collect both end a trick; only collect also asks for
                // trickConfirmation.
                led = null;
                if (cmd == "collect")
                    Send("trickConfirmation");
            }
            else if (cmd == "score")
            {
                // Keeps the score and answers ready so the server can deal the next hand.
                Score = p;
                Send("ready");
            }
        }
    }

    /// <summary>A seat's thirteen cards: five each from the chooser on, then two rounds of four.</summary>
    static List<int> Hand(int[] deck, int chooser, int seat)
    {
        // k is the seat's distance from the chooser; the + 4 keeps it non-negative when the seat
        // is lower. For chooser 3 and seat 1, k = (1 − 3 + 4) % 4 = 2, which gives deck[10..14],
        // deck[28..31] and deck[44..47]. The three rounds use 20, 16 and 16 cards, 52 in all.
        int k = (seat - chooser + 4) % 4;
        return deck.Skip(5 * k).Take(5).Concat(deck.Skip(20 + 4 * k).Take(4)).Concat(deck.Skip(36 + 4 * k).Take(4)).ToList();
    }

    Server server;
    readonly List<Bot> bots = new List<Bot>();

    public void Dispose()
    {
        // Bots first, then the client's connection if the scene made one, then the server, so no
        // client is left talking to a stopped server.
        foreach (Bot bot in bots)
            bot.Sfs.Disconnect();
        if (SmartFoxConnection.IsInitialized)
            SmartFoxConnection.Connection.Disconnect();
        SmartFoxConnection.Connection = null;
        server?.Stop();
        // Clears the port so it does not carry over into the next test.
        Environment.SetEnvironmentVariable("SFS_PORT", null);
    }

    /// <summary>Runs frames and the bare clients' events until done holds, for at most that much game time.</summary>
    bool Until(Func<bool> done, float seconds = 60)
    {
        // Allows seconds × 30 passes, for example 1800 for 60 s. done is checked before each frame
        // and once more after the last.
        for (int frame = 0; frame < seconds * 30; frame++)
        {
            if (done())
                return true;
            Engine.Frame();
            // Bot handlers run here on the test thread, between frames, never during one.
            foreach (Bot bot in bots)
                bot.Sfs.ProcessEvents();
            // Yields the test thread for a millisecond each pass so server traffic can arrive.
            Thread.Sleep(1);
        }
        return done();
    }

    static SmartFox Client
    {
        // The game's own connection, held in SmartFoxConnection; null until the scene creates it.
        get { return SmartFoxConnection.Connection; }
    }

    /// <summary>The menu with a server and three bare clients logged in.</summary>
    void Menu(int seed = 1)
    {
        // Every table gets System.Random(seed), so the same seed deals the same cards. The port is
        // read back from server.Port after Start(0) rather than fixed.
        server = new Server(() => new Table(new System.Random(seed)));
        server.Start(0);
        Environment.SetEnvironmentVariable("SFS_PORT", server.Port.ToString());
        // These statics outlive a test, so they are reset before the scene loads.
        MultiPlayerGameManager.reInitialize();
        MultiPlayerGameManager.scoreTeam1 = MultiPlayerGameManager.scoreTeam2 = 0;
        Play.Start(0);
        for (int i = 1; i <= 3; i++)
            bots.Add(new Bot(server.Port, "Bot" + i));
        // Waits until the client and all three bots are logged in, which is when MySelf is set.
        Assert.True(Until(() => Client != null && Client.MySelf != null && bots.All(b => b.Sfs.MySelf != null)));
    }

    /// <summary>The bots and the client join one room, the client as seat clientSeat; the table loads.</summary>
    void Table5(int clientSeat, int seed = 1)
    {
        Menu(seed);
        // Each joiner's room id is carried to the next one.
        int roomId = 0;
        // seat follows join order, and bot takes the next unused bot. With clientSeat 2: Bot1
        // creates the room as seat 1, the client taps it as seat 2, and Bot2 and Bot3 become seats
        // 3 and 4.
        for (int seat = 1, bot = 0; seat <= 4; seat++)
        {
            if (seat == clientSeat)
            {
                // As seat 1 the client creates the game itself; otherwise it waits for Bot1's room
                // to be listed and taps it.
                if (seat == 1)
                    Play.Tap("CreateGame");
                else
                {
                    Assert.True(Until(() => Play.Find("Bot1's game") != null));
                    Play.Tap("Bot1's game");
                }
                Assert.True(Until(() => Client.LastJoinedRoom != null));
                roomId = Client.LastJoinedRoom.Id;
                continue;
            }
            SmartFox sfs = bots[bot++].Sfs;
            if (seat == 1)
            {
                RoomSettings settings = new RoomSettings("Bot1's game");
                settings.IsGame = true;
                // The true argument of CreateRoomRequest also joins the creator to the room.
                sfs.Send(new CreateRoomRequest(settings, true));
            }
            else
                sfs.Send(new JoinRoomRequest(roomId));
            // Each joiner waits for its own join before the next one sends, so PlayerIds match the
            // seat numbers.
            Assert.True(Until(() => sfs.LastJoinedRoom != null));
            roomId = sfs.LastJoinedRoom.Id;
        }
        // The table loads once the fourth player is in; only then do the bots send ready.
        Assert.True(Until(() => Application.loadedLevelName == "MultiplayerGameScene"));
        foreach (Bot bot in bots)
            bot.Send("ready");
    }

    static List<int> MyCards()
    {
        // Card indices in Player1's CardStack, unlike Play.MyCards, which returns card objects.
        return Play.Get<CardStack>("Player1").cards;
    }

    static bool MyTurn()
    {
        // Besides the turn and input flags, the client's turn also needs the LoadingBar object on
        // screen.
        return MultiPlayerGameManager.playerTurn == 1 && MultiPlayerGameManager.inputBool && Play.Find("LoadingBar") != null;
    }

    /// <summary>Taps a card of the led suit, or any card, twice: raised, then played.</summary>
    static void TapACard()
    {
        // Played cards leave null slots in cardObjectList, so they are skipped.
        GameObject[] hand = Play.Get<CardStackView>("Player1").cardObjectList.Where(c => c != null).ToArray();
        // SurRung holds the led suit, so a card of that suit is preferred when one is held.
        GameObject card = hand.FirstOrDefault(c => c.GetComponent<CardModel>().cardGroup == MultiPlayerGameManager.SurRung) ?? hand[0];
        Play.Tap(card.name);
        Play.Tap(card.name);
    }

    /// <summary>Picks Hearts when choosing and taps a card on each of the player's turns until done holds.</summary>
    bool Playing(Func<bool> done, float seconds = 400)
    {
        // The default of 400 s leaves room for a whole hand of thirteen tricks.
        return Until(() =>
        {
            // PanelBackGround is the suit panel shown when the client chooses; Hearts is tapped
            // whenever it appears.
            if (Play.Find("PanelBackGround") != null)
                Play.Tap("Hearts");
            if (MyTurn())
                TapACard();
            return done();
        }, seconds);
    }

    void PlayHand()
    {
        Assert.True(Playing(() => Play.Find("PanelWinningScreen") != null));
    }

    [Fact]
    public void LobbyLogsInListsTheGameAndJoinsItOnATapUntilFourLoadTheTable()
    {
        Menu();
        // Logging in from the menu alone marks the status Online.
        Assert.Equal("Online", PlayerPrefs.GetString("InternetStatus"));
        RoomSettings settings = new RoomSettings("Bot1's game");
        settings.IsGame = true;
        bots[0].Sfs.Send(new CreateRoomRequest(settings, true));
        // The server lists a new game before its creator joins it, so the count follows.
        Assert.True(Until(() => Play.Find("Bot1's game") != null && Play.Get<RoomListItem>("Bot1's game").RoomPlayers.text == "1"));
        RoomListItem item = Play.Get<RoomListItem>("Bot1's game");
        Assert.Equal("Bot1's game", item.RoomName.text);
        Assert.Equal("Unlock", item.RoomStatus.sprite.name);

        Play.Tap("Bot1's game");
        Assert.True(Until(() => Client.LastJoinedRoom != null));
        // The client joins second, so it gets PlayerId 2.
        Assert.Equal(2, Client.MySelf.PlayerId);
        // Two more bots fill the room to four, which loads the table.
        bots[1].Sfs.Send(new JoinRoomRequest(Client.LastJoinedRoom.Id));
        bots[2].Sfs.Send(new JoinRoomRequest(Client.LastJoinedRoom.Id));
        Assert.True(Until(() => Application.loadedLevelName == "MultiplayerGameScene"));
        Assert.True(Client.IsConnected);
    }

    [Fact]
    public void PlayNowLeavesTheServerAndNoServerIsOffline()
    {
        Menu();
        // A game is listed so the test can check that leaving clears the list.
        bots[0].Sfs.Send(new CreateRoomRequest(new RoomSettings("Bot1's game") { IsGame = true }, true));
        Assert.True(Until(() => Play.Find("Bot1's game") != null));
        // playNow disconnects the client and marks the game Offline.
        Play.Tap("playNow");
        Assert.True(Until(() => PlayerPrefs.GetString("InternetStatus") == "Offline"));
        Assert.False(Client.IsConnected);
        Assert.Null(Play.Find("Bot1's game"));

        // With the server stopped, a fresh menu also ends up Offline.
        server.Stop();
        Play.Start(0);
        Assert.True(Until(() => PlayerPrefs.GetString("InternetStatus") == "Offline"));
    }

    [Fact]
    public void ServersDeckIsDealtFromTheChooserAndTheChosenSuitDealsTheRest()
    {
        Table5(clientSeat: 1);
        Assert.True(Until(() => Play.Find("PanelBackGround") != null));
        int[] deck = bots[0].Deals[0];
        // The client at seat 1 chooses, so the first five cards of the deck are its own. The
        // dealer holds the remaining 32 from index 20, all face up.
        Assert.Equal(deck.Take(5), MyCards());
        Assert.Equal(deck.Skip(20), Play.Get<CardStack>("CardDealer").cards);
        Assert.True(Play.Get<CardStackView>("CardDealer").cardObjectList.All(c => c.GetComponent<SpriteRenderer>().enabled));

        Play.Tap("Hearts");
        Assert.True(Until(MyTurn));
        Assert.Equal("Hearts", MultiPlayerGameManager.Rung);
        Assert.Equal("Hearts", Play.Get<SpriteRenderer>("CurrentRung").sprite.name);
        // After the choice, the client's hand is its 5 + 4 + 4 cards from Hand, in sorted order,
        // and the dealer is empty.
        Assert.Equal(Hand(deck, 1, 1).OrderBy(c => c), MyCards());
        Assert.Equal(0, Play.Get<CardStack>("CardDealer").CardCount);
        // "rung 1" tells the bots that seat 1 made the choice.
        Assert.Contains("rung 1", bots[0].Messages);
    }

    [Fact]
    public void TappedCardIsSentOthersCardsShowAndTimeUpPlaysForThePlayer()
    {
        Table5(clientSeat: 1);
        Assert.True(Until(() => Play.Find("PanelBackGround") != null));
        Play.Tap("Hearts");
        Assert.True(Until(MyTurn));
        Assert.True(Play.Get<SpriteRenderer>("user_glow_1").enabled);
        // currentAmount reads 21 when the turn opens, compared after rounding to a whole number.
        Assert.Equal(21, Play.Get<RPB>("LoadingBar").currentAmount, 0);

        int mine = MyCards()[0];
        // Looks up the card object by cardIndex, and looks it up again for the second tap.
        Play.Tap(Play.Get<CardStackView>("Player1").cardObjectList.First(c => c.GetComponent<CardModel>().cardIndex == mine).name);
        Play.Tap(Play.Get<CardStackView>("Player1").cardObjectList.First(c => c.GetComponent<CardModel>().cardIndex == mine).name);
        Assert.True(Until(() => bots[0].Moves.Count == 4));
        // Seat 1 plays first in this trick, so the first relayed move is 100 + mine.
        Assert.Equal(100 + mine, bots[0].Moves[0]);
        Assert.True(Until(() => Play.Get<CardStackView>("CurrentTrickViewer").cardObjectList.Count == 4));
        // The trick viewer lists seats 1–4 in order, and its cards match the bots' moves with the
        // seat removed (m % 100).
        Assert.Equal(new[] { 1, 2, 3, 4 }, Play.Get<CardStackView>("CurrentTrickViewer").cardObjectList.Select(c => c.GetComponent<CardModel>().playerNumber));
        Assert.Equal(bots[0].Moves.Take(4).Select(m => m % 100), Play.Get<CardStack>("CurrentTrickViewer").cards);

        // The next own turn is left to run out.
        Assert.True(Until(MyTurn));
        // Counts the moves so far, then waits up to 30 s for the timer to play a move whose seat
        // (value / 100) is 1. That leaves 11 cards after two plays.
        int moves = bots[0].Moves.Count;
        Assert.True(Until(() => bots[0].Moves.Count > moves, 30));
        Assert.Equal(1, bots[0].Moves[moves] / 100);
        Assert.Equal(11, Play.Get<CardStackView>("Player1").cardObjectList.Count(c => c != null));
    }

    [Fact]
    public void TimeUpVoidInTheLedSuitPlaysTheLowestCardOutsideTrump()
    {
        // Sets up scene 5 by hand, without a server: Spades is trump, Clubs is led, and it is the
        // client's turn.
        MultiPlayerGameManager.reInitialize();
        Play.Start(5);
        MultiPlayerGameManager.Rung = "Spades";
        MultiPlayerGameManager.SurRung = "Clubs";
        MultiPlayerGameManager.playerTurn = 1;
        // For example, Clubs rank 3 is index(Clubs) × 13 + 1.
        Func<string, int, int> card = (suit, rank) => Array.IndexOf(CardModel.groups, suit) * 13 + rank - 2;
        Play.Get<CardStack>("CurrentTrickViewer").Push(card("Clubs", 3), 4);
        Play.Get<CardStack>("TrickCollection").Push(card("Clubs", 3), Vector3.zero, 0);
        // The hand holds no Clubs. Spades 2 is the lowest card but it is trump, so Hearts 5 is
        // expected, not Hearts 9.
        foreach (int mine in new[] { card("Spades", 2), card("Hearts", 9), card("Hearts", 5) })
            Play.Get<CardStack>("Player1").Push(mine);
        Play.Wait(0.1f);

        Play.Get<MultiplayerTimeUpCardPlay>("SFSController").PlayCard();
        Assert.Equal(card("Hearts", 5), Play.Get<CardStack>("CurrentTrickViewer").cards.Last());
    }

    [Fact]
    public void ServersTrickResultsShowFromOwnSeatAndEndInTheWinningScreen()
    {
        // Seed 2 has a collection before the last trick.
        Table5(clientSeat: 2, seed: 2);
        Assert.True(Until(() => Play.Find("TextRungSelector") != null));
        // The client sits at seat 2 while Bot1 at seat 1 chooses, so the client sees the waiting
        // text.
        Assert.Equal("Please Wait.\"Bot1\" is Selecting Rung . . .", Play.Get<Text>("TextRungSelector").text);

        // Seen from server seat 2, server seat s is local seat (s + 2) % 4 + 1.
        Assert.True(Playing(() => bots[0].Messages.Any(m => m.StartsWith("crown"))));
        // Server seat of the first crown; for s = 3, the crown sprite checked is (3 + 2) % 4 + 1 =
        // 2.
        int crown = int.Parse(bots[0].Messages.First(m => m.StartsWith("crown")).Split(' ')[1]);
        Assert.True(Playing(() => Play.Get<SpriteRenderer>("crown" + ((crown + 2) % 4 + 1)).enabled));
        PlayHand();
        Assert.True(Until(() => Play.Get<Text>("WinTrickPlayer1").text != ""));

        // tricks is indexed by server seat − 1, and local players 1–4 are server seats 2, 3, 4, 1,
        // hence the rotated order.
        int[] tricks = bots[0].Score.GetIntArray("tricks");
        Assert.Equal(new[] { tricks[1], tricks[2], tricks[3], tricks[0] },
            new[] { MultiPlayerGameManager.tricksPlayer1, MultiPlayerGameManager.tricksPlayer2, MultiPlayerGameManager.tricksPlayer3, MultiPlayerGameManager.tricksPlayer4 });
        // A collect must appear before the final two messages, not only at the end of the hand.
        Assert.Contains(bots[0].Messages.Take(bots[0].Messages.Count - 2), m => m.StartsWith("collect"));
        Assert.Equal("Tricks : " + tricks[1], Play.Get<Text>("WinTrickPlayer1").text);
        // The client's team is the server's team 2, so the team scores and the winner test are
        // swapped.
        Assert.Equal(bots[0].Score.GetInt("team2"), MultiPlayerGameManager.scoreTeam1);
        Assert.Equal(bots[0].Score.GetInt("team1"), MultiPlayerGameManager.scoreTeam2);
        Assert.Equal(bots[0].Score.GetInt("winner") == 2, Play.Find("WinnerTeam1") != null);
        // Local players 2–4 are server seats 3, 4, 1, which Bot2, Bot3 and Bot1 hold.
        Assert.Equal(new[] { "Bot2", "Bot3", "Bot1" }, new[] { 2, 3, 4 }.Select(i => Play.Get<Text>("NamePlayer" + i).text));
        Assert.Equal("Profile2_new", Play.Get<Image>("ProfileFrame1").sprite.name);
        Assert.Equal("rectangle_red", Play.Get<SpriteRenderer>("Rectangle").sprite.name);
    }

    [Fact]
    public void DealAgainRedealsPlayAgainDealsInTheSameRoomQuitLeavesIt()
    {
        // Seed 0 gives seat 1 no card of rank 10 or more in its first five.
        Table5(clientSeat: 1, seed: 0);
        // With seed 0, Deal Again is offered together with the suit panel.
        Assert.True(Until(() => Play.Find("BtnDealAgain") != null && Play.Find("PanelBackGround") != null));
        Play.Tap("BtnDealAgain");
        // The new deal closes the suit panel; it opens again once the new first round is dealt.
        Assert.True(Until(() => Play.Find("PanelBackGround") == null));
        Assert.True(Until(() => bots[0].Deals.Count == 2 && Play.Find("PanelBackGround") != null));
        Assert.Equal(bots[0].Deals[1].Take(5), MyCards());
        // After the redeal the dealer again holds 32 cards, and the scene still has exactly 52
        // card objects.
        Assert.Equal(32, Play.Get<CardStackView>("CardDealer").cardObjectList.Count);
        Assert.Equal(52, GameObject.FindGameObjectsWithTag("Card").Length);

        Play.Tap("Hearts");
        PlayHand();
        Play.Tap("PlayAgain");
        // PlayAgain brings a third deal in the same room; 5 cards means its first round has
        // arrived.
        Assert.True(Until(() => bots[0].Deals.Count == 3 && MyCards().Count == 5, 30));
        Assert.Equal(Client.LastJoinedRoom.Id, bots[0].Sfs.LastJoinedRoom.Id);
        // The single hand played adds exactly one point between the two teams.
        Assert.Equal(1, MultiPlayerGameManager.scoreTeam1 + MultiPlayerGameManager.scoreTeam2);

        PlayHand();
        Play.Tap("Quit");
        // Quit returns the client to scene 2 and out of the room, which keeps the three bots.
        Assert.True(Until(() => Application.loadedLevel == 2 && Client.LastJoinedRoom == null));
        Assert.True(Until(() => bots[0].Sfs.LastJoinedRoom.UserCount == 3));
    }
}
