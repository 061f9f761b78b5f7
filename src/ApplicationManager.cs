using UnityEngine;
using System;

/// <summary>
/// Made on the first scene and kept across scenes; holds the signed-in player's name and picture.
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
	public static Sprite userProfilePicture;
	public static string userProfileName = string.Empty;

	public override void Awake()
	{
		base.Awake();
		// CollectCoinButton counts down from this time, so it must exist from the first start.
		if (!PlayerPrefs.HasKey("CoinCollectionTime"))
		{
			PlayerPrefs.SetString("CoinCollectionTime", DateTime.Now.ToBinary().ToString());
		}
	}
}
