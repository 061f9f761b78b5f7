// The host's table scenes: 3 "MainTableSceneNew" and the objects that the table's scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class TableScene
{
    public static readonly string[] OpponentNames = { "Q of Heart", "Beginner", "Killer", "Gambler", "Boss", "Q of Ace" };

    static readonly string[] RankNames = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };

    /// <summary>The card template: 52 named blank faces and a back.</summary>
    public static GameObject CardTemplate()
    {
        GameObject card = Build.Inactive(Build.Sprite("Card", "CardBack", 0, 0));
        card.AddComponent<BoxCollider2D>();
        CardModel model = card.AddComponent<CardModel>();
        model.faces = new Sprite[52];
        for (int i = 0; i < 52; i++)
            model.faces[i] = new Sprite(CardModel.groups[i / 13] + "_" + RankNames[i % 13]);
        model.cardBack = new Sprite("CardBack");
        return card;
    }

    public static CardStack Stack(string name, GameObject cardPrefab, float x, float y, int playerNumber, Vector3 offset)
    {
        GameObject obj = Build.Obj(name, null, x, y);
        CardStack stack = obj.AddComponent<CardStack>();
        CardStackView view = obj.AddComponent<CardStackView>();
        view.cardPrefab = cardPrefab;
        view.playerNumber = playerNumber;
        view.faceUp = playerNumber == 1;
        view.cardOffset = offset;
        return stack;
    }

    public static void Offline()
    {
        GameObject card = CardTemplate();
        CardPlay cardPlay = card.AddComponent<CardPlay>();

        Build.Sprite("Table with Logo", "Table with Logo", 0, 0).AddComponent<AudioSource>();
        GameObject mainScreen = Build.Obj("main screen_style_new");
        mainScreen.AddComponent<AudioSource>();
        Build.Obj("Rung").AddComponent<AudioSource>();
        Build.Sprite("CurrentRung", null, 900, 420);

        CardStack dealer = Stack("CardDealer", card, 0, 0, 0, Vector3.zero);
        dealer.isGameDeck = true;
        dealer.gameObject.AddComponent<AudioSource>();
        GameObject deckImage = Build.Tappable("DeckImage", "DeckImage", 0, 0);
        deckImage.AddComponent<DealRemainingCards>();

        CardStack player1 = Stack("Player1", card, -692, -630, 1, new Vector3(145, 0, 0));
        CardStack player2 = Stack("Player2", card, 1050, 0, 2, Vector3.zero);
        CardStack player3 = Stack("Player3", card, 0, 530, 3, Vector3.zero);
        CardStack player4 = Stack("Player4", card, -1050, 0, 4, Vector3.zero);
        Stack("TrickCollection", card, 0, 0, 0, Vector3.zero);
        GameObject trickViewer = Stack("CurrentTrickViewer", card, 700, 300, 0, new Vector3(60, 0, 0)).gameObject;
        trickViewer.AddComponent<BoxCollider2D>();
        ViewCurrentTrick viewCurrentTrick = trickViewer.AddComponent<ViewCurrentTrick>();
        viewCurrentTrick.CurrentCardViewer = trickViewer;

        for (int i = 1; i <= 9; i++)
            Build.Sprite("CardBack" + i, "CardBack", 0, 0);

        float[] seatX = { -800, 1000, 0, -1000 };
        float[] seatY = { -400, 150, 400, 150 };
        for (int i = 1; i <= 4; i++)
        {
            Build.Sprite("crown" + i, "crown", seatX[i - 1], seatY[i - 1] + 60, null, false);
            Build.Sprite("user_glow_" + i, "user_glow", seatX[i - 1], seatY[i - 1], null, false);
            Build.Sprite("AvatarPlayer" + i, i == 1 ? "AvatarPlayer1" : null, seatX[i - 1], seatY[i - 1]);
            Build.TextMesh("UserNamePlayer" + i, i == 1 ? "You" : "", seatX[i - 1], seatY[i - 1] - 60);
            Build.TextMesh("TrickPlayer" + i, "Tricks : 0", seatX[i - 1], seatY[i - 1] - 100);
        }
        Build.TextMesh("ScoreTeam1", "00", -900, 500);
        Build.TextMesh("ScoreTeam2", "00", 900, 500);

        GameObject canvas = Build.Obj("Canvas");
        GameObject waitPanel = Build.Inactive(Build.Image("WaitPanel", "WaitPanel", canvas));
        Build.Text("WaitText", "Please Wait . . .", waitPanel);
        GameObject wrongCardPanel = Build.Inactive(Build.Image("WrongCardPanel", "WrongCardPanel", canvas));
        Build.Text("WrongCardText", "Please play a card of the suit led", wrongCardPanel);
        GameObject cutImage = Build.Inactive(Build.Image("CutSplash", "CutSplash", canvas));
        cutImage.AddComponent<AudioSource>();
        GameObject selectingRungPanel = Build.Inactive(Build.Image("SelectingRungPanel", "SelectingRungPanel", canvas));
        GameObject textRungSelector = Build.Text("TextRungSelector", "", selectingRungPanel);

        // The trump dialogue: its buttons first run SelectRung.RungSelected, as wired in the scene.
        GameObject modalObject = Build.Obj("ModalPanel", canvas);
        ModalPanel modalPanel = modalObject.AddComponent<ModalPanel>();
        GameObject panelBackGround = Build.Inactive(Build.Image("PanelBackGround", "PanelBackGround", modalObject));
        SelectRung selectRung = panelBackGround.AddComponent<SelectRung>();
        selectRung.WaitPanel = waitPanel;
        modalPanel.modalPanelObject = panelBackGround;
        modalPanel.clubButton = Build.Button("Clubs", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.spadeButton = Build.Button("Spades", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.diamondButton = Build.Button("Diamonds", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        modalPanel.heartButton = Build.Button("Hearts", panelBackGround, selectRung.RungSelected).GetComponent<Button>();
        GameObject btnDealAgain = Build.Inactive(Build.Button("BtnDealAgain", canvas, selectRung.DealAgain));

        GameObject manager = Build.Obj("Manager");
        TestModalPanel testModalPanel = manager.AddComponent<TestModalPanel>();
        testModalPanel.club = new Sprite("Clubs");
        testModalPanel.spade = new Sprite("Spades");
        testModalPanel.diamond = new Sprite("Diamonds");
        testModalPanel.heart = new Sprite("Hearts");
        manager.AddComponent<ToggleInputUnderNeathDialogue>().gameObjectList = new GameObject[] { deckImage, trickViewer };

        CutSplash cutSplash = mainScreen.AddComponent<CutSplash>();
        cutSplash.CutImage = cutImage;
        DebugDealer debugDealer = mainScreen.AddComponent<DebugDealer>();
        debugDealer.dealer = dealer;
        debugDealer.player1 = player1;
        debugDealer.player2 = player2;
        debugDealer.player3 = player3;
        debugDealer.player4 = player4;
        debugDealer.BtnDealAgain = btnDealAgain;
        debugDealer.SelectingRungPanel = selectingRungPanel;
        debugDealer.TextRungSelector = textRungSelector;

        cardPlay.WrongCardPanel = wrongCardPanel;
        cardPlay.CutSplash = mainScreen;

        GameObject gameManager = Build.Obj("GameManager");
        gameManager.AddComponent<AudioSource>();
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<GameLogic>().CutSplash = mainScreen;
        gameManager.AddComponent<WrongCardPanelScript>().WrongCardPanel = wrongCardPanel;
        SetOpponentCharacter opponents = gameManager.AddComponent<SetOpponentCharacter>();
        opponents.sprites = Build.Sprites(OpponentNames);
        opponents.names = OpponentNames;

        WinningPanel(canvas, waitPanel);
        TableMenus.Add();
    }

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
            Build.Text("NamePlayer" + i, i == 1 ? "You" : "", panel);
        }
        Build.Text("WinScoreTeam1", "", panel);
        Build.Text("WinScoreTeam2", "", panel);
        GameObject coins = Build.Text("WinCoins", "", panel);
        coins.AddComponent<Animator>();

        WinScreenScript winScreen = panel.AddComponent<WinScreenScript>();
        winScreen.sprites = Build.Sprites(OpponentNames);
        winScreen.names = OpponentNames;
        winScreen.winner1 = Build.Inactive(Build.Image("WinnerTeam1", "Winner", panel));
        winScreen.winner2 = Build.Inactive(Build.Image("WinnerTeam2", "Winner", panel));
        winScreen.glow1 = Build.Inactive(Build.Image("GlowTeam1", "Glow", panel));
        winScreen.glow2 = Build.Inactive(Build.Image("GlowTeam2", "Glow", panel));
        panel.AddComponent<WinCoinsUpdate>().Coins = coins;

        Build.Button("PlayAgain", panel, winningFunc.PlayAgain);
        Build.Button("Quit", panel, winningFunc.Quit);
    }
}
