// Does Unity's part for one level: builds the scene's objects as the scene file would hold them, then plays its frames.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
	/// <summary>
	/// Length in seconds of every frame that Play runs; Play divides a duration by it, so 0.5 s
	/// becomes 25 frames and 0.2 s becomes 10.
	/// </summary>
	public const float FrameTime = 0.02f;

	/// <summary>
	/// Makes the named object under parent and only then applies active, so passing false leaves it
	/// hidden under its parent from the start, as the screens and panels below are.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A child object carrying one new component T, returned so the caller can assign it to a field
	/// in the same expression.
	/// </summary>
	public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Child(parent, name, active).AddComponent<T>();

	// The objects of a level scene, with the player playa_local (this client's unless another owner is given); returns its controller.
	public static BHopController Build(string scene, int buildIndex, PhotonPlayer owner = null)
	{
		SceneManager.LoadScene(scene, buildIndex);
		new GameObject("Globals").AddComponent<Globals>();
		GameObject root = new GameObject("scene");
		GameObject chat = new GameObject("CanvasChat");
		chat.AddComponent<ChatNewGui>().chatPanel = Child(chat, "chatPanel", false);
		Add<raceController>(root, "raceController");
		// The sheet is read from Data/sheet.csv under the program's base directory;
		// File.ReadAllText throws when that file is missing, so Build stops before the player
		// exists.
		Add<ExcelParser>(root, "ExcelParser").sheet = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "sheet.csv")));
		Add<obmanka>(root, "obmanka").cheatPanel = Child(root, "cheatPanel", false);
		GameObject tp = Child(root, "teleport");
		// Hit passes on this tag and collider; the destination set below lies at z = 100, where
		// the run test expects the player after the teleport (99.5 to 100.5).
		tp.tag = "Teleport";
		tp.AddComponent<CapsuleCollider>();
		Transform destination = Child(root, "teleportDestination").transform;
		destination.position = new Vector3(0f, 0f, 100f);
		tp.AddComponent<tpHandler>().dest_point = destination;
		GameObject finish = Child(root, "finish");
		finish.tag = "Finish";
		finish.AddComponent<CapsuleCollider>();

		// The HUD texts are only created and named here; Build assigns none of them to the
		// controller's fields.
		GameObject hud = new GameObject("gameCanvas");
		Add<Text>(hud, "SecondsText");
		Add<Text>(hud, "SpeedText");
		Child(hud, "hitSplash");

		GameObject playa = new GameObject("playa_local");
		playa.tag = "Player";
		PhotonView view = playa.AddComponent<PhotonView>();
		// Without an owner the view belongs to this client's PhotonNetwork.player; the spectating
		// test passes a separate host player instead.
		view.owner = owner ?? PhotonNetwork.player;
		// The tests give their other views 1002 and 2001 to 2003, so every view ID stays distinct.
		view.viewID = 1001;
		playa.AddComponent<CapsuleCollider>();
		RPCHandler rpc = playa.AddComponent<RPCHandler>();
		BHopController c = playa.AddComponent<BHopController>();
		// Both a CharacterController and a Rigidbody are attached, so the controller can move
		// either way, as the surf test shows on a ramp.
		c.player = playa.AddComponent<CharacterController>();
		c.player2 = playa.AddComponent<Rigidbody>();
		c.RPC_Handler = rpc;
		c.main_cam = Add<Camera>(playa, "FirstPersonCharacter");
		c.txt_nickname = Add<TextMesh>(playa, "nickname");
		c._rankUI = Add<SpriteRenderer>(playa, "rank");
		// Sprites rank0 to rank23, 24 in all, numbered from 0, while the skin and glove lists
		// below start at 1.
		c.ranks_img = Blanks<Sprite>("rank", 0, 24);
		c.audio_source = playa.AddComponent<AudioSource>();
		c.footsteps_def = new AudioClip { name = "footsteps_def" };
		c.admob_manager = Add<AdMobManager>(root, "AdMobManager");
		// hands and skins: blank placeholders for the missing art
		c.hands = Child(playa, "hands");
		c.handsKnife = Child(c.hands, "handsKnife");
		c.handsBayonet = Child(c.hands, "handsBayonet");
		c.handsButterfly = Child(c.hands, "handsButterfly");
		c.handsKarambit = Child(c.hands, "handsKarambit");
		c.knife_vis = c.handsKnife.AddComponent<SkinnedMeshRenderer>();
		// Two material slots, which the multiplayer test reads as the knife skin in slot 0 and the
		// gloves in slot 1.
		c.knife_vis.materials = new Material[2];
		// skin1 to skin30 and gloves1 to gloves11, so the skin at index 4 is skin5.
		c.knife_invset = Blanks<Material>("skin", 1, 30);
		c.gloves_invset = Blanks<Material>("gloves", 1, 11);
		c.countFPS = Child(hud, "FPS");
		c.startText = Child(hud, "startText");
		c.deadScreen = Child(hud, "deadScreen", false);
		c.pauseScreen = Child(hud, "pauseScreen", false);
		c.finishScreen = Child(hud, "finishScreen", false);
		c.blackScreen = Child(hud, "blackScreen", false);
		c.respButton = Add<Button>(c.deadScreen, "respawn");
		// Listeners run in the order added: SStart first, then the dead screen is hidden.
		c.respButton.onClick.AddListener(c.SStart);
		c.respButton.onClick.AddListener(() => c.deadScreen.SetActive(false));
		c.yourtimeUI = Add<Text>(c.finishScreen, "yourTime");
		c.besttimeUI = Add<Text>(c.finishScreen, "bestTime");
		c.rewardUI = Add<Text>(c.finishScreen, "reward");
		c.wrUI = Add<Text>(hud, "WR");
		// Both control panels start hidden; the run test expects the buttons panel active after
		// SStart when the useButtons preference is 1.
		c.useButtons_panel = Child(hud, "buttons", false);
		c.useJoystick_panel = Child(hud, "joystick", false);
		return c;
	}

	// Blank placeholder art named prefix + first, prefix + (first + 1), ...
	private static T[] Blanks<T>(string prefix, int first, int count) where T : UnityEngine.Object, new()
	{
		T[] blanks = new T[count];
		for (int i = 0; i < count; i++)
		{
			blanks[i] = new T { name = prefix + (first + i) };
		}
		return blanks;
	}

	public static void Play(float seconds)
	{
		// Rounding keeps a quotient just under a whole number, such as 9.9999 for 0.2 / 0.02, from
		// losing a frame; zero or negative seconds run no frame.
		for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
		{
			Engine.Frame(FrameTime);
		}
	}

	// A collision of the player's controller, as Unity's physics would send it.
	public static void Hit(BHopController player, GameObject other)
	{
		// The collider is the first Collider on other, or null when it has none, and the normal
		// always points straight up; every MonoBehaviour on the player's object receives the
		// message.
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { transform = other.transform, collider = other.GetComponent<Collider>(), normal = Vector3.up });
	}

	// The hit inside the next frame, during the player's own move: after FixedUpdate and before the timer of LateUpdate.
	private static IEnumerator HitInNextFrame(BHopController player, GameObject other)
	{
		// StartCoroutine runs the routine up to this yield at once, so the hit is delivered only
		// when a later frame resumes it.
		yield return null;
		Hit(player, other);
	}

	private static void Main()
	{
		// the settings screen: strafe buttons, speed display and sound on
		PlayerPrefs.SetInt("useButtons", 1);
		PlayerPrefs.SetInt("enableSpeed", 1);
		PlayerPrefs.SetInt("enableSound", 1);
		BHopController player = Build("bhop_first", 3);
		player.SStart();
		// 25 frames on the start screen before any touch.
		Play(0.5f);
		// One touch that begins at (640, 300) is held for exactly one frame and then lifted; that
		// touch is what ends the start screen.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(640f, 300f) } };
		Engine.Frame(FrameTime);
		Input.touches = new Touch[0];
		float second = 0f;
		// 400 frames of 0.02 s, 8 seconds of play.
		for (int frame = 1; frame <= 400; frame++)
		{
			if (frame == 1)
			{
				// The right strafe is held from frame 1 until frame 150 releases it, about 3
				// seconds.
				player.AddTouch();
				player.lastTouch(2);
				player.rightStrafeOn();
			}
			if (frame == 150)
			{
				player.rightStrafeOff();
				player.DropTouch();
			}
			if (frame == 200)
			{
				// Started just before frame 200 runs, so the teleport is hit about 4 seconds into
				// the run.
				player.StartCoroutine(HitInNextFrame(player, GameObject.Find("teleport")));
			}
			Engine.Frame(FrameTime);
			// At most one line per whole second of game time; second is set to the floor of
			// Time.time, so a line printed at 2.01 s makes the next one wait for 3 s, not 3.01 s.
			if (Time.time >= second + 1f)
			{
				second = (float)Math.Floor(Time.time);
				Console.WriteLine(player.secondsText.text + " | " + player.speedText.text + " | position " + player.transform.position);
			}
		}
		// The extra frame lets the coroutine deliver the finish hit before the results are
		// printed.
		player.StartCoroutine(HitInNextFrame(player, GameObject.Find("finish")));
		Engine.Frame(FrameTime);
		Console.WriteLine("Finish: your time " + player.yourtimeUI.text + ", best time " + player.besttimeUI.text + ", " + player.rewardUI.text);
		Console.WriteLine("Profile: " + Globals.points + " BP");
	}
}
