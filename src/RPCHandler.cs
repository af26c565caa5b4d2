/*
 * Keeps the spectators of this player in two parallel lists, nick and view ID at the same index,
 * and forwards the player's timer, speed and ad request to each of them by RPC. RPC_Connect and
 * RPC_Disconnect change the lists and then send every spectator the new count and names.
 */
using System.Collections.Generic;
using UnityEngine;

public class RPCHandler : Photon.MonoBehaviour
{
	public List<string> spectators_nick = new List<string>();
	public List<int> spectators_view = new List<int>();
	[PunRPC]
	private void RPC_Connect(string nick, int viewID)
	{
		spectators_nick.Add(nick);
		spectators_view.Add(viewID);
		sendToSpectators("RPC_PListSync", spectators_nick.Count, spectators_nick.ToArray());
	}
	[PunRPC]
	private void RPC_Disconnect(string nick, int viewID)
	{
		int index = spectators_view.IndexOf(viewID);
		if (index >= 0)
		{
			spectators_nick.RemoveAt(index);
			spectators_view.RemoveAt(index);
		}
		sendToSpectators("RPC_PListSync", spectators_nick.Count, spectators_nick.ToArray());
	}
	public void TimeStart(float t)
	{
		if (Globals.status_last == 1)
			sendToSpectators("RPC_TimeStart", t);
	}
	public void TimeStop(float t)
	{
		sendToSpectators("RPC_TimeStop", t);
	}
	public void SyncSpeed(float speed)
	{
		sendToSpectators("RPC_SyncSpeed", speed);
	}
	public void WantForShow()
	{
		sendToSpectators("RPC_WantForShow");
	}
	private void sendToSpectators(string method, params object[] args)
	{
		// Walks a copy of the view IDs, skips any ID with no live view, and sends each call only
		// to that view's owner.
		foreach (int viewID in spectators_view.ToArray())
		{
			PhotonView view = PhotonView.Find(viewID);
			if (view)
			{
				view.RPC(method, view.owner, args);
			}
		}
	}
}
