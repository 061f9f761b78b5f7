// Test helper: starts a scene of host/ on a fresh engine with its own prefs file and seed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Loads a scene as host/ does, after the game's own reset of a finished offline game.</summary>
    public static void Start(int scene, int seed = 1, int rungSelector = 1)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "cardgame-tests-" + Environment.ProcessId + ".txt");
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        PlayerPrefs.Reload();
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1;

        // What WinningFunc.Quit and StartGame.StartGameLevel put back before a new table.
        GameManager.playerTurn = 1;
        GameManager.showCard = 0;
        GameManager.previousPlayerTurn = 0;
        GameManager.isCollectingTrick = false;
        GameManager.isPlayerChangeable = false;
        GameManager.inputBool = false;
        GameManager.playAgain = false;
        GameManager.collectTrick = false;
        GameManager.MessageDisplayTime = 0;
        GameManager.scoreTeam1 = GameManager.scoreTeam2 = 0;
        GameManager.tricksPlayer1 = GameManager.tricksPlayer2 = GameManager.tricksPlayer3 = GameManager.tricksPlayer4 = 0;
        GameManager.character1 = GameManager.character2 = GameManager.character3 = 6;
        GameManager.GameFinished = false;
        GameManager.RungSelector = rungSelector;
        GameManager.Rung = string.Empty;
        GameManager.SurRung = string.Empty;
        GameManager.PreviousSeniorPlayer = GameManager.CurrentSeniorPlayer = GameManager.SeniorPlayer = 0;
        GameManager.SeniorObject = null;
        GameLogic.AllowCardPlay = true;

        // A new start has nobody signed in and no ad shown.
        Facebook.Unity.FB.LogOut();
        GameManager.FBLogin = 0;
        GameManager.userProfilePicture = ApplicationManager.userProfilePicture = null;
        GameManager.userProfileName = ApplicationManager.userProfileName = string.Empty;
        GoogleMobileAds.Api.InterstitialAd.ShowCount = 0;

        Engine.LoadScene(scene);
    }

    public static void Wait(float seconds)
    {
        Engine.Wait(seconds);
    }

    public static string Tap(string name)
    {
        string result = Engine.Tap(name);
        Assert.Equal("tapped " + name, result);
        return result;
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Engine.FindAny(name).GetComponent<T>();
    }

    public static GameObject[] MyCards()
    {
        return Get<CardStackView>("Player1").cardObjectList.Where(card => card != null).ToArray();
    }

    static bool MyTurn()
    {
        return GameManager.playerTurn == 1 && GameManager.inputBool && !GameManager.isCollectingTrick
            && Get<CardStackView>("CurrentTrickViewer").cardObjectList.Count < 4 && GameLogic.AllowCardPlay;
    }

    /// <summary>Plays seat 1 a card of the led suit when there is one, two taps each, until stop is true on its turn or the hand ends.</summary>
    public static bool PlayUntil(Func<bool> stop)
    {
        for (int step = 0; step < 600 && !GameManager.GameFinished; step++)
        {
            if (MyTurn())
            {
                if (stop())
                    return true;
                GameObject[] led = MyCards().Where(c => c.GetComponent<CardModel>().cardGroup == GameManager.SurRung).ToArray();
                GameObject card = led.Length > 0 ? led[0] : MyCards()[0];
                Tap(card.name);
                Tap(card.name);
            }
            Wait(0.25f);
        }
        return false;
    }
}
