// The host's scene list: the six scenes in build order, each made in code.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.ClearScenes();
        Engine.AddScene("MenuScene", () => { });
        Engine.AddScene("LoginScene", () => { });
        Engine.AddScene("MenuSceneAfterLogin", () => { });
        Engine.AddScene("MainTableSceneNew", TableScene.Offline);
        Engine.AddScene("TutorialScene", () => { });
        Engine.AddScene("MultiplayerGameScene", () => { });
    }
}
