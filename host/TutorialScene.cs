// The host's tutorial scene 4: the offline table with the finger, the glows and the play-now panel.
using UnityEngine;

/// <summary>
/// Builds the offline table, then adds the tutorial's hint objects: a finger with its press sprite,
/// the glows and the drag finger, each passed through Build.Inactive. It also adds a play-now panel
/// under the Canvas, with text and a button wired to StartTutorial.PlayNow. The objects are then
/// handed to the CardPlay on the object found as "Card" and the DebugDealer on "main
/// screen_style_new".
/// </summary>
public static class TutorialScene
{
    public static void Tutorial()
    {
        TableScene.Offline();
        GameObject finger = Build.Inactive(Build.Obj("finger", null, -692, -450));
        GameObject pressFinger = Build.Sprite("PressFinger", "PressFinger", -692, -450, finger);
        GameObject cardStackGlow = Build.Inactive(Build.Sprite("CardStackGlow", "CardStackGlow", 0, -630));
        GameObject dragFinger = Build.Inactive(Build.Sprite("DragFinger", "DragFinger", 0, -350));
        GameObject cardGlow = Build.Inactive(Build.Sprite("CardGlow", "CardGlow", 0, -530));

        // The play-now panel and the loading panel both hang under this one Canvas.
        GameObject canvas = Engine.FindAny("Canvas");
        GameObject playNowPanel = Build.Inactive(Build.Image("PlayNowPanel", "PlayNowPanel", canvas));
        Build.Text("PlayNowText", "Well played! Now play a real game", playNowPanel);
        StartTutorial startTutorial = playNowPanel.AddComponent<StartTutorial>();
        startTutorial.LoadingPanel = MenuScenes.LoadingPanel(canvas);
        startTutorial.TutorialPanel = playNowPanel;
        Build.Button("PlayNow", playNowPanel, startTutorial.PlayNow, 0, -200);

        CardPlay cardPlay = Engine.FindAny("Card").GetComponent<CardPlay>();
        cardPlay.PressFinger = pressFinger;
        cardPlay.DragFinger = dragFinger;
        cardPlay.CardGlow = cardGlow;
        // cardStackGlow goes to both CardPlay and DebugDealer as the same object, so a change
        // either makes to it is what the other sees.
        cardPlay.CardStackGlow = cardStackGlow;
        cardPlay.PlayNowPanel = playNowPanel;
        DebugDealer debugDealer = Engine.FindAny("main screen_style_new").GetComponent<DebugDealer>();
        debugDealer.finger = finger;
        debugDealer.CardStackGlow = cardStackGlow;
    }
}
