// The host's online parts: scene 5 "MultiplayerGameScene" with the objects that the online table's
// scripts look up, and the lobby (the list of online games) that scenes 0 and 2 carry.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class OnlineScene
{
    /// <summary>The lobby's fields and UI under the scene's "SfsController".</summary>
    public static void Lobby(GameObject sfsController)
    {
        // Reuses a LobbyController already on the object and adds one only when it is missing. The
        // lobby has to exist before the CreateGame button is wired to its createGame.
        LobbyController lobby = sfsController.GetComponent<LobbyController>();
        if (lobby == null)
            lobby = sfsController.AddComponent<LobbyController>();
        GameObject list = Build.Obj("GamesList", sfsController, 700, 150);
        Build.Text("GamesListTitle", "Online games", list, 700, 150);
        Build.Button("CreateGame", list, lobby.createGame, 900, 150);

        // The room row is built once and kept inactive. It is handed to the lobby as roomListItem,
        // together with the list's transform as gamesList.
        GameObject item = Build.Inactive(Build.Image("RoomListItem", "RoomListItem", list, 700, 150));
        RoomListItem model = item.AddComponent<RoomListItem>();
        model.button = item.AddComponent<Button>();
        model.RoomName = Build.Text("RoomName", "", item, 600, 150).GetComponent<Text>();
        model.RoomType = Build.Text("RoomType", "", item, 750, 150).GetComponent<Text>();
        model.RoomPlayers = Build.Text("RoomPlayers", "0", item, 850, 150).GetComponent<Text>();
        // The status image starts with no sprite; the lock and unlock sprites are kept on the
        // row's model.
        model.RoomStatus = Build.Image("RoomStatus", null, item, 900, 150).GetComponent<Image>();
        model.lockImage = new Sprite("Lock");
        model.unLockImage = new Sprite("Unlock");
        lobby.roomListItem = item;
        lobby.gamesList = list.transform;
    }

    public static void Online()
    {
        // MultiPlayerCardPlay goes on the card template before TableScene.Common, which hands this
        // same object to every stack as its card prefab.
        GameObject card = TableScene.CardTemplate();
        MultiPlayerCardPlay cardPlay = card.AddComponent<MultiPlayerCardPlay>();
        // The deck comes from the server in its order, so it is not a game deck that shuffles itself.
        TableScene.Table table = TableScene.Common(card);

        GameObject profiles = Build.Obj("ProfileStyle");
        SetProfileStyle profileStyle = profiles.AddComponent<SetProfileStyle>();
        // Seats run 1 to 4, while seatX and seatY are zero-based. For example, seat 2 takes
        // players[2] and sits at seatX[1], seatY[1], that is 1000, 150.
        for (int i = 1; i <= 4; i++)
        {
            table.players[i].gameObject.AddComponent<PlayerModel>().playerAvatar = new Sprite("AvatarPlayer" + i);
            Build.Sprite("ProfilePlayer" + i, null, table.seatX[i - 1], table.seatY[i - 1], profiles);
        }
        // The profiles are fetched by name with Engine.FindAny, so the loop above has to make them
        // first.
        profileStyle.profile1 = Engine.FindAny("ProfilePlayer1");
        profileStyle.profile2 = Engine.FindAny("ProfilePlayer2");
        profileStyle.profile3 = Engine.FindAny("ProfilePlayer3");
        profileStyle.profile4 = Engine.FindAny("ProfilePlayer4");
        profileStyle.Rectangle = Build.Sprite("Rectangle", null, -800, -500, profiles);
        profileStyle.imgProfile1 = new Sprite("Profile1");
        profileStyle.imgProfile1_new = new Sprite("Profile1_new");
        profileStyle.imgProfile2 = new Sprite("Profile2");
        profileStyle.imgProfile2_new = new Sprite("Profile2_new");
        profileStyle.rectangle_green = new Sprite("rectangle_green");
        profileStyle.rectangle_red = new Sprite("rectangle_red");

        // The turn ring (RPB): 21 seconds counted down one a second.
        GameObject ring = Build.Inactive(Build.Image("LoadingBar", "LoadingBar", table.canvas, -800, -300));
        ring.AddComponent<AudioSource>();
        RPB rpb = ring.AddComponent<RPB>();
        rpb.LoadingBar = ring.transform;
        rpb.TextIndicator = Build.Text("TimeLeft", "", ring, -800, -300).transform;
        // Sets the private speed field by reflection, as MenuScenes.Serialized does. GetField
        // returns null if no private instance field has that exact name, and SetValue on null then
        // throws.
        typeof(RPB).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rpb, 1f);

        // The dealer script goes on the shared main screen. It gets the dealer stack and the four
        // seat stacks from the Table that Common filled.
        MultiPlayerDealer multiPlayerDealer = table.mainScreen.AddComponent<MultiPlayerDealer>();
        multiPlayerDealer.dealer = table.dealer;
        multiPlayerDealer.player1 = table.players[1];
        multiPlayerDealer.player2 = table.players[2];
        multiPlayerDealer.player3 = table.players[3];
        multiPlayerDealer.player4 = table.players[4];
        multiPlayerDealer.BtnDealAgain = table.btnDealAgain;
        multiPlayerDealer.SelectingRungPanel = table.selectingRungPanel;
        multiPlayerDealer.TextRungSelector = table.textRungSelector;

        // These are set on the card template after Common has already passed it to the stacks.
        cardPlay.WrongCardPanel = table.wrongCardPanel;
        cardPlay.CutSplash = table.mainScreen;
        cardPlay.LoadingBar = ring.transform;

        GameObject gameManager = Build.Obj("GameManager");
        gameManager.AddComponent<AudioSource>();
        // The ring's transform is shared by the card play, the game manager and the ring's own
        // script.
        gameManager.AddComponent<MultiPlayerGameManager>().LoadingBar = ring.transform;
        gameManager.AddComponent<WrongCardPanelScript>().WrongCardPanel = table.wrongCardPanel;
        Build.Obj("MultiPlayerGameManager").AddComponent<AudioSource>();

        GameObject sfsController = Build.Obj("SFSController");
        sfsController.AddComponent<SFSGameController>();
        // Like the card play, both get the main screen as CutSplash, since Common put the
        // CutSplash component there.
        sfsController.AddComponent<MultiplayerOpponentCardPlay>().CutSplash = table.mainScreen;
        sfsController.AddComponent<MultiplayerTimeUpCardPlay>().CutSplash = table.mainScreen;

        // This calls the private static method below, not the WinningPanel component type of the
        // same name.
        WinningPanel(table.canvas, table.waitPanel);
    }

    /// <summary>
    /// Builds the online winning screen, wired to the multiplayer play-again and quit handlers. It
    /// differs from TableScene's offline screen in its screen script, its rules checkboxes and its
    /// lack of a coins text.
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
        MultiplayerWinningScreen winScreen = panel.AddComponent<MultiplayerWinningScreen>();
        for (int i = 1; i <= 4; i++)
        {
            // These texts and images are kept by no field here; only their names tie them to
            // anything.
            Build.Text("WinTrickPlayer" + i, "", panel);
            Build.Image("ImageProfile" + i, "ImageProfile" + i, panel);
            Build.Text("NamePlayer" + i, "", panel);
        }
        // The frames have no sprite of their own; the two profile sprites are kept on the screen
        // script.
        winScreen.profile1 = Build.Image("ProfileFrame1", null, panel);
        winScreen.profile2 = Build.Image("ProfileFrame2", null, panel);
        winScreen.profile3 = Build.Image("ProfileFrame3", null, panel);
        winScreen.profile4 = Build.Image("ProfileFrame4", null, panel);
        winScreen.imgProfile1_new = new Sprite("Profile1_new");
        winScreen.imgProfile2_new = new Sprite("Profile2_new");
        Build.Text("WinScoreTeam1", "", panel);
        Build.Text("WinScoreTeam2", "", panel);
        // Winner badges and glows start inactive, one pair per team.
        winScreen.winner1 = Build.Inactive(Build.Image("WinnerTeam1", "Winner", panel));
        winScreen.winner2 = Build.Inactive(Build.Image("WinnerTeam2", "Winner", panel));
        winScreen.glow1 = Build.Inactive(Build.Image("GlowTeam1", "Glow", panel));
        winScreen.glow2 = Build.Inactive(Build.Image("GlowTeam2", "Glow", panel));

        RulesScript rules = panel.AddComponent<RulesScript>();
        rules.RuleNoTrickWithAce = Build.Image("RuleNoTrickWithAce", null, panel);
        rules.RuleNoAceOnAce = Build.Image("RuleNoAceOnAce", null, panel);
        rules.checkedBox = new Sprite("CheckedBox");
        rules.unCheckedBox = new Sprite("UncheckedBox");

        Build.Button("PlayAgain", panel, winningFunc.PlayAgainMultiPlayer);
        Build.Button("Quit", panel, winningFunc.QuitMultiPlayer);
    }
}
