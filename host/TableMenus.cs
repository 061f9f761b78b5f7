// The host's table scenes: the menu, sign-in and ad objects that sit on the tables.
using UnityEngine;

public static class TableMenus
{
    /// <summary>Adds them to the table that TableScene has just made.</summary>
    public static void Add()
    {
        GameObject sound = Build.Obj("Sound");
        sound.AddComponent<AudioSource>();

        // The signed-in player's name and picture on seat 1.
        FBholder holder = Build.Obj("FBholder").AddComponent<FBholder>();
        holder.UIFBAvatar = holder.UIFBisLoggedIn = Engine.FindAny("AvatarPlayer1");
        holder.UIFBUserName = Engine.FindAny("UserNamePlayer1");
        holder.UIFBNotLoggedIn = Build.Inactive(Build.Obj("NotLoggedIn"));

        Build.Obj("InterstialAd").AddComponent<InterstialAdScript>();

        // The pause menu: its icon slides the panel in and stops the game, Resume slides it out.
        GameObject menuPanel = Build.Image("MenuPanel", "MenuPanel", Engine.FindAny("Canvas"), -1500, 0);
        menuPanel.AddComponent<Animator>();
        GameObject menuIcon = Build.Tappable("MenuIcon", "MenuIcon", -950, 480);
        menuIcon.AddComponent<FadeSprite>();
        MenuScript menuScript = menuIcon.AddComponent<MenuScript>();
        menuScript.MenuPanel = menuPanel;
        Build.Button("Resume", menuPanel, menuScript.Close, -1500, 0);
        sound.AddComponent<ToggleInputUnderNeathDialogue>().gameObjectList = new GameObject[] { menuIcon };
    }
}
