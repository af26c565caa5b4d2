/*
 * Resets everything the game keeps in static state, so each test can drive a level and check its
 * output. The constructor wipes PlayerPrefs, input, network players and the Globals flags, loads
 * the menu scene and sends Console output into printed. Dispose puts the original console back.
 * Started and Tagged give tests a running level and a tagged object with a collider.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, empty PlayerPrefs and Globals' defaults, and reads what was printed.
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter printed = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Input.touches = new Touch[0];
		Input.gyro.attitude = Quaternion.identity;
		PhotonNetwork.player = new PhotonPlayer("player");
		PhotonNetwork.playerList = new[] { PhotonNetwork.player };
		Social.Reset();
		Globals.Dead = Globals.Finish = Globals.isRace = Globals.isSpeedrun = Globals.isSurfMode = false;
		Globals.isMP_SpectatorHost = Globals.isMP_SpectatorView = Globals.noAds = Globals.AutoR = false;
		Globals.haveInternet = true;
		Globals.adCount = 0;
		Globals.Time = 0f;
		Globals.points = 0;
		Globals.raceWName = null;
		SceneManager.LoadScene("menu", 1);
		// Redirected last, so nothing printed while the menu loads ends up in printed.
		Console.SetOut(printed);
	}

	public void Dispose() => Console.SetOut(console);

	// bhop_first with its player spawned and the first touch given.
	protected static BHopController Started(string scene = "bhop_first", int buildIndex = 3)
	{
		BHopController c = Level.Build(scene, buildIndex);
		c.SStart();
		Engine.Frame(Level.FrameTime);
		Input.touches = new[] { new Touch() };
		Engine.Frame(Level.FrameTime);
		// Cleared so the first touch is not held through later frames.
		Input.touches = new Touch[0];
		return c;
	}

	protected static GameObject Tagged(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<CapsuleCollider>();
		return go;
	}
}
