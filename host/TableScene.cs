// The host's table scenes: 3 "MainTableSceneNew" and the objects that the table's scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class TableScene
{
    /// <summary>
    /// Six opponent names, used both as sprite names and as display names, so sprites[i] and
    /// names[i] match for SetOpponentCharacter and WinScreenScript.
    /// </summary>
    public static readonly string[] OpponentNames = { "Q of Heart", "Beginner", "Killer", "Gambler", "Boss", "Q of Ace" };

    /// <summary>
    /// Thirteen ranks from 2 up to ace, in that order.
    /// </summary>
    static readonly string[] RankNames = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };

    /// <summary>The card template: 52 named blank faces and a back.</summary>
    public static GameObject CardTemplate()
    {
        // The template is inactive and shows the back; its collider lets it take taps.
        GameObject card = Build.Inactive(Build.Sprite("Card", "CardBack", 0, 0));
        card.AddComponent<BoxCollider2D>();
        CardModel model = card.AddComponent<CardModel>();
        model.faces = new Sprite[52];
        for (int i = 0; i < 52; i++)
            model.faces[i] = new Sprite(CardModel.groups[i / 13] + "_" + RankNames[i % 13]);
        model.cardBack = new Sprite("CardBack");
        return card;
    }

    public static CardStack Stack(string name, GameObject cardPrefab, float x, float y, int playerNumber, Vector3 offset, bool faceUp = false)
    {
        GameObject obj = Build.Obj(name, null, x, y);
        CardStack stack = obj.AddComponent<CardStack>();
        CardStackView view = obj.AddComponent<CardStackView>();
        view.cardPrefab = cardPrefab;
        view.playerNumber = playerNumber;
        // Seat 1's cards are always face up; other stacks are face up only when faceUp is passed.
        view.faceUp = faceUp || playerNumber == 1;
        view.cardOffset = offset;
        return stack;
    }

    /// <summary>The objects that the offline and the online tables both carry.</summary>
    public class Table
    {
        public GameObject mainScreen, deckImage, trickViewer, canvas, waitPanel, wrongCardPanel, cutImage;
        public GameObject selectingRungPanel, textRungSelector, btnDealAgain;
        public CardStack dealer;
        /// <summary>
        /// Indexed by seat number, so element 0 is never set and seats run 1 to 4.
        /// </summary>
        public CardStack[] players = new CardStack[5];
        /// <summary>
        /// Seat positions, zero-based: seat 1 is at -800, -400 and seat 3 at 0, 400.
        /// </summary>
        public readonly float[] seatX = { -800, 1000, 0, -1000 };
        public readonly float[] seatY = { -400, 150, 400, 150 };
    }

    /// <summary>
    /// Builds what both tables share and returns it. The caller then adds its own dealer, card play
    /// and game manager, using the same template card.
    /// </summary>
    public static Table Common(GameObject card)
    {
        Table table = new Table();
        Build.Sprite("Table with Logo", "Table with Logo", 0, 0).AddComponent<AudioSource>();
        table.mainScreen = Build.Obj("main screen_style_new");
        table.mainScreen.AddComponent<AudioSource>();
        Build.Obj("Rung").AddComponent<AudioSource>();
        Build.Sprite("CurrentRung", null, 900, 420);

        // Player number 0 marks stacks with no seat: the dealer and the two trick stacks.
        table.dealer = Stack("CardDealer", card, 0, 0, 0, Vector3.zero);
        table.dealer.gameObject.AddComponent<AudioSource>();
        table.deckImage = Build.Tappable("DeckImage", "DeckImage", 0, 0);

        // Only seat 1 spreads its cards, 145 units apart.
        table.players[1] = Stack("Player1", card, -692, -630, 1, new Vector3(145, 0, 0));
        table.players[2] = Stack("Player2", card, 1050, 0, 2, Vector3.zero);
        table.players[3] = Stack("Player3", card, 0, 530, 3, Vector3.zero);
        table.players[4] = Stack("Player4", card, -1050, 0, 4, Vector3.zero);
        // TrickCollection is not kept; nothing here refers to it after it is made.
        Stack("TrickCollection", card, 0, 0, 0, Vector3.zero, true);
        // The current trick lies face up with a 60-unit spread, and its collider lets it take taps
        // for ViewCurrentTrick.
        table.trickViewer = Stack("CurrentTrickViewer", card, 700, 300, 0, new Vector3(60, 0, 0), true).gameObject;
        table.trickViewer.AddComponent<BoxCollider2D>();
        table.trickViewer.AddComponent<ViewCurrentTrick>().CurrentCardViewer = table.trickViewer;

        // Nine loose card backs, CardBack1 to CardBack9, kept by no field.
        for (int i = 1; i <= 9; i++)
            Build.Sprite("CardBack" + i, "CardBack", 0, 0);
        for (int i = 1; i <= 4; i++)
        {
            // Crown and glow are built with their renderers off. The crown sits 60 above the seat
            // and the trick count 100 below it.
            Build.Sprite("crown" + i, "crown", table.seatX[i - 1], table.seatY[i - 1] + 60, null, false);
            Build.Sprite("user_glow_" + i, "user_glow", table.seatX[i - 1], table.seatY[i - 1], null, false);
            Build.TextMesh("TrickPlayer" + i, "Tricks : 0", table.seatX[i - 1], table.seatY[i - 1] - 100);
        }
        Build.TextMesh("ScoreTeam1", "00", -900, 500);
        Build.TextMesh("ScoreTeam2", "00", 900, 500);

        table.canvas = Build.Obj("Canvas");
        table.waitPanel = Build.Inactive(Build.Image("WaitPanel", "WaitPanel", table.canvas));
        Build.Text("WaitText", "Please Wait . . .", table.waitPanel);
        table.wrongCardPanel = Build.Inactive(Build.Image("WrongCardPanel", "WrongCardPanel", table.canvas));
        Build.Text("WrongCardText", "Please play a card of the suit led", table.wrongCardPanel);
        table.cutImage = Build.Inactive(Build.Image("CutSplash", "CutSplash", table.canvas));
        table.cutImage.AddComponent<AudioSource>();
        table.selectingRungPanel = Build.Inactive(Build.Image("SelectingRungPanel", "SelectingRungPanel", table.canvas));
        table.textRungSelector = Build.Text("TextRungSelector", "", table.selectingRungPanel);

        // The trump dialogue: its buttons first run SelectRung.RungSelected, as wired in the scene.
        GameObject modalObject = Build.Obj("ModalPanel", table.canvas);
        ModalPanel modalPanel = modalObject.AddComponent<ModalPanel>();
        GameObject panelBackGround = Build.Inactive(Build.Image("PanelBackGround", "PanelBackGround", modalObject));
        SelectRung selectRung = panelBackGround.AddComponent<SelectRung>();
        selectRung.WaitPanel = table.waitPanel;
        modalPanel.modalPanelObject = panelBackGround;
        // ModalPanel keeps each button by suit, but the listener wired here is the same for all
        // four.
        modalPanel.clubButton = Build.Button("Clubs", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.spadeButton = Build.Button("Spades", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.diamondButton = Build.Button("Diamonds", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.heartButton = Build.Button("Hearts", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        // Deal Again sits inside the trump dialogue and starts inactive.
        table.btnDealAgain = Build.Inactive(Build.Button("BtnDealAgain", panelBackGround, selectRung.DealAgain));

        GameObject manager = Build.Obj("Manager");
        TestModalPanel testModalPanel = manager.AddComponent<TestModalPanel>();
        testModalPanel.club = new Sprite("Clubs");
        testModalPanel.spade = new Sprite("Spades");
        testModalPanel.diamond = new Sprite("Diamonds");
        testModalPanel.heart = new Sprite("Hearts");
        // The list given to ToggleInputUnderNeathDialogue names the deck image and the trick
        // viewer.
        manager.AddComponent<ToggleInputUnderNeathDialogue>().gameObjectList = new GameObject[] { table.deckImage, table.trickViewer };

        // The CutSplash component lives on the main screen, which is why card play and game logic
        // get the main screen as CutSplash.
        table.mainScreen.AddComponent<CutSplash>().CutImage = table.cutImage;
        return table;
    }

    public static void Offline()
    {
        GameObject card = CardTemplate();
        // Offline card play goes on the template before Common, as in the online scene.
        CardPlay cardPlay = card.AddComponent<CardPlay>();
        Table table = Common(card);
        // Only the offline dealer is marked as the game deck.
        table.dealer.isGameDeck = true;
        table.deckImage.AddComponent<DealRemainingCards>();

        for (int i = 1; i <= 4; i++)
        {
            // Only seat 1 gets an avatar sprite and the name You; the other seats start blank.
            Build.Sprite("AvatarPlayer" + i, i == 1 ? "AvatarPlayer1" : null, table.seatX[i - 1], table.seatY[i - 1]);
            Build.TextMesh("UserNamePlayer" + i, i == 1 ? "You" : "", table.seatX[i - 1], table.seatY[i - 1] - 60);
        }

        // Wired field for field like the online MultiPlayerDealer.
        DebugDealer debugDealer = table.mainScreen.AddComponent<DebugDealer>();
        debugDealer.dealer = table.dealer;
        debugDealer.player1 = table.players[1];
        debugDealer.player2 = table.players[2];
        debugDealer.player3 = table.players[3];
        debugDealer.player4 = table.players[4];
        debugDealer.BtnDealAgain = table.btnDealAgain;
        debugDealer.SelectingRungPanel = table.selectingRungPanel;
        debugDealer.TextRungSelector = table.textRungSelector;

        cardPlay.WrongCardPanel = table.wrongCardPanel;
        cardPlay.CutSplash = table.mainScreen;

        GameObject gameManager = Build.Obj("GameManager");
        gameManager.AddComponent<AudioSource>();
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<GameLogic>().CutSplash = table.mainScreen;
        gameManager.AddComponent<WrongCardPanelScript>().WrongCardPanel = table.wrongCardPanel;
        SetOpponentCharacter opponents = gameManager.AddComponent<SetOpponentCharacter>();
        opponents.sprites = Build.Sprites(OpponentNames);
        opponents.names = OpponentNames;

        WinningPanel(table.canvas, table.waitPanel);
        // TableMenus.Add finds Canvas, AvatarPlayer1 and UserNamePlayer1 by name, so it must run
        // after Common and the seat loop above.
        TableMenus.Add();
    }

    /// <summary>
    /// Offline winning screen. Unlike the online one, it has WinScreenScript with opponent pictures
    /// and an animated coin text.
    /// </summary>
    static void WinningPanel(GameObject canvas, GameObject waitPanel)
    {
        GameObject winManager = Build.Obj("WinManager");
        WinningPanel winningPanel = winManager.AddComponent<WinningPanel>();
        WinningFunc winningFunc = winManager.AddComponent<WinningFunc>();
        winningFunc.WaitPanel = waitPanel;

        GameObject panel = Build.Inactive(Build.Image("PanelWinningScreen", "PanelWinningScreen", canvas));
        winningPanel.winningPanelObject = panel;
        panel.AddComponent<AudioSource>();
        for (int i = 1; i <= 4; i++)
        {
            Build.Text("WinTrickPlayer" + i, "", panel);
            Build.Image("ImageProfile" + i, "ImageProfile" + i, panel);
            // Seat 1's name is fixed as You here too.
            Build.Text("NamePlayer" + i, i == 1 ? "You" : "", panel);
        }
        Build.Text("WinScoreTeam1", "", panel);
        Build.Text("WinScoreTeam2", "", panel);
        GameObject coins = Build.Text("WinCoins", "", panel);
        coins.AddComponent<Animator>();

        WinScreenScript winScreen = panel.AddComponent<WinScreenScript>();
        // A second sprite array built from the same names, separate from the one
        // SetOpponentCharacter holds.
        winScreen.sprites = Build.Sprites(OpponentNames);
        winScreen.names = OpponentNames;
        winScreen.winner1 = Build.Inactive(Build.Image("WinnerTeam1", "Winner", panel));
        winScreen.winner2 = Build.Inactive(Build.Image("WinnerTeam2", "Winner", panel));
        winScreen.glow1 = Build.Inactive(Build.Image("GlowTeam1", "Glow", panel));
        winScreen.glow2 = Build.Inactive(Build.Image("GlowTeam2", "Glow", panel));
        // WinCoinsUpdate gets the animated WinCoins text.
        panel.AddComponent<WinCoinsUpdate>().Coins = coins;

        Build.Button("PlayAgain", panel, winningFunc.PlayAgain);
        Build.Button("Quit", panel, winningFunc.Quit);
    }
}
