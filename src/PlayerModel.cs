using UnityEngine;

/// <summary>
/// The name and avatar shown for one seat of the online table.
/// </summary>
public class PlayerModel : MonoBehaviour
{
	public string playerFirstName;
	public Sprite playerAvatar;
}
