// The host's part, as Unity would play it: builds the MainMenu and GamePlay scenes with blank placeholders for the art,
// runs 50 frames to a second of game time with one physics step each, and takes commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Static references to the scripts of the most recently built scene. Each build replaces them.
/// After a scene change the old references still point at destroyed objects, so callers test
/// activeInHierarchy before using them.
/// </summary>
public static class Game {
	public static MainMenu menu;
	public static FireLocateCam locate;
	public static FireBrigadeStopPoint stop;
	public static StopFire fire;
	public static WaterFire water;
	public static PlayUI ui;
	/// <summary>
	/// Set by drive and cleared by BuildPlay, so each new GamePlay scene starts with the truck
	/// outside the marker.
	/// </summary>
	static bool inMarker;

	static Game() {
		Engine.scenes["MainMenu"] = BuildMenu;
		Engine.scenes["GamePlay"] = BuildPlay;
		// Resources.Load finds placeholders for these six levels only; any other LevelNResources
		// name gives null.
		foreach (var level in new[] { 7, 9, 10, 12, 14, 15 })
			Resources.assets["Level" + level + "Resources"] = new UnityEngine.Object { name = "Level" + level + "Resources" };
	}

	public static void Main() {
		Engine.Log = Console.WriteLine;
		// LoadLevel only records the scene name. The Step after it lets Engine.Frame build the
		// scene before any command is read.
		Application.LoadLevel("MainMenu");
		Step();
		string line;
		// Reading stops at end of input or once Application.Quit sets Engine.quit. A command that
		// throws, such as wait with no number, prints its message and the loop continues.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Run(string command) {
		// The command is split on single spaces, so words[1] is the first argument. A missing
		// argument throws IndexOutOfRangeException, which Main catches.
		var words = command.Split(' ');
		switch (words[0]) {
		case "wait":
			// Each step is one fiftieth of a second: wait 0.02 runs 1 step, wait 10.5 runs 525,
			// and anything under 0.01 rounds to none. wait and show return early and add no step
			// of their own.
			for (int n = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * Engine.fps); n > 0; n--) Step();
			return;
		case "show":
			Show();
			return;
		case "click":
			Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
			break;
		case "key":
			// Case is ignored, so escape parses as KeyCode.Escape. Frame clears the key at its
			// end, so only the single step that follows sees it.
			Engine.key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
			break;
		case "drive":
			// Teleports the truck onto the marker. From this command's own step on, Step sends the
			// marker a trigger stay every frame.
			stop.FireBrigade.transform.position = stop.transform.position;
			inMarker = true;
			break;
		case "press":
			// null stands in for the pointer event data. The press goes through only while the
			// water button is live.
			if (water.gameObject.activeInHierarchy) water.OnPointerDown(null);
			break;
		case "release":
			if (water.gameObject.activeInHierarchy) water.OnPointerUp(null);
			break;
		default:
			Console.WriteLine("commands: wait S, click NAME [N], key escape, drive, press, release, show");
			return;
		}
		// Every handled command except wait and show is followed by one frame, so its effect shows
		// at once. Unknown commands run no frame.
		Step();
	}

	/// <summary>
	/// A button press: the shown script that has the public handler gets it. A locked level's button takes no press.
	/// </summary>
	static void Click(string handler, int level) {
		// Buttons start at level 2, so level 7 checks LevelBtn[5]. Levels 0 and 1 have no button
		// and always pass.
		if (handler == "OnLevelsClick" && level >= 2 && !menu.LevelBtn[level - 2].enabled) return;
		// menu is asked before ui. A script counts only while its object is live and its class has
		// a public method of that name, because GetMethod without binding flags finds public
		// methods only. The level goes along as the message value.
		var script = new MonoBehaviour[] { menu, ui }.FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy && s.GetType().GetMethod(handler) != null);
		if (script == null) Console.WriteLine("no button calls " + handler + " here");
		else script.gameObject.SendMessage(handler, level);
	}

	/// <summary>
	/// One frame, then one physics step unless time is frozen: the truck in the stop marker stays in its trigger, and a
	/// water particle system that emits hits the fire.
	/// </summary>
	static void Step() {
		Engine.Frame();
		// No physics runs while time is frozen or when no fire is live. In the menu scene, fire is
		// either null or left over from a destroyed GamePlay scene.
		if (Time.timeScale == 0 || fire == null || !fire.gameObject.activeInHierarchy) return;
		// Once the marker disables its collider, the truck stops reporting a trigger stay.
		if (inMarker && stop.GetComponent<CapsuleCollider>().enabled) stop.gameObject.SendMessage("OnTriggerStay", stop.FireBrigade.GetComponent<Collider>());
		// Only the first emitting spray counts, so three emitting systems still give one hit per
		// step, 50 a second.
		var spray = new[] { water.WaterParticleOne, water.WaterParticleTwo, water.WaterParticleThree }.FirstOrDefault(p => p.activeInHierarchy && p.GetComponent<ParticleSystem>().enableEmission);
		if (spray != null) fire.gameObject.SendMessage("OnParticleCollision", spray);
	}

	static void Show() {
		Console.WriteLine("Level " + PlayerPrefs.GetInt("Level"));
		if (fire == null || !fire.gameObject.activeInHierarchy) return;
		// A destroyed FireLocateCam still has its reference but is no longer active in the
		// hierarchy, so it is skipped.
		var camera = new[] { fire.RotatingCam, stop.Fps, stop.RccMainCam, locate.gameObject }.FirstOrDefault(c => c.activeInHierarchy);
		Console.WriteLine("timer \"" + fire.timeLeftText.text + "\", water " + fire.WaterSlider.value);
		Console.WriteLine("camera " + (camera == null ? "none" : camera.name + " " + camera.transform.position) + ", stop marker " + stop.transform.position
			+ ", fire " + fire.transform.position + ", truck " + stop.FireBrigade.transform.position);
	}

	public static void BuildMenu() {
		var canvas = Make("MenuCanvas");
		menu = canvas.AddComponent<MainMenu>();
		// The loading panel starts shown and both menu panels start hidden.
		menu.LoadingPanel = Make("LoadingPanel", canvas);
		menu.MainMenuPanel = Make("MainMenuPanel", canvas, false);
		menu.LevelsPanel = Make("LevelsPanel", canvas, false);
		// Fourteen buttons cover levels 2 to 15, with index i for level i+2. Each starts disabled
		// with a LockImage child.
		menu.LevelBtn = new Button[14];
		for (int i = 0; i < 14; i++) {
			menu.LevelBtn[i] = MakeButton("Level" + (i + 2) + "Button", menu.LevelsPanel);
			menu.LevelBtn[i].enabled = false;
			Make("LockImage", menu.LevelBtn[i].gameObject);
		}
		menu.sound = MakeButton("SoundButton", menu.MainMenuPanel);
		menu.soundOn = new Sprite { name = "soundOn" };
		menu.soundOff = new Sprite { name = "soundOff" };
		menu.sound.image.sprite = menu.soundOn;
		menu.audio = new AudioMixer();
	}

	/// <summary>
	/// Every reference is wired here, inside Engine.Frame, before the same frame sends Awake and
	/// Start, so the scripts find their fields filled.
	/// </summary>
	public static void BuildPlay() {
		inMarker = false;
		var fireObject = Make("Fire");
		fireObject.tag = "Fire";
		fireObject.transform.position = new Vector3(0, 0, 60);
		foreach (var name in new[] { "Fire", "Fire2", "Fire3", "Fire4" }) Make(name, fireObject);
		Make("FireStopSmoke", fireObject, false);
		var truck = Make("FireBrigade");
		truck.tag = "FireBrigade";
		truck.AddComponent<CapsuleCollider>();
		truck.AddComponent<Rigidbody>();
		var siren = Make("Siren", truck);
		siren.AddComponent<MeshRenderer>();
		siren.AddComponent<Light>();
		siren.AddComponent<Lights>();
		siren.AddComponent<Rotate>();
		var helicopter = Make("Helicopter");
		helicopter.transform.position = new Vector3(0, 20, 40);
		helicopter.AddComponent<RotateAroundFire>().target = fireObject;

		var marker = Make("StopPoint");
		marker.transform.position = new Vector3(0, 0, 30);
		marker.AddComponent<CapsuleCollider>();
		marker.AddComponent<MeshRenderer>().enabled = false;
		var arrow = Make("Arrow");
		arrow.AddComponent<LookAt>().target = marker.transform;
		// A panel used by several scripts is made once and the same object is handed to each, so
		// hiding it through one script hides it for all.
		var playPanel = Make("PlayPanel", null, false);
		var gameOverPanel = Make("GameOverPanel", null, false);
		var pause = Make("PauseButton", null, false);
		var drivingCam = Make("RccMainCam", null, false);
		var fps = Make("Fps", null, false);
		var slider = Make("WaterSlider", fps).AddComponent<Slider>();
		water = Make("WaterButton", fps, false).AddComponent<WaterFire>();
		water.WaterSound = water.gameObject.AddComponent<AudioSource>();
		water.WaterParticleOne = MakeParticles("WaterParticleOne", fps);
		water.WaterParticleTwo = MakeParticles("WaterParticleTwo", fps);
		water.WaterParticleThree = MakeParticles("WaterParticleThree", fps);
		water.GameOverPanel = gameOverPanel;
		water.WaterSlider = slider;

		stop = marker.AddComponent<FireBrigadeStopPoint>();
		stop.Fps = fps;
		stop.WaterButton = water.gameObject;
		stop.RccMainCam = drivingCam;
		stop.arrow = arrow;
		stop.Fire = fireObject;
		stop.FireBrigadePos = Make("FireBrigadePos");
		stop.FireBrigadePos.transform.position = new Vector3(5, 0, -5);
		// Rotating about its own position leaves it at (5, 0, -5), since the offset from the pivot
		// is zero. Only the rotation changes: a 90 degree turn about the up axis.
		stop.FireBrigadePos.transform.RotateAround(stop.FireBrigadePos.transform.position, Vector3.up, 90);
		stop.FireBrigade = truck;
		stop.PlayPanel = playPanel;
		// Slot i of LevelStopPos sits at (i*10, 0, 50) and slot i of FirePos at (i*10, 0, 70). For
		// example, slot 3 places the marker at (30, 0, 50).
		stop.LevelStopPos = Slots("LevelStopPos", 0, 50);
		stop.FirePos = Slots("FirePos", 0, 70);

		fire = fireObject.AddComponent<StopFire>();
		var rotatingCam = Make("RotatingCam", null, false);
		rotatingCam.transform.position = new Vector3(0, 10, 40);
		rotatingCam.AddComponent<RotateCam>().target = fireObject;
		fire.RotatingCam = rotatingCam;
		fire.Fps = fps;
		fire.LevelCompletePanel = Make("LevelCompletePanel", null, false);
		fire.GameOverPanel = gameOverPanel;
		fire.PlayPanel = playPanel;
		fire.pause = pause;
		fire.admobAd = Make("AdmobAd", null, false);
		fire.admobAd.AddComponent<AdmobInterstitial>();
		var timeLeftImg = Make("TimeLeftImg", null, false);
		fire.timeLeftText = Make("TimeLeftText", timeLeftImg).AddComponent<Text>();
		fire.WaterSlider = slider;

		locate = Make("FireLocateCam").AddComponent<FireLocateCam>();
		locate.FireLocateCamPositions = Slots("FireLocateCamPos", 30, 0);
		locate.RccMainCam = drivingCam;
		locate.PlayPanel = playPanel;
		locate.LevelStopPoint = marker;
		locate.StartLevelPanel = Make("StartLevelPanel");
		locate.pause = pause;
		locate.TimeLeftImg = timeLeftImg;
		locate.target = fireObject;
		// These texts have a parent, so Slots makes them hidden.
		locate.LevelHeading = Slots("LevelHeading", 0, 0, locate.StartLevelPanel);
		locate.LevelDescription = Slots("LevelDescription", 0, 0, locate.StartLevelPanel);
		locate.LevelEndtext = Slots("LevelEndtext", 0, 0, fire.LevelCompletePanel);

		ui = Make("PlayCanvas").AddComponent<PlayUI>();
		ui.PausePanel = Make("PausePanel", null, false);
		ui.PlayPanel = playPanel;
		ui.CockPitArrow = Make("CockPitArrow", null, false);
		ui.TiltSteertouch = MakeButton("TiltSteertouch", playPanel);
		ui.Tilt = new Sprite { name = "Tilt" };
		ui.Steer = new Sprite { name = "Steer" };
		ui.Touch = new Sprite { name = "Touch" };
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var made = new GameObject(name);
		// activeSelf is set directly rather than through SetActive, so building a scene writes no
		// shown or hidden lines to the log.
		made.activeSelf = active;
		if (parent != null) made.transform.parent = parent.transform;
		return made;
	}

	static Button MakeButton(string name, GameObject parent) {
		var button = Make(name, parent).AddComponent<Button>();
		button.image = button.gameObject.AddComponent<Image>();
		return button;
	}

	static GameObject MakeParticles(string name, GameObject parent) {
		var particles = Make(name, parent);
		particles.AddComponent<ParticleSystem>();
		return particles;
	}

	/// <summary>
	/// One slot a level, 15 in all, each at its own place; placed texts start hidden.
	/// </summary>
	static GameObject[] Slots(string name, float y, float z, GameObject parent = null) {
		var slots = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			// A slot starts active only when it has no parent.
			slots[i] = Make(name + (i + 1), parent, parent == null);
			slots[i].transform.position = new Vector3(i * 10, y, z);
		}
		return slots;
	}
}
