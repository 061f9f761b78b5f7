/*
 * Drives the offline scenes and checks what the player sees and what is stored in PlayerPrefs: the
 * menu (scene 0), the sign-in screen (scene 1), the table (scene 3) and the tutorial table (scene
 * 4). Each test begins with Play.Start, directly or through Menu. Play.Start deletes the prefs
 * file and resets the engine and the static game state, so no test inherits coins, the FirstRun
 * flag or a login. Play.Tap fails the test unless the engine reports the tap as taken. Game time
 * passes only inside Play.Wait, Play.PlayUntil or Engine.Frame.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string FirstName
    {
        // Expected display name after a login: the FB_FIRST_NAME environment variable, or "Player"
        // when it is unset.
        get { return Environment.GetEnvironmentVariable("FB_FIRST_NAME") ?? "Player"; }
    }

    static bool Collider(string name)
    {
        // Reads whether the named object's BoxCollider2D is enabled; the tests use this to see
        // which buttons an open panel has blocked.
        return Engine.FindAny(name).GetComponent<BoxCollider2D>().enabled;
    }

    static string Text(string name)
    {
        GameObject obj = Engine.FindAny(name);
        // Takes the uGUI Text when the object has one and otherwise the TextMesh, so one helper
        // reads both canvas labels and world-space labels.
        return obj.GetComponent<Text>() != null ? obj.GetComponent<Text>().text : obj.GetComponent<TextMesh>().text;
    }

    static string State(string name)
    {
        // Returns the Animator's playedState string, which the escape and table-menu tests compare
        // with state names.
        return Play.Get<Animator>(name).playedState;
    }

    /// <summary>The menu after its first frame, with the tutorial done and, if asked, online.</summary>
    static void Menu(bool tutorialDone, bool online = false)
    {
        // Play.Start wipes the prefs, so without the keys below the menu behaves as a first run
        // with no internet status.
        Play.Start(0);
        // The keys are written after the scene has loaded but before any game time passes, so the
        // 0.1 s wait is the first time the menu can see them.
        if (tutorialDone)
            PlayerPrefs.SetInt("FirstRun", 1);
        if (online)
            PlayerPrefs.SetString("InternetStatus", "Online");
        Play.Wait(0.1f);
    }

    /// <summary>Plays a card of the led suit when there is one, two taps each, until the hand ends.</summary>
    static void PlayHand()
    {
        // Waits for the first round, taps Hearts, then waits again. Because the stop function
        // never returns true, PlayUntil keeps playing until GameFinished or its 600-step limit.
        // The last 3 s let the end screen settle.
        Play.Wait(8);
        Play.Tap("Hearts");
        Play.Wait(8);
        Play.PlayUntil(() => false);
        Play.Wait(3);
    }

    [Fact]
    public void FirstPlayNowOpensTheTutorialPanelAndLaterLoadsTheTable()
    {
        // With no FirstRun key, playNow opens TutorialPanel and the game stays on scene 0.
        Menu(tutorialDone: false);
        Play.Tap("playNow");
        Play.Wait(0.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Play.Find("TutorialPanel").activeSelf);

        // Once FirstRun is set, the same button loads scene 3. The GetInt default of 500 makes the
        // check pass whether the key is absent or still holds 500, so playNow must not take coins.
        PlayerPrefs.SetInt("FirstRun", 1);
        Play.Tap("playNow");
        Play.Wait(0.1f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(500, PlayerPrefs.GetInt("AvailableCoins", 500));
    }

    [Fact]
    public void EntryFeesTake25_50And100CoinsAndLoadTheTable()
    {
        // Each button is paired with the balance it should leave from 500: 500 − 25 = 475, 500 −
        // 50 = 450, 500 − 100 = 400. Menu runs inside the loop so every button starts again from a
        // fresh 500.
        foreach (var (button, coins) in new[] { ("PlayWithBeginners", 475), ("PlayWithExperts", 450), ("PlayWithGamblers", 400) })
        {
            Menu(tutorialDone: false);
            Assert.Equal("500", Text("AvailableCoins"));
            Play.Tap(button);
            Play.Wait(0.1f);
            Assert.Equal(3, Application.loadedLevel);
            Assert.Equal(coins, PlayerPrefs.GetInt("AvailableCoins"));
        }
    }

    [Fact]
    public void TutorialLeadsTheFirstPlayThenPlayNowLoadsTheTable()
    {
        Menu(tutorialDone: false);
        Play.Tap("playNow");
        Play.Tap("StartTutorial");
        Play.Wait(0.1f);
        // StartTutorial loads scene 4 rather than the normal table.
        Assert.Equal(4, Application.loadedLevel);
        Play.Wait(8);
        Play.Tap("Hearts");
        Play.Wait(10);
        Assert.NotNull(Play.Find("PressFinger"));
        Assert.NotNull(Play.Find("CardStackGlow"));

        // First card object of Player1's hand. The first tap raises it and brings up the drag
        // hints; the second tap plays it.
        string card = Play.Get<CardStackView>("Player1").cardObjectList[0].name;
        Play.Tap(card);
        Assert.NotNull(Play.Find("DragFinger"));
        Assert.NotNull(Play.Find("CardGlow"));
        // FirstRun is written only when the first card is played, not when the tutorial opens.
        Assert.False(PlayerPrefs.HasKey("FirstRun"));
        Play.Tap(card);
        Assert.Null(Play.Find("DragFinger"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstRun"));
        Play.Wait(3);
        // The tutorial table has its own PlayNow button, with a capital P, that leads to scene 3.
        Play.Tap("PlayNow");
        Play.Wait(0.1f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void CoinsShowAndTheCollectButtonCountsDownAndOpensFreeCoins()
    {
        Menu(tutorialDone: false);
        Assert.Equal("500", Text("AvailableCoins"));
        // Fresh prefs leave the timer counting down and the button showing the unavailable sprite.
        Assert.StartsWith("Collect in: ", Text("CollectTimer"));
        Assert.Equal("CoinNotAvailable", Play.Get<Image>("CollectCoins").sprite.name);

        Play.Tap("CollectCoins");
        // Tapping before the coins are ready still opens FreeCoinsPanel, and the playNow collider
        // under it is disabled.
        Assert.True(Play.Find("FreeCoinsPanel").activeSelf);
        Assert.False(Collider("playNow"));
    }

    [Fact]
    public void AnHourAfterTheLastCollectionTheCollectSpriteShows()
    {
        Menu(tutorialDone: false);
        // Stores the last collection as a DateTime.ToBinary string from 61 minutes ago, one minute
        // past the hour. The short wait lets the menu re-read it, after which the sprite switches
        // and the timer text is empty.
        PlayerPrefs.SetString("CoinCollectionTime", DateTime.Now.AddMinutes(-61).ToBinary().ToString());
        Play.Wait(0.1f);
        Assert.Equal("CoinCollect", Play.Get<Image>("CollectCoins").sprite.name);
        Assert.Equal("", Text("CollectTimer"));
    }

    [Fact]
    public void EachPanelOpensWithItsTitleAndClosesWithTheCollidersUnderItBack()
    {
        // Online with the tutorial done, so the side items are tappable (compare the test that
        // calls Menu(tutorialDone: false, online: true)).
        Menu(tutorialDone: true, online: true);
        // Six buttons share ComingSoonPanel and differ only in ComingSoonTitle. Settings and
        // HowToPlay have panels of their own, and their null title skips the title check.
        foreach (var (button, panel, title) in new[]
        {
            ("ChatButton", "ComingSoonPanel", "Chat"), ("CoinsButton", "ComingSoonPanel", "Coins"),
            ("LeaderButton", "ComingSoonPanel", "Leader"), ("MessageButton", "ComingSoonPanel", "Message"),
            ("ShopButton", "ComingSoonPanel", "Shop"), ("WinLossButton", "ComingSoonPanel", "Win/Loss"),
            ("SettingsButton", "SettingsPanel", null), ("HowToPlayButton", "HowToPlayPanel", null),
        })
        {
            Play.Tap(button);
            Assert.True(Play.Find(panel).activeSelf);
            if (title != null)
                Assert.Equal(title, Text("ComingSoonTitle"));
            Assert.False(Collider("playNow"));
            // While its panel is open, the tapped button's own collider is switched off as well as
            // playNow's.
            Assert.False(Collider(button));

            // Closes the panel through the ClosePanel component under it, tapped by object name.
            // Play.Find uses GameObject.Find, which returns only active objects, so null means the
            // panel is inactive or gone.
            Play.Tap(Play.Find(panel).GetComponentInChildren<ClosePanel>().name);
            Assert.Null(Play.Find(panel));
            Assert.True(Collider("playNow"));
        }
    }

    [Fact]
    public void ClosingTheTutorialPanelLeavesTheCollidersAsTheyAre()
    {
        Menu(tutorialDone: false);
        Play.Tap("playNow");
        Play.Tap("ShopButton");
        Play.Tap("CloseTutorialPanel");
        Assert.Null(Play.Find("TutorialPanel"));
        Assert.False(Collider("playNow"));
    }

    [Fact]
    public void EscapeSlidesTheMenuInAndOutAndTheSideMenuSlides()
    {
        Menu(tutorialDone: false);
        // The first Escape enables EntryFeePanel's animator and plays the slide-in state; the
        // second Escape plays "EntryFeePanelSlideIn 0".
        Engine.Key(KeyCode.Escape);
        Play.Wait(0.1f);
        Assert.True(Play.Get<Animator>("EntryFeePanel").enabled);
        Assert.Equal("EntryFeePanelSlideIn", State("EntryFeePanel"));
        Engine.Key(KeyCode.Escape);
        Play.Wait(0.1f);
        Assert.Equal("EntryFeePanelSlideIn 0", State("EntryFeePanel"));

        Play.Tap("MenuButton");
        Play.Wait(2);
        // Precision 0 compares the side menu's x with -344 after rounding to a whole number.
        Assert.Equal(-344, Play.Find("SideMenu").transform.position.x, 0);
        // A second tap during the slide out turns it back in.
        Play.Tap("MenuButton");
        Play.Wait(0.1f);
        Play.Tap("MenuButton");
        Play.Wait(2);
        Assert.Equal(-344, Play.Find("SideMenu").transform.position.x, 0);
    }

    [Fact]
    public void TheTableMenuPausesTheGameUntilItIsClosed()
    {
        // Loads the table scene directly, without the menu.
        Play.Start(3);
        Play.Wait(0.1f);
        Play.Tap("MenuIcon");
        Assert.Equal("MenuAnimation 0", State("MenuPanel"));
        // A timeScale of 0 pauses the game, and the deck collider is off while the menu panel is
        // shown.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Collider("DeckImage"));

        Play.Tap("Resume");
        Assert.Equal("MenuAnimation", State("MenuPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Collider("DeckImage"));
    }

    [Fact]
    public void BeforeTheTutorialTheCheckGreysItsItemsAndShowsTheArrow()
    {
        // Online but with no FirstRun key, so the side items stay locked.
        Menu(tutorialDone: false, online: true);
        Assert.NotNull(Play.Find("Arrow"));
        Assert.False(Collider("WinLossButton"));
        // A red channel of 0.5 is the greyed tint; the unlocked case expects 1.
        Assert.Equal(0.5f, Play.Get<SpriteRenderer>("WinLossButton").material.color.r);
        // Calls Engine.Tap directly, because Play.Tap would fail on any answer other than "tapped
        // ChatButton"; this string is what the engine returns for the disabled button.
        Assert.Equal("not tappable: ChatButton", Engine.Tap("ChatButton"));
    }

    [Fact]
    public void AfterTheTutorialAndOnlineTheItemsWork()
    {
        Menu(tutorialDone: true, online: true);
        Assert.Null(Play.Find("Arrow"));
        Assert.True(Collider("WinLossButton"));
        Assert.Equal(1f, Play.Get<SpriteRenderer>("WinLossButton").material.color.r);
    }

    [Fact]
    public void ALoginOnTheSignInScreenMovesOnAndTheNameComesBackOnTheTable()
    {
        // Scene 1 is the sign-in screen; a login there moves on to scene 2.
        Play.Start(1);
        Play.Wait(0.1f);
        Play.Tap("LoginButton");
        Play.Wait(0.1f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(FirstName, Text("UserName"));
        Assert.Null(Play.Find("LoginButton"));
        // Counts app requests before the invite so the check can expect exactly one more.
        int requests = FB.AppRequests.Count;
        Play.Tap("InviteFriends");
        Assert.Equal(requests + 1, FB.AppRequests.Count);

        // Setting FirstRun lets playNow skip the tutorial. The table must then show the same name
        // and the very same sprite object, which is why Assert.Same is used.
        PlayerPrefs.SetInt("FirstRun", 1);
        Play.Tap("playNow");
        Play.Wait(0.1f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(FirstName, Text("UserNamePlayer1"));
        Assert.Same(ApplicationManager.userProfilePicture, Play.Get<SpriteRenderer>("AvatarPlayer1").sprite);
    }

    [Fact]
    public void LoggedOutTheMenuShowsTheLoginAndALoginThereStaysOnTheMenu()
    {
        Menu(tutorialDone: false);
        // With nobody signed in, the menu has no UserName object.
        Assert.Null(Play.Find("UserName"));
        Play.Tap("LoginButton");
        Play.Wait(0.1f);
        // A login from the menu keeps scene 0 and fills in the name and the avatar sprite in
        // place.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(FirstName, Text("UserName"));
        Assert.Equal("picture of " + FirstName, Play.Get<SpriteRenderer>("UserAvatar").sprite.name);
    }

    [Fact]
    public void ButtonsClickAndUntintPanelsComeToTheFrontAndTheLoadingBarSpins()
    {
        Menu(tutorialDone: false);
        Play.Tap("ShopButton");
        // Tapping a button plays the Sound source and leaves the button's tint white.
        Assert.True(Play.Get<AudioSource>("Sound").isPlaying);
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("ShopButton").material.color);
        Transform canvas = Play.Find("Canvas").transform;
        // uGUI draws the last child of a canvas on top, so the opened panel must now be the last
        // child.
        Assert.Equal("ComingSoonPanel", canvas.GetChild(canvas.childCount - 1).name);

        Play.Tap("CloseComingSoon");
        Play.Tap("playNow");
        Play.Tap("StartTutorial");
        Image bar = Play.Get<Image>("LoadingBar");
        // One frame after StartTutorial, the loading bar must be part filled, neither empty nor
        // full.
        Engine.Frame();
        Assert.True(bar.fillAmount > 0 && bar.fillAmount < 1);
    }

    [Fact]
    public void AFinishedHandShowsTheAdOnceWithTheSignedInPlayerAndQuitGoesToTheMenu()
    {
        // Same sign-in path as the login test, then a full hand on the table.
        Play.Start(1);
        Play.Wait(0.1f);
        Play.Tap("LoginButton");
        Play.Wait(0.1f);
        PlayerPrefs.SetInt("FirstRun", 1);
        Play.Tap("playNow");
        Play.Wait(0.1f);
        PlayHand();

        Assert.True(GameManager.GameFinished);
        // Play.Start sets ShowCount to 0, so 1 means the interstitial was shown exactly once for
        // the hand.
        Assert.Equal(1, InterstitialAd.ShowCount);
        Assert.Equal(FirstName, Text("NamePlayer1"));
        Assert.Same(ApplicationManager.userProfilePicture, Play.Get<Image>("ImageProfile1").sprite);

        Play.Tap("Quit");
        Play.Wait(0.1f);
        Assert.Equal(0, Application.loadedLevel);
        // Quit returns to scene 0 with both team scores cleared and the login still shown.
        Assert.Equal(0, GameManager.scoreTeam1 + GameManager.scoreTeam2);
        Assert.Equal(FirstName, Text("UserName"));
    }
}
