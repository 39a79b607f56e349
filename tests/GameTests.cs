/*
 * Xunit tests drive Game through its own command runner and scene builders. They check the menu,
 * level set-up, driving, spraying and ads by reading object state, PlayerPrefs and the lines the
 * engine logs. The constructor resets saved prefs, time scale, the quit flag and the log, because
 * these and the scene live in static state shared by every test. Load requests a scene and runs
 * one frame, in which Engine.Frame builds it and sends Awake, Start and one Update. Play saves the
 * level first, and Arrive waits out the flyover, then parks the truck in the marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using N = System.Numerics;

// One class, so the tests, which share the engine's static state, run one at a time.
public class GameTests {
	/// <summary>
	/// Every engine log line written during one test, captured through Engine.Log.
	/// </summary>
	readonly List<string> log = new List<string>();

	public GameTests() {
		// DeleteAll also deletes playerprefs.txt, so progress from an earlier test or run cannot
		// leak in.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.Log = log.Add;
	}

	static void Load(string scene) {
		Application.LoadLevel(scene);
		// 0.02 seconds is exactly one frame at 50 frames a second.
		Game.Run("wait 0.02");
	}

	static void Play(int level) {
		PlayerPrefs.SetInt("Level", level);
		Load("GamePlay");
	}

	static void Arrive() {
		// The flyover hands over between 9.8 and 10.1 seconds, so 10.5 is past it. Four seconds in
		// the marker is 200 trigger steps, more than the 152 arrival needs.
		Game.Run("wait 10.5");
		Game.Run("drive");
		Game.Run("wait 4");
	}

	string LastScene() {
		return log.Last(l => l.StartsWith("scene loaded"));
	}

	[Fact]
	public void StartShowsTheMenuAfterFiveSecondsOfLoadingEvenWhenPaused() {
		// Loading starts with time frozen. The menu still appears just after 5 seconds, and the
		// test expects timeScale to be back at 1.
		Time.timeScale = 0;
		Load("MainMenu");
		Game.Run("wait 4.9");
		Assert.True(Game.menu.LoadingPanel.activeSelf);
		Game.Run("wait 0.2");
		Assert.False(Game.menu.LoadingPanel.activeSelf);
		Assert.True(Game.menu.MainMenuPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayShowsTheLevelListAndBackTheMenu() {
		Load("MainMenu");
		Game.Run("wait 6");
		Game.Run("click OnPlayClick");
		Assert.True(Game.menu.LevelsPanel.activeSelf);
		Assert.False(Game.menu.MainMenuPanel.activeSelf);
		Game.Run("click OnBackClick");
		Assert.False(Game.menu.LevelsPanel.activeSelf);
		Assert.True(Game.menu.MainMenuPanel.activeSelf);
	}

	[Fact]
	public void EachCompletedLevelUnlocksTheNextButtonUntilLevel15() {
		// After completing level n the saved level is n+1, capped at 15, and the rebuilt menu
		// enables buttons 0 to n-1. For example, after level 3, Level is 4 and the buttons for
		// levels 2 to 4 are open.
		PlayerPrefs.SetInt("Level", 1);
		for (int level = 1; level <= 15; level++) {
			Load("GamePlay");
			Game.fire.gameObject.SendMessage("UnlockLevels", null);
			Assert.Equal(Math.Min(level + 1, 15), PlayerPrefs.GetInt("Level"));
			Load("MainMenu");
			for (int i = 0; i < 14; i++) {
				Assert.Equal(i < level, Game.menu.LevelBtn[i].enabled);
				Assert.Equal(i >= level, Game.menu.LevelBtn[i].transform.FindChild("LockImage").gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void AnUnlockedLevelIsSavedAndPlayedAndLevelOnePlaysLevelOne() {
		Load("MainMenu");
		// Level 7's button is LevelBtn[5], still disabled in a fresh menu, so Click drops the
		// press and Level stays 0.
		Game.Run("click OnLevelsClick 7");
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		PlayerPrefs.SetString("LevelSevenUnlock", "T");
		Load("MainMenu");
		// The menu is rebuilt after the key is saved, and the loading panel is waited out, before
		// the click is tried again.
		Game.Run("wait 6");
		Game.Run("click OnLevelsClick 7");
		Assert.Equal(7, PlayerPrefs.GetInt("Level"));
		Assert.Contains("shown: LoadingPanel", log);
		Assert.Equal("scene loaded: GamePlay", LastScene());
		Load("MainMenu");
		Game.Run("click OnLevelOneClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("scene loaded: GamePlay", LastScene());
		// Level 1 uses stop slot 6, matching the slot rule in
		// LevelSetUpPlacesMarkerFireTruckAndExtras.
		Assert.Equal(Game.stop.LevelStopPos[6].transform.position, Game.stop.transform.position);
	}

	[Theory]
	[InlineData(0, null, "-80", 1)]
	[InlineData(1, "-80", "0", 2)]
	[InlineData(2, "0", "-80", 1)]
	public void MusicSwitchIsSavedAndRestoredByTheNextMenu(int saved, string restored, string switched, int saves) {
		if (saved != 0) PlayerPrefs.SetInt("Sound", saved);
		Load("MainMenu");
		// Takes the third word of a line such as mixer Music: -80 dB.
		Assert.Equal(restored, log.LastOrDefault(l => l.StartsWith("mixer"))?.Split(' ')[2]);
		Game.Run("click musicOnff");
		Assert.Equal(saves, PlayerPrefs.GetInt("Sound"));
		log.Clear();
		Load("MainMenu");
		Assert.Contains("mixer Music: " + switched + " dB", log);
		Assert.Same(switched == "0" ? Game.menu.soundOn : Game.menu.soundOff, Game.menu.sound.image.sprite);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheStorePages() {
		Load("MainMenu");
		Game.Run("click OnRateUsClick");
		Game.Run("click OnMoreGamesClick");
		Assert.Contains(log, l => l.StartsWith("URL opened: market://details?id="));
		Assert.Contains(log, l => l.StartsWith("URL opened: https://play.google.com/store/apps/developer?id="));
	}

	[Fact]
	public void EscapeQuitsFromTheMenu() {
		Load("MainMenu");
		Assert.False(Engine.quit);
		Game.Run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FlyoverShowsTheLevelThenHandsOverToTheDrivingCamera() {
		// Levels whose camera leaves its start slot within the first frame.
		var orbiting = new[] { 7, 8, 9, 10, 12, 14, 15 };
		for (int level = 1; level <= 15; level++) {
			Play(level);
			var locate = Game.locate;
			Assert.True(locate.LevelHeading[level - 1].activeSelf && locate.LevelDescription[level - 1].activeSelf && locate.LevelEndtext[level - 1].activeSelf);
			Assert.Equal(orbiting.Contains(level), !locate.FireLocateCamPositions[level - 1].transform.position.Equals(locate.transform.position));
		}
		// Only the flyover of the last level played, level 15, is timed.
		Game.Run("wait 9.8");
		Assert.False(Game.locate.RccMainCam.activeSelf);
		Game.Run("wait 0.3");
		Assert.Contains("destroyed: FireLocateCam", log);
		Assert.True(Game.locate.RccMainCam.activeSelf && Game.locate.PlayPanel.activeSelf && Game.locate.pause.activeSelf && Game.locate.TimeLeftImg.activeSelf);
		Assert.False(Game.locate.StartLevelPanel.activeSelf);
		Assert.True(Game.stop.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void LevelSetUpPlacesMarkerFireTruckAndExtras() {
		for (int level = 1; level <= 15; level++) {
			Play(level);
			var stop = Game.stop;
			// Level 1 uses slot 6, levels 2 to 7 use slot level-2, and levels 8 to 15 use slot
			// level-1. So level 7 gives slot 5 and level 8 gives slot 7.
			int slot = level == 1 ? 6 : level <= 7 ? level - 2 : level - 1;
			Assert.Equal(stop.LevelStopPos[slot].transform.position, stop.transform.position);
			Assert.Equal(stop.FirePos[slot].transform.position, stop.Fire.transform.position);
			// From level 11 on, the truck starts at FireBrigadePos with its 90 degree turn; below
			// 11 it stays at the origin, unturned.
			Assert.Equal(level >= 11 ? stop.FireBrigadePos.transform.position : new Vector3(), stop.FireBrigade.transform.position);
			Assert.Equal(level >= 11 ? stop.FireBrigadePos.transform.rotation : Quaternion.identity, stop.FireBrigade.transform.rotation);
			// Level 8 reuses the Level7 prefab. Levels without a placeholder get no clone.
			string extra = level == 8 ? "Level7" : new[] { 7, 9, 10, 12, 14, 15 }.Contains(level) ? "Level" + level : "none";
			Assert.Equal(extra != "none", Engine.objects.Exists(o => o.name == extra + "Resources(Clone)"));
		}
	}

	[Fact]
	public void OnlyTheTruckArrivesAndOnlyAfterMoreThan150Steps() {
		Play(1);
		// A collider without the FireBrigade tag. After 200 trigger stays its body is still not
		// kinematic.
		var car = new GameObject("Car").AddComponent<CapsuleCollider>();
		car.gameObject.AddComponent<Rigidbody>();
		for (int n = 0; n < 200; n++) Game.stop.gameObject.SendMessage("OnTriggerStay", car);
		Assert.False(car.GetComponent<Rigidbody>().isKinematic);
		var truck = Game.stop.FireBrigade.GetComponent<Rigidbody>();
		// drive's own step plus 150 steps from wait 3 make 151 stays, which is not yet enough. The
		// next step, the 152nd stay, makes the truck arrive.
		Game.Run("drive");
		Game.Run("wait 3");
		Assert.False(truck.isKinematic);
		Game.Run("wait 0.02");
		Assert.True(truck.isKinematic);
		Assert.Contains("destroyed: PlayPanel", log);
		Assert.False(Game.stop.GetComponent<CapsuleCollider>().enabled || Game.stop.GetComponent<MeshRenderer>().enabled);
		Assert.False(Game.stop.arrow.activeSelf || Game.stop.RccMainCam.activeSelf);
		Assert.True(Game.stop.WaterButton.activeSelf && Game.stop.Fps.activeSelf);
	}

	[Fact]
	public void HoldingWaterDrainsTheGaugeAndAnEmptyGaugeEndsTheGame() {
		Play(1);
		Arrive();
		var water = Game.water;
		var particles = new[] { water.WaterParticleOne, water.WaterParticleTwo, water.WaterParticleThree }.Select(p => p.GetComponent<ParticleSystem>());
		Game.Run("press");
		Assert.True(water.WaterSound.isPlaying);
		Assert.All(particles, p => Assert.True(p.enableEmission));
		Game.Run("wait 2.9");
		// 2.9 seconds of spraying is 145 steps and leaves 128 on the gauge. After release the
		// gauge holds at 128.
		Assert.Equal(128, water.WaterSlider.value);
		Game.Run("release");
		Game.Run("wait 1");
		Assert.Equal(128, water.WaterSlider.value);
		Assert.False(water.WaterSound.isPlaying);
		Assert.All(particles, p => Assert.False(p.enableEmission));
		// A gauge of 4 runs dry within a second of spraying, which freezes time and shows game
		// over.
		water.WaterSlider.value = 4;
		Game.Run("press");
		Game.Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(water.GameOverPanel.activeSelf);
	}

	[Fact]
	public void EnoughHitsPutTheFireOutCompleteAndUnlockTheLevel() {
		Play(1);
		Arrive();
		Game.Run("press");
		// 7 seconds is 350 steps, each one a hit, which is enough to put out level 1.
		Game.Run("wait 7");
		var fire = Game.fire;
		Assert.All(new[] { "Fire", "Fire2", "Fire3", "Fire4" }, name => Assert.False(fire.transform.FindChild(name).gameObject.activeSelf));
		Assert.True(fire.transform.FindChild("FireStopSmoke").gameObject.activeSelf);
		Assert.Contains("ad shown: Heyzap video default", log);
		Assert.False(fire.admobAd.activeSelf || fire.Fps.activeSelf || fire.pause.activeSelf);
		Assert.True(fire.RotatingCam.activeSelf && fire.LevelCompletePanel.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("T", PlayerPrefs.GetString("LevelTwoUnlock"));
		// After completion the timer stops counting, but the rotating camera keeps orbiting.
		var timer = fire.timeLeftText.text;
		var orbit = fire.RotatingCam.transform.position;
		Game.Run("wait 2");
		Assert.Equal(timer, fire.timeLeftText.text);
		Assert.NotEqual(orbit, fire.RotatingCam.transform.position);
	}

	[Fact]
	public void CountdownEndsInAnAdAndGameOver() {
		Play(14);
		// Level 14's countdown starts with the scene. It reads 1 just before 100 seconds and 0
		// just after, and game over comes with a Heyzap video.
		Game.Run("wait 99.9");
		Assert.Equal("1", Game.fire.timeLeftText.text);
		Assert.False(Game.fire.GameOverPanel.activeSelf);
		Game.Run("wait 0.2");
		Assert.Equal("0", Game.fire.timeLeftText.text);
		Assert.True(Game.fire.GameOverPanel.activeSelf);
		Assert.Contains("ad shown: Heyzap video default", log);
	}

	[Fact]
	public void PauseShowsAnAdAndFreezesTimeUntilResume() {
		Play(9);
		Game.Run("click OnPauseClick");
		Assert.Contains("ad shown: Unity Ads", log);
		Assert.True(Game.ui.PausePanel.activeSelf);
		// With time frozen, coroutines get no time, so after 20 seconds the flyover camera is
		// still live.
		Game.Run("wait 20");
		Assert.True(Game.locate.gameObject.activeInHierarchy);
		Game.Run("click OnResumeClick");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.ui.PausePanel.activeSelf);
		Assert.True(Game.ui.PlayPanel.activeSelf);
	}

	[Fact]
	public void LeaveRestartNextAndReplayWhichStepsTheLevelBack() {
		Play(5);
		Game.Run("click OnMainMenuClick");
		Assert.Equal("scene loaded: MainMenu", LastScene());
		Load("GamePlay");
		// Restart is clicked with time frozen and puts timeScale back to 1.
		Time.timeScale = 0;
		Game.Run("click OnRestart");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("scene loaded: GamePlay", LastScene());
		log.Clear();
		Game.Run("click OnNextLevelBtnClick");
		Assert.Equal("scene loaded: GamePlay", LastScene());
		// Replay leaves the saved level one lower, except at 0 and 1, which stay as they are: 5
		// becomes 4, and 1 stays 1.
		for (int level = 0; level <= 15; level++) {
			Play(level);
			Game.Run("click OnReplay");
			Assert.Equal(level <= 1 ? level : level - 1, PlayerPrefs.GetInt("Level"));
		}
	}

	[Fact]
	public void SteerButtonAndCockpitArrowCycle() {
		Play(1);
		var ui = Game.ui;
		// Each click moves the sprite on: Tilt, Touch, Steer, then Tilt again.
		foreach (var sprite in new[] { ui.Tilt, ui.Touch, ui.Steer, ui.Tilt }) {
			Game.Run("click OnTitlSteertouchClick");
			Assert.Same(sprite, ui.TiltSteertouch.image.sprite);
		}
		// The arrow shows on the second click of every three.
		foreach (var shown in new[] { false, true, false, false, true }) {
			Game.Run("click OnCockPitCamClick");
			Assert.Equal(shown, ui.CockPitArrow.activeSelf);
		}
	}

	[Fact]
	public void LightsBlinkArrowFacesTheMarkerBeaconSpinsHelicopterOrbits() {
		Play(1);
		Func<string, Transform> find = name => Engine.objects.Find(o => o.name == name).transform;
		var siren = find("Siren");
		var helicopter = find("Helicopter");
		var spin = siren.rotation;
		var orbit = helicopter.position;
		float radius = N.Vector3.Distance(orbit, Game.fire.transform.position);
		var blinks = new HashSet<(bool, bool)>();
		// Runs fifty single frames, one second. The renderer and light switch together, and both
		// the all-on and all-off states must be seen.
		for (int n = 0; n < Engine.fps; n++) {
			Game.Run("wait 0.02");
			blinks.Add((siren.GetComponent<MeshRenderer>().enabled, siren.GetComponent<Light>().enabled));
		}
		Assert.Equal(new[] { (false, false), (true, true) }, blinks.OrderBy(b => b.Item1));
		Assert.NotEqual(spin, siren.rotation);
		Assert.NotEqual(orbit, helicopter.position);
		// The helicopter's distance to the fire must stay the same to three decimal places.
		Assert.Equal(radius, N.Vector3.Distance(helicopter.position, Game.fire.transform.position), 3);
		var arrow = find("Arrow");
		// The arrow's rotation applied to +Z, Unity's forward, must point at the marker to within
		// 0.001.
		var facing = N.Vector3.Transform(N.Vector3.UnitZ, arrow.rotation);
		Assert.True(N.Vector3.Distance(N.Vector3.Normalize((N.Vector3)Game.stop.transform.position - arrow.position), facing) < 0.001f);
	}

	[Fact]
	public void AdmobInterstitialShowsOnceWhenNoVideoIsLeft() {
		Play(14);
		// 101 seconds ends level 14's countdown, which uses the one Heyzap video. The later
		// completion shows the AdMob interstitial exactly once.
		Game.Run("wait 101");
		Arrive();
		Game.Run("press");
		Game.Run("wait 15");
		Assert.True(Game.fire.LevelCompletePanel.activeSelf && Game.fire.admobAd.activeSelf);
		Assert.Contains("AdMob interstitial requested: " + AdmobInterstitial.InterUnit_Id, log);
		Assert.Single(log, "ad shown: AdMob interstitial");
		Assert.Single(log, "ad shown: Heyzap video default");
	}

	[Theory]
	[InlineData(2, 300, 220, 140)]
	[InlineData(3, 350, 200, 120)]
	[InlineData(6, 450, 175, 110)]
	[InlineData(7, 500, 150, 110)]
	[InlineData(10, 550, 120, 100)]
	[InlineData(12, 600, 100, 90)]
	[InlineData(15, 650, 90, 80)]
	[InlineData(0, 0, 0, 0)]
	public void StopFireLimitsFollowTheLevelAndTheFireGoesOutOnHitLimitPlusTwo(int level, int hits, int seconds, float water) {
		Play(level);
		// Level 0 has no limits: water 0, a blank timer and game over at once. For other levels,
		// after 11.5 seconds the timer shows one less than the limit. hits+1 hits do not finish
		// the fire, but the next one does; for level 2, 301 hits fall short and the 302nd
		// completes it.
		Assert.Equal(water, Game.fire.WaterSlider.value);
		Game.Run("wait 11.5");
		Assert.Equal(seconds == 0 ? "" : (seconds - 1).ToString(), Game.fire.timeLeftText.text);
		Assert.Equal(seconds == 0, Game.fire.GameOverPanel.activeSelf);
		for (int n = 0; n <= hits; n++) Game.fire.gameObject.SendMessage("OnParticleCollision", null);
		Assert.False(Game.fire.LevelCompletePanel.activeSelf);
		Game.fire.gameObject.SendMessage("OnParticleCollision", null);
		Assert.True(Game.fire.LevelCompletePanel.activeSelf);
	}

	[Fact]
	public void AMissingLevelPrefabMakesInstantiateThrowAfterTheMarkerMoved() {
		var prefab = Resources.assets["Level9Resources"];
		// Without the placeholder, Resources.Load gives null. The finally block puts it back,
		// because the dictionary is static and other tests need it.
		Resources.assets.Remove("Level9Resources");
		try {
			Play(9);
			// Engine.Try logs the exception and the frame continues, so the marker, already moved
			// to slot 8, stays there.
			Assert.Contains("exception: Instantiate: the object is null", log);
			Assert.Equal(Game.stop.LevelStopPos[8].transform.position, Game.stop.transform.position);
		} finally {
			Resources.assets["Level9Resources"] = prefab;
		}
	}
}
