/*
 * xUnit tests, one per feature, each running the game's scripts on this program's UnityEngine
 * classes and advancing time with Engine.Frame. A test first sets PlayerPrefs keys and Globals
 * flags, then builds its objects by hand or through Level.Build and the Roulette, RemotePlayer and
 * Spectator helpers below, then steps frames or sends collision messages and checks texts, which
 * objects are active, saved preferences and console output. printed, Started and Tagged come from
 * the GameTest base class. Several tests change PhotonNetwork.player to act as different clients
 * inside one process.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

// One test for each feature of the game, through its start.
public class FeatureTests : GameTest
{
	/// <summary>
	/// Receives bundles through the private OnObjLoaded message, reached by name, and records their
	/// names in arrival order.
	/// </summary>
	private class BundleOwner : MonoBehaviour
	{
		public readonly List<string> loaded = new List<string>();
		private void OnObjLoaded(AssetBundle bundle) => loaded.Add(bundle.name);
	}

	[Fact]
	public void Profile_SeedsDefaultsLoadsSavedValuesAndKeepsThemInStep()
	{
		PlayerPrefs.SetInt("bpoints", 40);
		PlayerPrefs.SetInt("enableAutoR", 1);
		new GameObject("Globals").AddComponent<Globals>();
		// One frame lets Globals seed its defaults and load the saved values before anything is
		// read.
		Engine.Frame(Level.FrameTime);
		Assert.Equal("player", PlayerPrefs.GetString("nickname"));
		Assert.Equal(1, PlayerPrefs.GetInt("CasesIII_count"));
		Assert.Equal(40, (int)Globals.points);
		Assert.True(Globals.AutoR);
		Globals.receivePoints(15);
		Globals.spendPoints(5);
		Globals.receiveCasesI(2);
		Globals.spendCasesIV(1);
		// 40 saved, plus 15, minus 5 gives 50, in Globals and in PlayerPrefs alike; CasesI
		// reaching 3 after receiving 2 and CasesIV reaching 0 after spending 1 show a seeded count
		// of 1 for each.
		Assert.Equal(50, (int)Globals.points);
		Assert.Equal(50, PlayerPrefs.GetInt("bpoints"));
		Assert.Equal(3, PlayerPrefs.GetInt("CasesI_count"));
		Assert.Equal(0, (int)Globals.CasesIV_count);
		Assert.Equal(0, PlayerPrefs.GetInt("CasesIV_count"));
	}

	[Fact]
	public void Bundles_LoadOnceEachOneAtATimeAndReachTheirOwners()
	{
		LoadBundle loader = new GameObject("bundles").AddComponent<LoadBundle>();
		BundleOwner first = new GameObject("first").AddComponent<BundleOwner>();
		BundleOwner second = new GameObject("second").AddComponent<BundleOwner>();
		loader.AddToQueue("map1", new Component[] { first, second });
		loader.AddToQueue("map1", new Component[] { second });
		loader.AddToQueue("map2", new Component[] { second });
		Engine.Frame(Level.FrameTime);
		// The repeated map1 request reaches each owner only once, and map2 arrives only after two
		// more frames, so bundles load one at a time; the name is the URL's last part.
		Assert.Equal(new[] { "androidmap1" }, first.loaded);
		Assert.Equal(new[] { "androidmap1" }, second.loaded);
		Engine.Frame(Level.FrameTime);
		Engine.Frame(Level.FrameTime);
		Assert.Equal(new[] { "androidmap1", "androidmap2" }, second.loaded);
		Assert.Single(first.loaded);
	}

	[Fact]
	public void NoAds_ButtonsFollowTheSubscriptionAfterTheRestart()
	{
		NoAdsHandler handler = new GameObject("shop").AddComponent<NoAdsHandler>();
		handler.removeads_btn1 = new GameObject("removeads1");
		handler.restore_btn1 = new GameObject("restore1");
		handler.removeads_btn3 = new GameObject("removeads3");
		handler.restore_btn3 = new GameObject("restore3");
		Engine.Frame(Level.FrameTime);
		Assert.True(handler.removeads_btn1.activeSelf);
		Assert.False(handler.restore_btn3.activeSelf);
		handler.subscribeSuccess();
		Engine.Frame(Level.FrameTime);
		Assert.True(PlayerPrefs.HasKey("subcribeTime"));
		// The buttons stay as they were on the frame right after subscribeSuccess and change only
		// on a frame after the 450 ms sleep.
		Assert.True(handler.removeads_btn1.activeSelf);
		Thread.Sleep(450);
		Engine.Frame(Level.FrameTime);
		Assert.True(Globals.noAds);
		Assert.False(handler.removeads_btn1.activeSelf);
		Assert.True(handler.restore_btn1.activeSelf);
		Assert.True(handler.restore_btn3.activeSelf);
		handler.subscribeFailed();
		Thread.Sleep(450);
		Engine.Frame(Level.FrameTime);
		Assert.False(Globals.noAds);
		Assert.True(handler.removeads_btn3.activeSelf);
		Assert.False(handler.restore_btn3.activeSelf);
	}

	[Fact]
	public void Spinner_TurnsBackwardsAboutZAndResets()
	{
		GameObject spinner = new GameObject("spinner", typeof(RectTransform));
		fistmerightround round = spinner.AddComponent<fistmerightround>();
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		// Two frames of 0.1 s turn the spinner 30 degrees backwards about z, which eulerAngles
		// reads as 330 in its 0 to 360 range.
		Assert.Equal(330f, spinner.transform.eulerAngles.z, 2);
		round.ResetRotatiom();
		Assert.Equal(0f, spinner.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void MapSearch_ShowsThePanelsWhoseNameHoldsTheText()
	{
		mapsearchHandler search = new GameObject("search").AddComponent<mapsearchHandler>();
		search.maps_panel = new[] { new GameObject("bhop_cave"), new GameObject("bhop_desert"), new GameObject("kz_cave") };
		search.maps_panel[1].SetActive(false);
		Engine.Frame(Level.FrameTime);
		// The first frame shows every panel, the one made inactive before it included.
		Assert.All(search.maps_panel, p => Assert.True(p.activeSelf));
		search.updateSearch("cave");
		// "cave" keeps bhop_cave and kz_cave and hides bhop_desert; the empty string is in every
		// name, so it shows all again.
		Assert.Equal(new[] { true, false, true }, Array.ConvertAll(search.maps_panel, p => p.activeSelf));
		search.updateSearch(string.Empty);
		Assert.True(search.maps_panel[1].activeSelf);
	}

	// A roulette of the given case kind whose items all show the sprite drop, laid out along x under a centre line at x = 7.
	internal static CaseScript Roulette(int kind, string drop)
	{
		GameObject shop = new GameObject("shop");
		shopManager manager = shop.AddComponent<shopManager>();
		manager.points_txt = Level.Add<Text>(shop, "points");
		manager.casesI_txt = Level.Add<Text>(shop, "casesI");
		manager.casesII_txt = Level.Add<Text>(shop, "casesII");
		manager.casesIII_txt = Level.Add<Text>(shop, "casesIII");
		manager.casesIV_txt = Level.Add<Text>(shop, "casesIV");
		GameObject roulette = new GameObject("roulette");
		CaseScript cs = roulette.AddComponent<CaseScript>();
		cs.currentCase = kind;
		cs.shop_manager = manager;
		cs.inv_manager = shop.AddComponent<invManager>();
		cs.sp = Level.Child(roulette, "items");
		cs.center_line = Level.Child(roulette, "centerLine");
		// The centre line sits at x = 7, so once the items are laid out one unit apart from x = 0
		// it is over the eighth item.
		cs.center_line.transform.position = new Vector3(7f, 0f, 0f);
		cs.dropPan = Level.Child(shop, "dropPanel", false);
		cs.finalDrop = Level.Add<Image>(cs.dropPan, "drop");
		cs.openCase_btn = Level.Add<Button>(shop, "openCase");
		// One sprite for every tier of every case, so whatever the drop, the final image carries
		// the name drop.
		Sprite[] sprites = { new Sprite { name = drop } };
		cs.ws = new WSprites[4];
		for (int i = 0; i < 4; i++)
		{
			cs.ws[i] = new WSprites { pointsW = sprites, blueW = sprites, purpleW = sprites, pinkW = sprites, redW = sprites };
		}
		string[] rarities = { "Points", "Blue", "Purple", "Pink", "Red" };
		cs.prefabs = new GameObject[5];
		cs.prefabsImages = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			cs.prefabs[i] = Level.Child(shop, rarities[i]);
			cs.prefabs[i].tag = rarities[i];
			// The prefabs wait far above the item row, tagged with their tier, each with a
			// BoxCollider2D and an Image.
			cs.prefabs[i].transform.position = new Vector3(0f, 1000f, 0f);
			cs.prefabs[i].AddComponent<BoxCollider2D>();
			cs.prefabsImages[i] = cs.prefabs[i].AddComponent<Image>();
		}
		// This frame lets CaseScript fill items from the prefabs before they are laid out.
		Engine.Frame(Level.FrameTime);
		for (int i = 0; i < cs.sp.transform.childCount; i++)
		{
			cs.sp.transform.GetChild(i).position = new Vector3(i, 0f, 0f);
		}
		return cs;
	}

	[Fact]
	public void Case_FillsWeightedRouletteSpinsAndDropsPointsAndSkins()
	{
		// A fixed seed makes the tier draw the same on every run.
		UnityEngine.Random.InitState(7);
		CaseScript points = Roulette(0, "points20");
		Transform items = points.sp.transform;
		Assert.Equal(200, items.childCount);
		int common = 0;
		for (int i = 0; i < items.childCount; i++)
		{
			common += items.GetChild(i).name.StartsWith("Points") ? 1 : 0;
		}
		// 110 to 170 of the 200 items, 55 to 85 percent, must be of the Points tier.
		Assert.InRange(common, 110, 170);
		points.openCase_btn.interactable = false;
		points.caseBttn();
		Level.Play(0.2f);
		Assert.True(points.dropPan.activeSelf);
		Assert.Equal("points20", points.finalDrop.sprite.name);
		Assert.Equal(20, PlayerPrefs.GetInt("bpoints"));
		Assert.Equal("20", points.shop_manager.points_txt.text);
		// The button locked before the spin is usable again once the drop is shown, and the
		// roulette's object is destroyed, so it reads as false.
		Assert.True(points.openCase_btn.interactable);
		Assert.False(points.gameObject);
		CaseScript skin = Roulette(0, "knife_gold");
		skin.caseBttn();
		Level.Play(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("inv_8"));
		// A skin drop sets its inventory flag and leaves the points at the 20 won before.
		Assert.Equal(20, PlayerPrefs.GetInt("bpoints"));
	}

	[Fact]
	public void BhopRun_WaitsForTheTouchThenHopsStrafesAndTeleports()
	{
		PlayerPrefs.SetInt("useButtons", 1);
		PlayerPrefs.SetInt("enableSpeed", 1);
		BHopController c = Level.Build("bhop_first", 3);
		c.SStart();
		Level.Play(0.2f);
		Assert.True(c.startText.activeSelf);
		Assert.True(c.useButtons_panel.activeSelf);
		// 0.2 s after SStart the start text and buttons panel are shown and the clock has not
		// started.
		Assert.InRange(Globals.Time, 0f, 0.001f);
		Input.touches = new[] { new Touch() };
		Engine.Frame(Level.FrameTime);
		Input.touches = new Touch[0];
		// The one-frame touch clears the start text.
		Assert.False(c.startText.activeSelf);
		c.AddTouch();
		c.lastTouch(2);
		c.rightStrafeOn();
		float top = 0f;
		float highest = 0f;
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame(Level.FrameTime);
			top = Math.Max(top, c.speed);
			highest = Math.Max(highest, c.transform.position.y);
		}
		// 60 strafing frames, 1.2 s, must raise the speed more than 3 over defSpeed, lift the
		// player above 0.5 and turn it off a yaw of 0; the timer then reads 1.something.
		Assert.True(top > c.defSpeed + 3f);
		Assert.True(highest > 0.5f);
		Assert.InRange(c.transform.eulerAngles.y, 1f, 359f);
		Assert.True(c.speedText.gameObject.activeSelf);
		Assert.StartsWith("Speed: ", c.speedText.text);
		Assert.StartsWith("1.", c.secondsText.text);
		Level.Hit(c, GameObject.Find("teleport"));
		Engine.Frame(Level.FrameTime);
		// One frame after the teleport hit, the player stands at the destination that Build places
		// at z = 100.
		Assert.InRange(c.transform.position.z, 99.5f, 100.5f);
	}

	[Fact]
	public void Death_ShowsDeadScreenOpensChatVibratesAndAutoRespawns()
	{
		PlayerPrefs.SetInt("enableChat", 1);
		PlayerPrefs.SetInt("enableVibro", 1);
		PlayerPrefs.SetInt("enableAutoR", 1);
		BHopController c = Started();
		Level.Hit(c, Tagged("lava", "Deadly"));
		Assert.True(Globals.Dead);
		Assert.True(c.deadScreen.activeSelf);
		Assert.True(Object.FindObjectOfType<ChatNewGui>().chatPanel.activeSelf);
		Assert.Contains("Vibrate", printed.ToString());
		// The death shows the dead screen, opens the chat, logs the vibration and counts one ad.
		Assert.Equal(1, Globals.adCount);
		Engine.Frame(Level.FrameTime);
		Engine.Frame(Level.FrameTime);
		Assert.False(Globals.Dead);
		Assert.False(c.deadScreen.activeSelf);
		// Two frames later the automatic respawn has cleared the death and brought back the start
		// screen.
		Assert.True(c.startText.activeSelf);
	}

	[Fact]
	public void Finish_SavesBestTimePaysTheSheetsRewardRanksAndReportsTheScore()
	{
		// Signing in first lets the finish report its score to the leaderboard read below.
		Social.localUser.Authenticate(ok => { });
		BHopController c = Started();
		Globals.Time = 6f;
		Level.Hit(c, GameObject.Find("finish"));
		Assert.True(c.finishScreen.activeSelf);
		Assert.Equal(6f, PlayerPrefs.GetFloat("bhop_first"));
		Assert.Equal("6 s", c.besttimeUI.text);
		// A time of 6 is saved as the best under the scene's name, shown as "6 s", and pays the
		// sheet's 10 BP.
		Assert.Equal("You earned: 10 BP", c.rewardUI.text);
		Assert.Equal(10, PlayerPrefs.GetInt("bpoints"));
		Assert.Equal(1, PlayerPrefs.GetInt("rank"));
		long best = 0;
		PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_BHOP_FIRST", LeaderboardStart.TopScores, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data => best = data.Scores[0].value);
		// 6 s is reported as 6000, the same thousandths that the WR text shows 6500 as 6.50 in.
		Assert.Equal(6000, best);
	}

	[Fact]
	public void Race_SharesTheClockAndAValidFinishWinsTwiceTheReward()
	{
		Globals.isRace = true;
		BHopController c = Started();
		raceController race = Object.FindObjectOfType<raceController>();
		Assert.True(race.racebegan);
		Level.Play(1f);
		// The race's clock and Globals.Time stay equal, about 1 after 1 s; setting racingtimemain
		// to 6 and running a frame carries that time over.
		Assert.Equal(race.racingtimemain, Globals.Time);
		Assert.InRange(Globals.Time, 0.9f, 1.1f);
		race.racingtimemain = 6f;
		Engine.Frame(Level.FrameTime);
		Level.Hit(c, GameObject.Find("finish"));
		Assert.False(race.racebegan);
		Assert.Equal("player", Globals.raceWName);
		Assert.Equal(c.secondsText.text, Globals.raceWTime);
		// A valid race finish ends the race, records the nickname and the shown time as the
		// winner, pays 20, twice a normal finish's 10, and shows no finish screen.
		Assert.Equal(20, (int)Globals.points);
		Assert.False(c.finishScreen.activeSelf);
		Assert.DoesNotContain("Cheater", printed.ToString());
	}

	[Fact]
	public void Surf_RampSwitchesToRigidbodyBuildsSpeedDownhillAndSlidersTune()
	{
		Globals.isSurfMode = true;
		PlayerPrefs.SetInt("useButtons", 1);
		BHopController c = Started();
		GameObject ramp = Tagged("ramp", "SurfPlanka");
		Slider gravity = Level.Add<Slider>(ramp, "gravity");
		Level.Add<Text>(gravity.gameObject, "label");
		gravity.value = 25f;
		c.SetGravity(gravity);
		// Each slider's first child Text gets its label, "Gravity: 25" and "SurfCoef: 2".
		Assert.Equal("Gravity: 25", gravity.GetComponentInChildren<Text>().text);
		Slider coef = Level.Add<Slider>(ramp, "coef");
		Level.Add<Text>(coef.gameObject, "label");
		coef.value = 2f;
		c.SetSurfcoef(coef);
		Assert.Equal("SurfCoef: 2", coef.GetComponentInChildren<Text>().text);
		c.SendMessage("OnCollisionEnter", new Collision { transform = ramp.transform, collider = ramp.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = new Vector3(0f, 10f, 0f) } } });
		Assert.False(c.player2.isKinematic);
		Assert.True(c.player2.useGravity);
		// Touching the ramp hands movement to the Rigidbody: physics on, gravity on,
		// CharacterController off.
		Assert.False(c.player.enabled);
		c.AddTouch();
		for (int i = 1; i <= 50; i++)
		{
			// 50 frames of contact, each 0.1 lower, from y = 9.9 down to y = 5.0.
			c.SendMessage("OnCollisionStay", new Collision { transform = ramp.transform, collider = ramp.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = new Vector3(0f, 10f - i * 0.1f, 0f) } } });
			Engine.Frame(Level.FrameTime);
		}
		Assert.True(c.speed > c.defSpeed + 5f);
		Assert.Equal(-20f, Physics.gravity.y);
		c.SendMessage("OnCollisionExit");
		Engine.Frame(Level.FrameTime);
		// Physics.gravity is -20 on the ramp and becomes -25, the slider's value, one frame after
		// leaving it.
		Assert.Equal(-25f, Physics.gravity.y);
	}

	[Fact]
	public void Leaderboards_ShowTheMapsWorldRecordWhenSignedInAndOpenTheBoard()
	{
		BHopController c = Started();
		Assert.Equal("WR: -.--", c.wrUI.text);
		Social.localUser.Authenticate(ok => { });
		Social.ReportScore(7000, "LEADERBOARD_ID_BHOP_FIRST", ok => { });
		Social.ReportScore(6500, "LEADERBOARD_ID_BHOP_FIRST", ok => { });
		c.wrUI.text = string.Empty;
		c.SStart();
		// The text is cleared so that only SStart can have written it; of the two reported scores
		// the lower, 6500, shows as 6.50.
		Assert.Equal("WR: 6.50", c.wrUI.text);
		c.openRecords();
		Assert.Contains("Leaderboard: LEADERBOARD_ID_BHOP_FIRST", printed.ToString());
	}

	// Another client's player, 1.5 ahead of the local one.
	protected static BHopController RemotePlayer(PhotonPlayer owner)
	{
		GameObject remote = new GameObject("playa_remote");
		remote.tag = "Player";
		PhotonView view = remote.AddComponent<PhotonView>();
		view.owner = owner;
		view.viewID = 1002;
		remote.AddComponent<CapsuleCollider>();
		BHopController r = remote.AddComponent<BHopController>();
		r.player = remote.AddComponent<CharacterController>();
		r.RPC_Handler = remote.AddComponent<RPCHandler>();
		r.txt_nickname = Level.Add<TextMesh>(remote, "nickname");
		r.main_cam = Level.Add<Camera>(remote, "FirstPersonCharacter");
		// The splash starts hidden so that a slash showing it is visible to the test.
		r.hit_splash = Level.Child(remote, "hitSplash", false);
		remote.transform.position = new Vector3(0f, 0f, 1.5f);
		return r;
	}

	[Fact]
	public void Multiplayer_SlashLiftsThePlayerAheadSkinsReachNewcomersAndListsFollow()
	{
		Globals.isMP_SpectatorHost = true;
		PlayerPrefs.SetInt("curr_invID", 5);
		PlayerPrefs.SetInt("curr_invIDGloves", 3);
		PlayerPrefs.SetInt("rank", 11);
		BHopController c = Started();
		raceController race = Object.FindObjectOfType<raceController>();
		race.curspectators = "boris";
		PhotonPlayer boris = new PhotonPlayer("boris");
		BHopController r = RemotePlayer(boris);
		Engine.Frame(Level.FrameTime);
		Assert.Equal("player (you)~boris", race.curplayers);
		// After one frame the remote player's owner is listed among the players, joined by '~',
		// and no longer among the spectators.
		Assert.Equal(string.Empty, race.curspectators);
		c.Slash();
		// Slash lifts the player 1.5 ahead to y = 1 and shows its splash.
		Assert.Equal(1f, r.transform.position.y);
		Assert.True(r.hit_splash.activeSelf);
		PhotonNetwork.AddPlayer(boris);
		Assert.Equal("skin5", c.knife_vis.materials[0].name);
		Assert.Equal("gloves3", c.knife_vis.materials[1].name);
		// When the remote owner joins, the local player's saved choices appear: skin5, gloves3,
		// and rank 11 as sprite rank1.
		Assert.Equal("rank1", c._rankUI.sprite.name);
		Object.Destroy(r.gameObject);
		// Destroying the remote player's object drops it from the list.
		Assert.Equal("player (you)", race.curplayers);
	}

	// A spectator's object; spectator_local is the one of this client.
	internal static BHopSpectator Spectator(string name, PhotonPlayer owner, int viewID)
	{
		GameObject go = new GameObject(name);
		PhotonView view = go.AddComponent<PhotonView>();
		view.owner = owner;
		view.viewID = viewID;
		SpectatorCamera rig = go.AddComponent<SpectatorCamera>();
		BHopSpectator s = go.AddComponent<BHopSpectator>();
		s.spectator_Camera = rig;
		s.sp_Camera = Level.Add<Camera>(go, "camera");
		s.sp_Audio = go.AddComponent<AudioListener>();
		s.admob_Manager = go.AddComponent<AdMobManager>();
		return s;
	}

	[Fact]
	public void Spectating_ConnectsToAPlayerAndShowsItsTimeSpeedAdsAndViewers()
	{
		// one process plays the spectator host's client and the spectators' one
		Globals.isMP_SpectatorView = Globals.isMP_SpectatorHost = true;
		PlayerPrefs.SetInt("useJoystick", 1);
		PhotonPlayer hostPlayer = new PhotonPlayer("host");
		BHopController host = Level.Build("bhop_first", 3, hostPlayer);
		GameObject canvas = new GameObject("viewCanvas");
		Text viewers = Level.Add<Text>(canvas, "hostViewers");
		Text list = Level.Add<Text>(canvas, "hostVList");
		Text seconds = Level.Add<Text>(canvas, "SecondsText");
		Text speed = Level.Add<Text>(canvas, "SpeedText");
		PhotonPlayer anna = PhotonNetwork.player = new PhotonPlayer("anna");
		PhotonPlayer carl = new PhotonPlayer("carl");
		// Two spectators of different owners, views 2001 and 2002; the first is this client's.
		BHopSpectator mine = Spectator("spectator_local", anna, 2001);
		BHopSpectator other = Spectator("spectator_remote", carl, 2002);
		Engine.Frame(Level.FrameTime);
		PhotonNetwork.player = carl;
		// nextTarget runs while the second spectator's owner is the local player, so it acts as
		// that client.
		other.nextTarget();
		PhotonNetwork.player = anna;
		Assert.Equal("anna~carl", Object.FindObjectOfType<raceController>().curspectators);
		Assert.Equal(host.transform, mine.target);
		Assert.Equal(host.transform, mine.spectator_Camera.target);
		Assert.True(mine.sp_Camera.enabled);
		Assert.False(other.sp_Camera.enabled);
		Assert.Equal("Spectators: 2", viewers.text);
		// Only the local spectator's camera is on, both follow the host, and the host counts and
		// lists both names, one per line.
		Assert.Equal("anna\ncarl\n", list.text);
		// the host's run: its joystick player stays on the ground, and every grounded frame sends its clock
		PhotonNetwork.player = hostPlayer;
		host.SStart();
		Input.touches = new[] { new Touch() };
		Level.Play(1f);
		PhotonNetwork.player = anna;
		// A zero-length frame lets the spectator's side update its texts without moving the clock.
		Engine.Frame(0f);
		// The spectators' clock trails the host's Globals.Time by no more than 0.03.
		Assert.InRange(double.Parse(seconds.text.Replace(" s", string.Empty)), Globals.Time - 0.03, Globals.Time);
		Assert.Equal(host.speedText.text, speed.text);
		// the finish on the ground stops the spectators' clock, and the grounded frames after it do not start it again
		PhotonNetwork.player = hostPlayer;
		Level.Hit(host, GameObject.Find("finish"));
		Level.Play(0.5f);
		// the spectators' client keeps its own time scale
		PhotonNetwork.player = anna;
		Time.timeScale = 1f;
		string stopped = seconds.text;
		Level.Play(0.5f);
		// After the finish the spectators' time text stays unchanged through another 0.5 s.
		Assert.Equal(stopped, seconds.text);
		host.RPC_Handler.WantForShow();
		Assert.Contains("Ad: interstitial shown", printed.ToString());
		// In third person the spectator stays 4 behind the host along z.
		Assert.Equal(-4f, mine.transform.position.z - host.transform.position.z, 3);
		mine.changeView();
		Engine.Frame(Level.FrameTime);
		// changeView puts the spectator's camera at the host's own camera.
		Assert.Equal(host.main_cam.transform.position, mine.sp_Camera.transform.position);
		mine.nextTarget();
		Assert.Equal("Spectators: 2", viewers.text);
		mine.sendExit();
		Assert.Equal("Spectators: 1", viewers.text);
		// nextTarget keeps the count at 2, and sendExit removes the local spectator from the
		// host's lists.
		Assert.Equal(new[] { "carl" }, host.RPC_Handler.spectators_nick.ToArray());
		PhotonNetwork.player = carl;
		SceneManager.LoadScene("menu", 1);
		// Loading another scene as the second spectator's client empties the host's list.
		Assert.Empty(host.RPC_Handler.spectators_nick);
		// a spectator that finds no player can still switch to first person
		new GameObject("raceController").AddComponent<raceController>();
		BHopSpectator alone = Spectator("spectator_local", carl, 2003);
		Engine.Frame(Level.FrameTime);
		alone.changeView();
		Engine.Frame(Level.FrameTime);
		// With no player to follow, changeView still runs and the target stays null.
		Assert.Null(alone.target);
	}
}
