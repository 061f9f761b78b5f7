// The host's scene list: the six scenes in build order, each made in code.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.ClearScenes();
        Engine.AddScene("MenuScene", MenuScenes.Menu);
        Engine.AddScene("LoginScene", MenuScenes.Login);
        Engine.AddScene("MenuSceneAfterLogin", MenuScenes.Menu);
        Engine.AddScene("MainTableSceneNew", TableScene.Offline);
        Engine.AddScene("TutorialScene", TutorialScene.Tutorial);
        Engine.AddScene("MultiplayerGameScene", OnlineScene.Online);
    }
}
