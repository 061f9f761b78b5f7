using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// The online table's link to the game server. Seats are local: the player is always seat 1, and
/// server seat s shows as ((s - getPlayerId() + 4) % 4) + 1. Server messages wait in a queue until
/// the table can take them: a deal or the trump until this table has dealt its first round (or holds
/// no cards), a crown or a collection until the trick's last card has landed.
/// </summary>
public class SFSGameController : MonoBehaviour
{
	private SmartFox sfs;
	private Queue<BaseEvent> messages = new Queue<BaseEvent>();
	private MultiPlayerDealer dealer;
	private float lastMoveTime;

	void Start()
	{
		dealer = GameObject.Find("main screen_style_new").GetComponent<MultiPlayerDealer>();
		sfs = SmartFoxConnection.Connection;
		if (sfs == null || sfs.LastJoinedRoom == null)
		{
			Debug.Log("Not in an online game");
			sfs = null;
			return;
		}
		sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		// Sent each time the table loads, Play again included: the server deals when all four are ready.
		Send("ready", SFSObject.NewInstance());
	}

	void OnExtensionResponse(BaseEvent evt)
	{
		messages.Enqueue(evt);
	}

	void Update()
	{
		if (sfs == null)
			return;
		sfs.ProcessEvents();
		while (messages.Count > 0 && CanHandle((string)messages.Peek().Params["cmd"]))
		{
			BaseEvent evt = messages.Dequeue();
			Handle((string)evt.Params["cmd"], (ISFSObject)evt.Params["params"]);
		}

		// userTurnTime is 0 until this table gives the player a turn.
		if (MultiPlayerGameManager.playerTurn == 1 && MultiPlayerGameManager.userTurnTime > 0 && Time.time > MultiPlayerGameManager.userTurnTime)
		{
			MultiPlayerGameManager.userTurnTime = 0;
			GetComponent<MultiplayerTimeUpCardPlay>().PlayCard();
		}
	}

	bool CanHandle(string cmd)
	{
		bool firstRoundDealt = dealer.dealer.CardCount == 32 && (MultiPlayerGameManager.RungSelector == 1 || dealer.SelectingRungPanel.activeSelf);
		if (cmd == "deal")
			return firstRoundDealt || dealer.dealer.CardCount + dealer.player1.CardCount == 0;
		if (cmd == "rung")
			return firstRoundDealt;
		if (cmd == "crown" || cmd == "collect")
			return Time.time > lastMoveTime + 1.5f;
		return true;
	}

