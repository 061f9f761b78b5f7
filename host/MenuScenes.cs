// The host's menu scenes: 0 the menu a game starts on, 1 the sign-in screen, 2 the menu after sign-in,
// with the objects that the menu scripts look up.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    /// <summary>Scenes 0 and 2: Play Now, the entry-fee and tutorial panels, coins, the panels, the sign-in.</summary>
    public static void Menu()
    {
        Build.Obj("ApplicationManager").AddComponent<ApplicationManager>();
        Build.Sprite("MenuBackground", "MenuBackground", 0, 0);
        GameObject sound = Build.Obj("Sound");
        sound.AddComponent<AudioSource>();
        OnlineScene.Lobby(Build.Obj("SfsController"));
        Build.Obj("AdMobBanner").AddComponent<AdMobBannerScript>();
        GameObject canvas = Build.Obj("Canvas");
        GameObject waitPanel = Build.Inactive(Build.Image("WaitPanel", "WaitPanel", canvas));
        Build.Text("WaitText", "Please Wait . . .", waitPanel);
        GameObject loadingPanel = LoadingPanel(canvas);
        SignIn(600, 450);

        // Play Now and the tutorial panel that a first Play Now opens (closed without the colliders).
        GameObject thumb = Build.Sprite("thumb", "thumb", 80, -80);
        GameObject playNow = Build.Tappable("playNow", "playNow", 0, -100);
        playNow.AddComponent<FadeUpSprite>();
        StartGame startGame = playNow.AddComponent<StartGame>();
        GameObject tutorialPanel = Panel("TutorialPanel", "Learn to play in a short tutorial", canvas);
        StartTutorial startTutorial = tutorialPanel.AddComponent<StartTutorial>();
        startTutorial.LoadingPanel = loadingPanel;
        startTutorial.TutorialPanel = tutorialPanel;
        Build.Button("StartTutorial", tutorialPanel, startTutorial.StartTutorialScene);
        CloseButton("CloseTutorialPanel", tutorialPanel, false);
        GameObject arrow = Build.Inactive(Build.Sprite("Arrow", "Arrow", 0, 50));

        // The entry-fee panel, slid in and out by its animator.
        GameObject entryFeePanel = Build.Image("EntryFeePanel", "EntryFeePanel", canvas, -1500, 0);
        entryFeePanel.AddComponent<Animator>();
        Build.Button("PlayWithBeginners", entryFeePanel, startGame.PlayWithBeginners, -1500, 150);
        Build.Button("PlayWithExperts", entryFeePanel, startGame.PlayWithExperts, -1500, 0);
        Build.Button("PlayWithGamblers", entryFeePanel, startGame.PlayWithGamblers, -1500, -150);
        Build.Button("CloseEntryFee", entryFeePanel, startGame.UnpauseGame, -1300, 250);
        Build.Button("EntryFee", canvas, startGame.PauseGame, -300, -100);
        startGame.thumb = thumb;
        startGame.WaitPanel = waitPanel;
        startGame.pauseMenuPanel = entryFeePanel;
        startGame.TutorialPanel = tutorialPanel;
        GameObject slideMenu = Item("SlideMenu", -900, 300);
        slideMenu.AddComponent<SlideMenuScript>().pauseMenuPanel = entryFeePanel;

        // Coins, and the collect-coins button with its countdown and the free-coins panel.
        GameObject coins = Build.Sprite("Coins", "Coins", -700, 450);
        coins.AddComponent<Coins>().AvailableCoins = Build.TextMesh("AvailableCoins", "", -620, 450, coins);
        GameObject collectCoins = Build.Image("CollectCoins", "CoinNotAvailable", canvas, -300, 450);
        collectCoins.AddComponent<BoxCollider2D>();
        CollectCoinButton collectCoinButton = collectCoins.AddComponent<CollectCoinButton>();
        collectCoinButton.CoinButton = collectCoins;
        collectCoinButton.Timer = Build.Text("CollectTimer", "", collectCoins, -300, 400);
        collectCoinButton.coinCollect = new Sprite("CoinCollect");
        collectCoinButton.coinNotAvailable = new Sprite("CoinNotAvailable");
        GameObject freeCoinsPanel = Panel("FreeCoinsPanel", "Free Coins", canvas);
        freeCoinsPanel.AddComponent<FreeCoinsScript>();
        CloseButton("CloseFreeCoins", freeCoinsPanel);
        collectCoins.AddComponent<CollectCoins>().FreeCoinsPanel = freeCoinsPanel;

        // The coming-soon panels, the settings and how to play (these two on the side menu).
        GameObject comingSoon = Panel("ComingSoonPanel", "Coming Soon", canvas);
        Text title = Build.Text("ComingSoonTitle", "", comingSoon, 0, 200).GetComponent<Text>();
        CloseButton("CloseComingSoon", comingSoon);
        GameObject chat = Item("ChatButton", -600, -450);
        chat.AddComponent<ChatScreen>().ComingSoonPanel = comingSoon;
        chat.GetComponent<ChatScreen>().Title = title;
        GameObject coinsButton = Item("CoinsButton", -400, -450);
        coinsButton.AddComponent<CoinScreen>().ComingSoonPanel = comingSoon;
        coinsButton.GetComponent<CoinScreen>().Title = title;
        GameObject leader = Item("LeaderButton", -200, -450);
        leader.AddComponent<LeaderScreen>().ComingSoonPanel = comingSoon;
        leader.GetComponent<LeaderScreen>().Title = title;
        GameObject message = Item("MessageButton", 0, -450);
        message.AddComponent<MessageScreen>().ComingSoonPanel = comingSoon;
        message.GetComponent<MessageScreen>().Title = title;
        GameObject shop = Item("ShopButton", 200, -450);
        shop.AddComponent<ShopScreen>().ComingSoonPanel = comingSoon;
        shop.GetComponent<ShopScreen>().Title = title;
        GameObject winLoss = Item("WinLossButton", 400, -450);
        winLoss.AddComponent<WinLossScreen>().ComingSoonPanel = comingSoon;
        winLoss.GetComponent<WinLossScreen>().Title = title;

        GameObject sideMenu = Build.Obj("SideMenu", null, 1535, -89);
        GameObject menuButton = Item("MenuButton", -950, 480);
        menuButton.AddComponent<DrawMenu>().menu = sideMenu;
        GameObject settingsPanel = Panel("SettingsPanel", "Settings", canvas);
        CloseButton("CloseSettings", settingsPanel);
        GameObject settings = Item("SettingsButton", 1535, 0, sideMenu);
        settings.AddComponent<Settings>().SettingsPanel = settingsPanel;
        GameObject howToPlayPanel = Panel("HowToPlayPanel", "How to play", canvas);
        CloseButton("CloseHowToPlay", howToPlayPanel);
        GameObject howToPlay = Item("HowToPlayButton", 1535, -180, sideMenu);
        howToPlay.AddComponent<LearnHowToPlayScript>().HowToPlayPanel = howToPlayPanel;

        // Online items wait for the tutorial and a connection; a panel turns off what lies under it.
        TutorialCheck tutorialCheck = Build.Obj("TutorialCheck").AddComponent<TutorialCheck>();
        tutorialCheck.Arrow = arrow;
        tutorialCheck.gameObjectList = new GameObject[] { chat, leader, message, winLoss };
        sound.AddComponent<ToggleInputUnderNeathDialogue>().gameObjectList = new GameObject[]
        {
            playNow, slideMenu, collectCoins, chat, coinsButton, leader, message, shop, winLoss, menuButton,
            settings, howToPlay, Engine.FindAny("LoginButton"),
        };
    }

    /// <summary>Scene 1: the sign-in screen; a login there moves on to scene 2.</summary>
    public static void Login()
    {
        Build.Obj("ApplicationManager").AddComponent<ApplicationManager>();
        Build.Sprite("LoginBackground", "LoginBackground", 0, 0);
        Build.Obj("Sound").AddComponent<AudioSource>();
        SignIn(0, 0);
    }

    /// <summary>FBholder with its logged-in (avatar, name, invite) and logged-out (login button) parts.</summary>
    static void SignIn(float x, float y)
    {
        GameObject fb = Build.Obj("FBholder");
        GameObject loggedIn = Build.Inactive(Build.Obj("LoggedIn", null, x, y));
        GameObject notLoggedIn = Build.Obj("NotLoggedIn", null, x, y);
        GameObject avatar = Build.Sprite("UserAvatar", "UserAvatar", x, y, loggedIn);
        GameObject userName = Build.TextMesh("UserName", "", x + 150, y, loggedIn);
        GameObject loginButton = Item("LoginButton", x, y, notLoggedIn);
        loginButton.AddComponent<LoginFacebook>().FB = fb;
        FBholder holder = fb.AddComponent<FBholder>();
        holder.UIFBisLoggedIn = loggedIn;
        holder.UIFBNotLoggedIn = notLoggedIn;
        holder.UIFBAvatar = avatar;
        holder.UIFBUserName = userName;
        Build.Button("InviteFriends", loggedIn, holder.InviteFriends, x + 150, y - 80);
    }

    /// <summary>The loading panel with its spinning bar (Spinner).</summary>
    public static GameObject LoadingPanel(GameObject canvas)
    {
        GameObject panel = Build.Inactive(Build.Image("LoadingPanel", "LoadingPanel", canvas));
        Build.Text("LoadingText", "Loading . . .", panel, 0, -100);
        Spinner spinner = panel.AddComponent<Spinner>();
        spinner.LoadingBar = Build.Image("LoadingBar", "LoadingBar", panel).transform;
        Serialized(spinner, "speed", 20f);
        return panel;
    }

    /// <summary>A menu item that takes taps, dims while pressed and clicks (FadeSprite).</summary>
    static GameObject Item(string name, float x, float y, GameObject parent = null)
    {
        GameObject item = Build.Tappable(name, name, x, y, parent);
        item.AddComponent<FadeSprite>();
        return item;
    }

    /// <summary>An inactive dialogue panel drawn above the others when it opens (BringToFront).</summary>
    static GameObject Panel(string name, string text, GameObject canvas)
    {
        GameObject panel = Build.Inactive(Build.Image(name, name, canvas));
        panel.AddComponent<BringToFront>();
        Build.Text(name + "Text", text, panel);
        return panel;
    }

    /// <summary>A close button wired to ClosePanel.Close, which turns the colliders back on, or to CloseOnly.</summary>
    static void CloseButton(string name, GameObject panel, bool colliders = true)
    {
        GameObject button = Build.Button(name, panel, null, 300, 250);
        ClosePanel closePanel = button.AddComponent<ClosePanel>();
        closePanel.Panel = panel;
        button.GetComponent<Button>().onClick.AddPersistentListener(colliders ? closePanel.Close : closePanel.CloseOnly);
    }

    /// <summary>Sets a private serialized field, as the engine does when it loads a scene.</summary>
    public static void Serialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
