using UnityEngine;

/// <summary>
/// The online table's link to the game server.
/// </summary>
public class SFSGameController : MonoBehaviour
{
	public int getPlayerId()
	{
		return 1;
	}

	public void SelectRung(string rung)
	{
	}

	public void sendMove(string cardGroup, int cardRank)
	{
	}

	public void sendCardConfirmation()
	{
	}

	public void sendTrickConfirmation()
	{
	}

	public void sendDistributionConfirmation()
	{
	}

	public void dealAgain()
	{
	}

	public void reset()
	{
	}
}
