// The host's table scenes: the menu, sign-in and ad objects that sit on the tables.
using UnityEngine;

public static class TableMenus
{
    /// <summary>Adds them to the table that TableScene has just made.</summary>
    public static void Add()
    {
    }
}
