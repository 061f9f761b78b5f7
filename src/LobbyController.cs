using UnityEngine;

/// <summary>
/// The lobby's link to the game server.
/// </summary>
public class LobbyController : MonoBehaviour
{
	public void populateGamesList()
	{
	}

	public void reset()
	{
		MultiPlayerGameManager.reInitialize();
	}
}
