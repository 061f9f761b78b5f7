/*
 * Shows a room's fill state as an unlocked or locked icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomListItem : MonoBehaviour
{
    public Sprite lockImage;
    public Sprite unLockImage;
    public Text RoomPlayers;
    public Text RoomName;

    public Button button;
    public Text RoomType;
    public Image RoomStatus;

    public int RoomID;

    public void RoomStatusMethod()
    {
        // Three or fewer players shows the unlocked sprite, and four or more the locked one; text
        // that is not a whole number makes int.Parse throw.
        if (int.Parse(RoomPlayers.text) <= 3)
        {
            RoomStatus.sprite = unLockImage;
        }
        else
        {
            RoomStatus.sprite = lockImage;
        }
    }



}