	void Handle(string cmd, ISFSObject p)
	{
		Debug.Log("Server: " + cmd + " " + p);
		int seat = Local(p.GetInt("seat"));
		if (cmd == "deal")
		{
			// A deal again clears the table first; the deck goes in a frame later, once the views have
			// let go of the old cards.
			CommonMethod.destroyGame();
			CommonMethod.ChangeMultiPlayer(0);
			MultiPlayerGameManager.showCard = 0;
			MultiPlayerGameManager.RungSelector = Local(p.GetInt("chooser"));
			dealer.BtnDealAgain.SetActive(false);
			dealer.SelectingRungPanel.SetActive(false);
			ModalPanel.Instance().modalPanelObject.SetActive(false);
			string[] names = p.GetUtfStringArray("names");
			for (int i = 1; i <= 4; i++)
			{
				GameObject.Find("Player" + i).GetComponent<PlayerModel>().playerFirstName = names[Server(i) - 1];
			}
			StartCoroutine(PushDeck(p.GetIntArray("deck")));
		}
		else if (cmd == "rung")
		{
			MultiPlayerGameManager.Rung = p.GetUtfString("suit");
			dealer.BtnDealAgain.SetActive(false);
			dealer.SelectRungAndDealRemaining(seat);
		}
		else if (cmd == "turn")
		{
			CommonMethod.ChangeMultiPlayer(seat);
		}
		else if (cmd == "move")
		{
			lastMoveTime = Time.time;
			if (MultiPlayerGameManager.SurRung == string.Empty)
			{
				MultiPlayerGameManager.SurRung = p.GetUtfString("suit");
			}
			// The player's own card is already on the table.
			if (seat != 1)
			{
				GetComponent<MultiplayerOpponentCardPlay>().PlayOpponentCard(seat, p.GetUtfString("suit"), p.GetInt("rank"));
			}
		}
		else if (cmd == "crown")
		{
			CommonMethod.updateCrown(seat);
			MultiPlayerGameManager.SurRung = string.Empty;
			MultiPlayerGameManager.PreviousSeniorPlayer = seat;
		}
		else if (cmd == "collect")
		{
			int[] tricks = p.GetIntArray("tricks");
			MultiPlayerGameManager.tricksPlayer1 = tricks[Server(1) - 1];
			MultiPlayerGameManager.tricksPlayer2 = tricks[Server(2) - 1];
			MultiPlayerGameManager.tricksPlayer3 = tricks[Server(3) - 1];
			MultiPlayerGameManager.tricksPlayer4 = tricks[Server(4) - 1];
			MultiPlayerGameManager.SurRung = string.Empty;
			MultiPlayerGameManager.PreviousSeniorPlayer = 0;
			GameObject.Find("GameManager").GetComponent<MultiPlayerGameManager>().sfsTrickCollection(seat);
		}
		else if (cmd == "score")
		{
			// Team 1 on this table is the player's own team (local seats 1 and 3).
			bool odd = getPlayerId() % 2 != 0;
			MultiPlayerGameManager.scoreTeam1 = odd ? p.GetInt("team1") : p.GetInt("team2");
			MultiPlayerGameManager.scoreTeam2 = odd ? p.GetInt("team2") : p.GetInt("team1");
		}
	}

	IEnumerator PushDeck(int[] deck)
	{
		yield return null;
		foreach (int card in deck)
		{
			dealer.dealer.Push(card);
		}
		// MultiPlayerGameManager reveals the deck card by card; the first round is dealt a second later.
		List<GameObject> deckCards = dealer.dealer.GetComponent<CardStackView>().cardObjectList;
		while (deckCards.Count < 52 || !deckCards[51].GetComponent<SpriteRenderer>().enabled)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);
		dealer.DealCards(MultiPlayerGameManager.RungSelector);
	}

	int Local(int serverSeat)
	{
		return ((serverSeat - getPlayerId() + 4) % 4) + 1;
	}

	int Server(int localSeat)
	{
		return ((localSeat - 1 + getPlayerId() - 1) % 4) + 1;
	}

	void Send(string cmd, ISFSObject parameters)
	{
		if (sfs != null)
		{
			sfs.Send(new ExtensionRequest(cmd, parameters, sfs.LastJoinedRoom));
		}
	}

	public int getPlayerId()
	{
		SmartFox connection = SmartFoxConnection.Connection;
		return connection != null && connection.MySelf != null ? connection.MySelf.PlayerId : 1;
	}

	public void SelectRung(string rung)
	{
		ISFSObject parameters = SFSObject.NewInstance();
		parameters.PutUtfString("suit", rung);
		Send("selectRung", parameters);
	}

	public void sendMove(string cardGroup, int cardRank)
	{
		ISFSObject parameters = SFSObject.NewInstance();
		parameters.PutUtfString("suit", cardGroup);
		parameters.PutInt("rank", cardRank);
		Send("move", parameters);
	}

	public void sendCardConfirmation()
	{
		Send("cardConfirmation", SFSObject.NewInstance());
	}

	public void sendTrickConfirmation()
	{
		Send("trickConfirmation", SFSObject.NewInstance());
	}

	public void sendDistributionConfirmation()
	{
		Send("distributionConfirmation", SFSObject.NewInstance());
	}

	public void dealAgain()
	{
		Send("dealAgain", SFSObject.NewInstance());
	}

	/// <summary>
	/// Stops listening; the player stays in the room, so Play again continues there and Quit leaves it
	/// from the lobby.
	/// </summary>
	public void reset()
	{
		if (sfs != null)
		{
			sfs.RemoveAllEventListeners();
		}
	}
}
