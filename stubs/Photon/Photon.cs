// Plain stand-in for Photon PUN (the game's server is not rebuilt): one process plays every client, and an RPC runs at once on the receiving player's side.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public enum PhotonTargets
{
	All,
	Others
}

public class PhotonPlayer
{
	public string NickName;
	public PhotonPlayer(string nickName)
	{
		NickName = nickName;
	}
}

public static class PhotonNetwork
{
	// The client whose side the code runs on.
	public static PhotonPlayer player = new PhotonPlayer("player");
	public static PhotonPlayer[] playerList = { player };
	// A player joins the room: every behaviour hears OnPhotonPlayerConnected.
	public static void AddPlayer(PhotonPlayer newPlayer)
	{
		playerList = new List<PhotonPlayer>(playerList) { newPlayer }.ToArray();
		foreach (GameObject go in GameObject.all.ToArray())
		{
			go.SendMessage("OnPhotonPlayerConnected", newPlayer);
		}
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public PhotonPlayer owner;
	public int viewID;
	public bool isMine => owner == PhotonNetwork.player;
	public static PhotonView Find(int viewID)
	{
		foreach (PhotonView v in GameObject.Live<PhotonView>())
		{
			if (v.viewID == viewID)
			{
				return v;
			}
		}
		return null;
	}
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		PhotonPlayer local = PhotonNetwork.player;
		PhotonNetwork.player = targetPlayer;
		try
		{
			foreach (Component b in gameObject.components.ToArray())
			{
				MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (m != null && m.IsDefined(typeof(PunRPC)))
				{
					m.Invoke(b, parameters);
				}
			}
		}
		finally
		{
			PhotonNetwork.player = local;
		}
	}
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (PhotonPlayer p in PhotonNetwork.playerList)
		{
			if (target == PhotonTargets.All || p != PhotonNetwork.player)
			{
				RPC(methodName, p, parameters);
			}
		}
	}
}
