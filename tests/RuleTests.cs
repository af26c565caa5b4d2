/*
 * Pins down single rules of the bhop controller and the objects around it. Each test drives a
 * built level frame by frame, then checks PlayerPrefs, Globals, UI text and the captured console.
 * Preconditions are set through Globals or PlayerPrefs before Started or Level.Build. A few tests
 * reuse FeatureTests helpers for case roulettes and spectators.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

// The rules, branches and error paths that the features rest on.
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(false, "bhop_first", "bhop_first_sp")]
	[InlineData(true, "bhop_first_sp", "bhop_first")]
	public void Finish_KeepsTheLowerBestTimeUnderTheModesKeyAndPaysEachRun(bool speedrun, string key, string otherKey)
	{
		Globals.isSpeedrun = speedrun;
		BHopController c = Started();
		// Times 8, 6, 7: the best falls to 6 on the second run, and the 7 after it must not raise
		// it again. Every run still pays, 10 points and one rank each, which gives 30 and 3.
		foreach (float time in new[] { 8f, 6f, 7f })
		{
			// Reset before every hit so each pass counts as a new finish.
			Globals.Finish = false;
			Globals.Time = time;
			Level.Hit(c, GameObject.Find("finish"));
		}
		Assert.Equal(6f, PlayerPrefs.GetFloat(key));
		Assert.Equal("6 s", c.besttimeUI.text);
		Assert.False(PlayerPrefs.HasKey(otherKey));
		Assert.Equal(30, (int)Globals.points);
		Assert.Equal(3, PlayerPrefs.GetInt("rank"));
	}

	[Fact]
	public void Finish_UnderTheMinTimeEarnsNothingAndShowsTheCheatNotice()
	{
		BHopController c = Started();
		// A stored best of 9 s shows that a 4.9 s run, under the minimum time, neither replaces
		// the best nor pays points or rank.
		PlayerPrefs.SetFloat("bhop_first", 9f);
		Globals.Time = 4.9f;
		Level.Hit(c, GameObject.Find("finish"));
		Assert.Equal("You earned: 0 BP", c.rewardUI.text);
		Assert.Equal("9 s", c.besttimeUI.text);
		Assert.Equal(0, (int)Globals.points);
		Assert.Equal(0, PlayerPrefs.GetInt("rank"));
		Assert.True(Object.FindObjectOfType<obmanka>().cheatPanel.activeSelf);
	}

	[Theory]
	[InlineData(true, "Cheater: 1")]
	[InlineData(false, "Cheater: 0")]
	public void Race_TooFastFinishIsReportedWithTheRaceState(bool running, string report)
	{
		Globals.isRace = true;
		BHopController c = Started();
		raceController race = Object.FindObjectOfType<raceController>();
		// racebegan sets the flag in the printed report: running gives Cheater: 1, not running
		// gives Cheater: 0.
		race.racebegan = running;
		race.racingtimemain = 2f;
		Engine.Frame(Level.FrameTime);
		Level.Hit(c, GameObject.Find("finish"));
		Assert.Contains(report, printed.ToString());
		Assert.True(Object.FindObjectOfType<obmanka>().cheatPanel.activeSelf);
		Assert.Null(Globals.raceWName);
		Assert.Equal(0, (int)Globals.points);
	}

	[Theory]
	[InlineData(7, false, true, false)]
	[InlineData(8, false, true, true)]
	[InlineData(8, true, true, false)]
	[InlineData(8, false, false, false)]
	public void Death_InterstitialOnTheNinthDeathOnlyWithAdsAndInternet(int deaths, bool noAds, bool internet, bool ad)
	{
		BHopController c = Started();
		// adCount holds the deaths before this one, so 8 makes this the ninth. The ad also needs
		// noAds off and internet on. Showing it resets the count to 0, and any other death adds
		// one.
		Globals.adCount = deaths;
		Globals.noAds = noAds;
		Globals.haveInternet = internet;
		Level.Hit(c, Tagged("lava", "Deadly"));
		Assert.Equal(ad, printed.ToString().Contains("Ad: interstitial shown"));
		Assert.Equal(ad, c.blackScreen.activeSelf);
		Assert.Equal(!ad, c.deadScreen.activeSelf);
		// After 3 s the black ad screen gives way to the death screen in every case.
		Level.Play(3f);
		Assert.True(c.deadScreen.activeSelf);
		Assert.False(c.blackScreen.activeSelf);
		Assert.Equal(ad ? 0 : deaths + 1, Globals.adCount);
	}

	[Fact]
	public void Death_WithThePauseScreenOpenClosesItInsteadOfOpeningChat()
	{
		PlayerPrefs.SetInt("enableChat", 1);
		BHopController c = Started();
		// With chat enabled and the pause screen open, the death closes the pause screen and
		// leaves the chat panel shut.
		c.pauseScreen.SetActive(true);
		Level.Hit(c, Tagged("lava", "Deadly"));
		Assert.False(c.pauseScreen.activeSelf);
		Assert.False(Object.FindObjectOfType<ChatNewGui>().chatPanel.activeSelf);
		Assert.True(c.deadScreen.activeSelf);
	}

	[Theory]
	[InlineData("bhop_cave", false, "LEADERBOARD_ID_BHOP_CAVE")]
	[InlineData("bhop_cave", true, "LEADERBOARD_ID_SPEED_BHOP_CAVE")]
	[InlineData("bhop_eazy", false, "")]
	[InlineData("bhop_eazy", true, "")]
	[InlineData("my_new_map", false, "LEADERBOARD_ID_TUNDRA_BHOP")]
	[InlineData("my_new_map", true, "LEADERBOARD_ID_SPEED_TUNDRA_BHOP")]
	public void MapId_ComesFromTheSceneNameAndMode(string scene, bool speedrun, string board)
	{
		// A scene name with no board of its own, such as my_new_map, falls back to the tundra
		// boards, and speedrun picks the SPEED_ variant.
		Globals.isSpeedrun = speedrun;
		BHopController c = Level.Build(scene, 6);
		c.SStart();
		Assert.Equal(board, c.mapIdentificator);
	}

	[Theory]
	[InlineData(10, "rank0")]
	[InlineData(11, "rank1")]
	[InlineData(2025, "rank22")]
	[InlineData(2026, "rank23")]
	public void Rank_ImageChangesAtTheThresholdEdges(int rank, string image)
	{
		// 10 and 11 sit on either side of the first step, 2025 and 2026 on either side of the
		// last.
		Assert.Equal(image, Level.Build("bhop_first", 3).rank_img(rank).name);
	}

	[Fact]
	public void SpeedGuard_ResetsARiseOfMoreThanTenInATenthOfASecond()
	{
		BHopController c = Started();
		Level.Play(0.2f);
		// A jump to 15 is expected to be undone to defSpeed within 0.12 s, while the 13 set after
		// that reset is kept.
		c.speed = 15f;
		Level.Play(0.12f);
		Assert.Equal(c.defSpeed, c.speed);
		c.speed = 13f;
		Level.Play(0.12f);
		Assert.Equal(13f, c.speed);
	}

	[Fact]
	public void Strafe_ExtraReleasesNeverTakeTheTouchCountBelowZero()
	{
		PlayerPrefs.SetInt("useButtons", 1);
		BHopController c = Started();
		// Two releases and then one press must still leave one touch counted. The right strafe
		// then turns at 180 degrees a second, so 0.1 s gives about 18.
		c.DropTouch();
		c.DropTouch();
		c.AddTouch();
		c.rightStrafeOn();
		Level.Play(0.1f);
		Assert.InRange(c.transform.eulerAngles.y, 17f, 19f);
	}

	[Fact]
	public void Speedrun_WallHitCutsSpeedToEightyPercentOncePerGroundTouch()
	{
		Globals.isSpeedrun = true;
		PlayerPrefs.SetInt("useButtons", 1);
		BHopController c = Started();
		Engine.Frame(Level.FrameTime);
		GameObject wall = Tagged("wall", "Untagged");
		ControllerColliderHit hit = new ControllerColliderHit { transform = wall.transform, collider = wall.GetComponent<Collider>(), normal = new Vector3(1f, 0f, 0f) };
		c.speed = 10f;
		// 10 drops to 8. A second hit before touching ground leaves it at 8. After a second of
		// play the next hit gives 8 × 0.8 = 6.4.
		c.SendMessage("OnControllerColliderHit", hit);
		Assert.Equal(8f, c.speed, 3);
		c.SendMessage("OnControllerColliderHit", hit);
		Assert.Equal(8f, c.speed, 3);
		Level.Play(1f);
		c.SendMessage("OnControllerColliderHit", hit);
		Assert.Equal(6.4f, c.speed, 3);
	}

	[Fact]
	public void Joystick_AxisTurnsAndGainsBySheetSensitivityAndJumpHops()
	{
		PlayerPrefs.SetInt("useButtons", 1);
		PlayerPrefs.SetInt("useJoystick", 1);
		BHopController c = Started();
		Assert.True(c.useJoystick_panel.activeSelf);
		Assert.False(c.useButtons_panel.activeSelf);
		Level.Play(0.5f);
		Assert.Equal(0f, c.transform.position.y);
		CrossPlatformInputManager.SetAxis("Horizontal", 1f);
		c.joystickJump();
		float top = 0f;
		// Runs 25 frames of full right axis after a jump. The peak speed is kept rather than the
		// final one, and it must be 3 to 3.6 above defSpeed while the player turns about 90
		// degrees.
		for (int i = 0; i < 25; i++)
		{
			Engine.Frame(Level.FrameTime);
			top = Math.Max(top, c.speed);
		}
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
		Assert.True(c.transform.position.y > 0.5f);
		Assert.InRange(c.transform.eulerAngles.y, 80f, 100f);
		Assert.InRange(top, c.defSpeed + 3f, c.defSpeed + 3.6f);
	}

	[Fact]
	public void Swipe_TiltsTheCameraUpToNinetyDegreesAndOutwardSwipesRaiseTheSpeedrunTurnRate()
	{
		Globals.isSpeedrun = true;
		PlayerPrefs.SetInt("useSwipe", 1);
		BHopController c = Started();
		// From the default pitch of 30 degrees, a 30 px upward move lowers it to 28, and a 3000 px
		// downward move clamps it at 90.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(640f, 300f), deltaPosition = new Vector2(0f, 30f) } };
		Engine.Frame(Level.FrameTime);
		Assert.Equal(28f, c.main_cam.transform.localRotation.eulerAngles.x, 2);
		Input.touches[0].deltaPosition = new Vector2(0f, -3000f);
		Engine.Frame(Level.FrameTime);
		Assert.Equal(90f, c.main_cam.transform.localRotation.eulerAngles.x, 0);
		// A leftward move starting near the left edge, at x = 100, counts as outward and sets rotQ
		// to 1.2 in speedrun.
		Input.touches[0] = new Touch { phase = TouchPhase.Moved, position = new Vector2(100f, 300f), deltaPosition = new Vector2(-100f, 0f) };
		Engine.Frame(Level.FrameTime);
		Assert.Equal(1.2f, c.rotQ, 3);
	}

	[Fact]
	public void Gyro_TurnsTheCameraPitchAwayFromTheAttitudeAtTheStart()
	{
		PlayerPrefs.SetInt("useGyro", 1);
		BHopController c = Started();
		// The attitude at the start was identity, so a pitch of -10 degrees moves the camera from
		// 30 to 40.
		Input.gyro.attitude = Quaternion.Euler(-10f, 0f, 0f);
		Engine.Frame(Level.FrameTime);
		Assert.True(Input.gyro.enabled);
		Assert.Equal(40f, c.main_cam.transform.localRotation.eulerAngles.x, 2);
	}

	[Fact]
	public void Settings_FreshInstallKeepsTunedSensitivityFovAndTiltAndSoundPlaysFootsteps()
	{
		PlayerPrefs.SetInt("useButtons", 1);
		PlayerPrefs.SetInt("enableSound", 1);
		BHopController c = Started();
		// Fresh-install values are a field of view of 60, a tilt of 30 degrees and a strafe turn
		// of 60 × 3 degrees a second, checked over one frame.
		Assert.Equal(60f, c.main_cam.fieldOfView);
		Assert.Equal(30f, c.main_cam.transform.localRotation.eulerAngles.x, 2);
		c.AddTouch();
		c.rightStrafeOn();
		float before = c.transform.eulerAngles.y;
		Engine.Frame(Level.FrameTime);
		Assert.Equal(60f * 3f * Level.FrameTime, c.transform.eulerAngles.y - before, 2);
		Level.Play(1f);
		Assert.Contains("Sound: footsteps_def", printed.ToString());
	}

	[Theory]
	[InlineData(0, "knife_jade", "inv_5", 1)]
	[InlineData(1, "points35", "bpoints", 35)]
	[InlineData(2, "gloves_tiger", "invGloves_6", 1)]
	[InlineData(3, "awp_mlg", "inv_30", 1)]
	public void Case_EachKindMapsItsDropToPointsOrTheRightInventoryId(int kind, string drop, string key, int value)
	{
		// Kind 1 drops points, 35 of them into bpoints; the other kinds write 1 to the inventory
		// key of the dropped item.
		CaseScript roulette = FeatureTests.Roulette(kind, drop);
		roulette.caseBttn();
		Level.Play(0.2f);
		Assert.Equal(value, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void Lists_ALocalEntryComesFirstAndANameLeavingTakesOnlyItsOwnEntry()
	{
		Globals.isMP_SpectatorView = true;
		BHopController player = Level.Build("bhop_first", 3);
		raceController race = Object.FindObjectOfType<raceController>();
		// A name already in the list, to check that the local player is put before it.
		race.curplayers = "mila";
		FeatureTests.Spectator("anna", new PhotonPlayer("anna"), 1);
		BHopSpectator dan = FeatureTests.Spectator("dan", new PhotonPlayer("dan"), 2);
		FeatureTests.Spectator("danil", new PhotonPlayer("danil"), 3);
		// The object named spectator_local is the local spectator, so vasya leads the list though
		// added last.
		BHopSpectator vasya = FeatureTests.Spectator("spectator_local", new PhotonPlayer("vasya"), 4);
		Engine.Frame(Level.FrameTime);
		Assert.Equal("player (you)~mila", race.curplayers);
		Assert.Equal("vasya~anna~dan~danil", race.curspectators);
		// Removing dan must leave danil, whose name starts with dan. The lists change at destroy
		// time, without waiting for a frame.
		Object.Destroy(dan.gameObject);
		Assert.Equal("vasya~anna~danil", race.curspectators);
		Object.Destroy(vasya.gameObject);
		Assert.Equal("anna~danil", race.curspectators);
		Object.Destroy(player.gameObject);
		Assert.Equal("mila", race.curplayers);
	}
}
