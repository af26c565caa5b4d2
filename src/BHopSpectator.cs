/*
 * A networked spectator object that follows a randomly chosen player with its camera and shows
 * that player's timer, speed and viewer list, which arrive as RPCs. Start adds the spectator's
 * nickname to the race controller's tilde-separated spectator list and removes it from the player
 * list. Only the locally owned instance turns on its camera and audio and picks a target.
 * nextTarget, scene changes and sendExit notify the followed player's owner through RPC_Connect
 * and RPC_Disconnect. OnDestroy removes the name from the spectator list again.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BHopSpectator : Photon.MonoBehaviour
{
	public string spectatenick;
	public Camera sp_Camera;
	public AudioListener sp_Audio;
	public SpectatorCamera spectator_Camera;
	public GameObject[] tr_playas;
	public Transform target;
	public Transform target_cam;
	public bool isFpv;
	private bool timeGo;
	private float secondsCount;
	private Text secondsText;
	public AdMobManager admob_Manager;
	public Text speedText;
	public Text host_View;
	public Text host_List;
	/// <summary>
	/// Awake subscribes to active-scene changes so the followed player is sent a disconnect when
	/// the scene switches. Destroy, called from OnDestroy, unsubscribes.
	/// </summary>
	private void Awake()
	{
		SceneManager.activeSceneChanged += OnSceneWasChanged;
	}
	void OnSceneWasChanged(Scene sc1, Scene sc2)
	{
		if (target)
		{
			sendDisconnect(target.GetComponent<PhotonView>().owner);
		}
	}
	private void Destroy()
	{
		SceneManager.activeSceneChanged -= OnSceneWasChanged;
	}
	public void Start()
	{
		if (GameObject.Find("viewCanvas/hostViewers"))
		{
			host_View = GameObject.Find("viewCanvas/hostViewers").GetComponent<Text>();
		}
		if (GameObject.Find("viewCanvas/hostVList"))
		{
			host_List = GameObject.Find("viewCanvas/hostVList").GetComponent<Text>();
		}
		spectatenick = photonView.owner.NickName;
		// The local spectator's name goes to the front of the list and remote ones go to the end.
		// The "~" separator is left out while the list is empty, so list "a" plus new name "b"
		// gives "b~a" locally and "a~b" for a remote copy.
		if (gameObject.name == "spectator_local")
		{
			FindObjectOfType<raceController>().curspectators = string.Concat(spectatenick, (FindObjectOfType<raceController>().curspectators.Length <= 0) ? string.Empty : "~", FindObjectOfType<raceController>().curspectators);
		}
		else
		{
			FindObjectOfType<raceController>().curspectators = string.Concat(FindObjectOfType<raceController>().curspectators, (FindObjectOfType<raceController>().curspectators.Length <= 0) ? string.Empty : "~", spectatenick);
		}
		FindObjectOfType<raceController>().curplayers = raceController.RemoveName(FindObjectOfType<raceController>().curplayers, spectatenick);
		// Remote copies keep their camera and audio off, so only the owner's view is rendered and
		// heard.
		if (photonView.isMine)
		{
			sp_Camera.enabled = true;
			sp_Audio.enabled = true;
			nextTarget();
		}
		else
		{
			sp_Camera.enabled = false;
			sp_Audio.enabled = false;
		}
		if (GameObject.Find("viewCanvas/SecondsText"))
		{
			secondsText = GameObject.Find("viewCanvas/SecondsText").GetComponent<Text>();
			secondsText.text = "0.00 s";
		}
		if (GameObject.Find("viewCanvas/SpeedText"))
		{
			speedText = GameObject.Find("viewCanvas/SpeedText").GetComponent<Text>();
			speedText.text = "Speed: 0.00";
		}
	}
	private void Update()
	{
		// The counter runs locally only between RPC_TimeStart and RPC_TimeStop. Each of those RPCs
		// resets it to the value the followed player sent, which corrects local drift on every
		// start and stop.
		if (timeGo && photonView.isMine && secondsText)
		{
			secondsCount += Time.deltaTime;
			secondsText.text = Math.Round(secondsCount, 2) + " s";
		}
	}
	public void nextTarget()
	{
		if (photonView.isMine)
		{
			// The previous target is told to drop this spectator before a new one is chosen. If
			// there are no objects tagged Player, the old target field stays set.
			if (target)
			{
				sendDisconnect(target.GetComponent<PhotonView>().owner);
			}
			tr_playas = GameObject.FindGameObjectsWithTag("Player");
			if (tr_playas.Length > 0)
			{
				target = tr_playas[UnityEngine.Random.Range(0, tr_playas.Length)].transform;
				target_cam = target.Find("FirstPersonCharacter").transform;
				spectator_Camera.target = target;
				sendConnect(target.GetComponent<PhotonView>().owner);
				print(target.GetComponent<PhotonView>().owner.NickName);
			}
		}
	}
	public void changeView()
	{
		if (photonView.isMine)
		{
			isFpv = !isFpv;
		}
	}
	private void LateUpdate()
	{
		// In first-person mode the camera copies the target's FirstPersonCharacter child in
		// LateUpdate, after that child has moved this frame. Otherwise SpectatorCamera handles
		// placement through its target field.
		if (isFpv && target_cam)
		{
			sp_Camera.transform.position = target_cam.position;
			sp_Camera.transform.rotation = target_cam.rotation;
		}
	}
	public void sendConnect(PhotonPlayer pl)
	{
		if (photonView.isMine)
		{
			// The RPC is called through the target's PhotonView and sent only to the given player.
			// It carries this spectator's nickname and view ID as arguments.
			target.GetComponent<PhotonView>().RPC("RPC_Connect", pl, photonView.owner.NickName, photonView.viewID);
		}
	}
	public void sendDisconnect(PhotonPlayer pl)
	{
		if (photonView.isMine)
		{
			target.GetComponent<PhotonView>().RPC("RPC_Disconnect", pl, photonView.owner.NickName, photonView.viewID);
		}
	}
	public void sendExit()
	{
		if (target)
		{
			sendDisconnect(target.GetComponent<PhotonView>().owner);
		}
	}
	private void OnDestroy()
	{
		Destroy();
		if (FindObjectOfType<raceController>() != null)
		{
			FindObjectOfType<raceController>().curspectators = raceController.RemoveName(FindObjectOfType<raceController>().curspectators, spectatenick);
		}
	}
	/// <summary>
	/// The RPCs below take effect only on the owner's instance, and only while spectator viewing is
	/// on.
	/// </summary>
	[PunRPC]
	private void RPC_SyncSpeed(float t)
	{
		if (Globals.isMP_SpectatorView && photonView.isMine)
		{
			speedText.text = "Speed: " + t.ToString("F");
		}
	}
	[PunRPC]
	private void RPC_TimeStart(float t)
	{
		if (Globals.isMP_SpectatorView && photonView.isMine)
		{
			timeGo = true;
			secondsCount = t;
		}
	}
	[PunRPC]
	private void RPC_TimeStop(float t)
	{
		if (Globals.isMP_SpectatorView && photonView.isMine)
		{
			timeGo = false;
			secondsCount = t;
		}
	}
	[PunRPC]
	private void RPC_WantForShow()
	{
		if (Globals.isMP_SpectatorView && photonView.isMine)
		{
			admob_Manager.GameOver();
		}
	}
	[PunRPC]
	private void RPC_PListSync(int pcount, string[] pllist)
	{
		// The viewer count and names are shown only outside races. For example, pllist "a","b"
		// becomes "a\nb\n".
		if (Globals.isMP_SpectatorView && photonView.isMine && !Globals.isRace)
		{
			host_View.text = "Spectators: " + pcount;
			string list = string.Empty;
			foreach (string nick in pllist)
			{
				list = list + nick + "\n";
			}
			host_List.text = list;
		}
	}
}
