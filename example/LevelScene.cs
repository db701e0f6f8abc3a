/*
 * Builds in code the objects a scene load would create. Start resets the engine, stores the run's
 * mode, area, level and flags in static fields, installs Build as the engine's scene builder and
 * requests "GameLevel". Build then runs for that load and for every later one; because the statics
 * persist, a reload rebuilds the same level. Every scene gets a main camera. Scenes whose names
 * start with "GameLevel" also get the saves, settings, music, the car with its camera rig, the HUD
 * from BuildHud and the level from BuildLevel. Set writes fields by reflection, private ones
 * included.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a scene in code, as the engine would load it (engine scenes are not written): for a level
/// name, the level with every object the scripts look up by name or tag, their inspector values
/// and the prefabs; for any other name, just a main camera.
/// </summary>
public static class LevelScene {
	/// <summary>
	/// These defaults apply if Build runs without Start. Mode is matched against the GameSettings
	/// field "GameMode_" + Mode and against "CarTransporter".
	/// </summary>
	public static string Mode = "Parking";
	public static int Area = 1;
	public static int Level = 1;
	public static bool Health;
	public static bool Traffic;
	public static bool Tutorial;

	/// <summary>
	/// A new run: empty engine, no purchases, then the level scene "GameLevel" is loaded.
	/// </summary>
	public static void Start(string mode, int area, int level, bool health, bool traffic, bool tutorial = false){
		// Reset clears the scene, the prefs and the registered prefabs, so no earlier run's
		// progress, prefabs or purchase requests carry over.
		Engine.Reset();
		Unibiller.Requests.Clear();
		Mode = mode;
		Area = area;
		Level = level;
		Health = health;
		Traffic = traffic;
		Tutorial = tutorial;
		// BuildScene must be installed before LoadLevel. Outside a frame, Engine.LoadLevel flushes
		// at once: it removes the old objects and then calls BuildScene with the scene name.
		Engine.BuildScene = Build;
		Application.LoadLevel("GameLevel");
	}

	public static void Build(string scene){
		GameObject cam = Obj("Main Camera", null, 0, 30, -40);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = new Vector3(30, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<GrayscaleEffect>().enabled = false;
		// A prefix test, so any "GameLevel..." name builds the level; every other scene gets only
		// the camera.
		if(!scene.StartsWith("GameLevel")){
			return;
		}

		Save_score saves = Obj("Saves").AddComponent<Save_score>();
		saves.PlayArea = Area;
		saves.current_lvl = Level;
		saves.SelectedCar = 1;
		saves.Tutorial = Tutorial;
		saves.AdmobAdCode = "example";

		GameSettings settings = Obj("GAME_SETTINGS").AddComponent<GameSettings>();
		GameSettings.GModes modes = new GameSettings.GModes();
		// The field is found by name. A mode with no matching field makes GetField return null,
		// and the call then throws.
		Set(modes, "GameMode_" + Mode, true);
		GameSettings.AdditionalSet additional = new GameSettings.AdditionalSet();
		additional.HealthBar = Health;
		additional.Traffic = Traffic;
		Set(settings, "GameModes", modes);
		Set(settings, "ParkingMode", new GameSettings.ParkMode());
		Set(settings, "ParkingMultiple", new GameSettings.ParkMultiple());
		Set(settings, "AdditionalSettings", additional);

		MenuSongScript music = Obj("MenuSong").AddComponent<MenuSongScript>();
		music.MenuSong = Clip("MenuSong");
		music.GameSong = Clip("GameSong");
		// The UI camera's height of 1000 is what Button's 1000 + y offsets against, so buttons
		// land at screen (x, y).
		Camera uiCamera = Obj("UICamera", null, 0, 1000, 0).AddComponent<Camera>();

		GameObject car = Obj("Car");
		// The car, HUD, pause menu and level_complete all hold this one Save_score instance.
		car.AddComponent<MainCarScript>().saves = saves;
		GameObject rig = Obj("Car Camera Rig1", car);
		rig.AddComponent<ProtectCameraFromWallClip>();
		rig.AddComponent<AutoCam>();
		// The nested Pivot/Pivot is the path that HUD_CameraScript and Status follow through
		// Find("Pivot").Find("Pivot").
		Obj("Pivot", Obj("Pivot", rig));

		BuildHud(saves, uiCamera);
		BuildLevel(saves);
	}

	static void BuildHud(Save_score saves, Camera uiCamera){
		GameObject root = Obj("UI Root");
		HUD_CameraScript hud = root.AddComponent<HUD_CameraScript>();
		hud.saves = saves;
		hud.StartCamPosition = new Vector3(10, 135, 0);
		AudioSource sounds = root.AddComponent<AudioSource>();
		// One AudioSource serves every sound slot, so all PlayOneShot clips end up in its single
		// played list.
		hud.FinishSoundSource1 = hud.FinishSoundSource2 = hud.FinishSoundSource3 = sounds;
		hud.StarSoundSource = hud.CarCrashSource = hud.BuySoundSource = sounds;
		hud.FinishSound1 = Clip("FinishSound1");
		hud.FinishSound2 = Clip("FinishSound2");
		hud.FinishSound3 = Clip("FinishSound3");
		hud.StarSound = Clip("StarSound");
		hud.CarCrash = Clip("CarCrash");
		hud.BuySound = Clip("BuySound");
		PauseMenuScript menu = root.AddComponent<PauseMenuScript>();
		// The menu stays disabled until HudCameraScript.PauseButton enables it.
		menu.enabled = false;
		menu.saves = saves;
		root.AddComponent<level_complete>().saves = saves;

		foreach(string label in new[] { "MoneyLabel", "LevelLabel", "CollectedStarsLabel", "TimeLabel", "HealthText", "ScoreCounterScript" }){
			Obj(label, root).AddComponent<UILabel>();
		}
		GameObject.Find("ScoreCounterScript").AddComponent<score_counter>();
		// Status reports this width as the health.
		Obj("HealthBar", root).AddComponent<UITexture>().width = 300;
		Obj("NGUISlider", root).AddComponent<UISlider>();
		GameObject loading = Obj("NGUI_LoadingUP", root);
		loading.AddComponent<LoadingScreen>().LoadingPanel = Obj("LoadingPanel", loading);
		GameObject tutorial = Obj("NGUI_Tutorial", root);
		tutorial.AddComponent<TutorialScript>();
		// Three inactive step children for TutorialScript.NextTutorial to show one at a time.
		for(int i = 1; i <= 3; i++){
			Obj("TutorialStep" + i, tutorial).SetActive(false);
		}
		Obj("GoogleGamesManager", root).AddComponent<GoogleScript>();
		// Relative to the UI camera this is screen point (-300, -150).
		GameObject wheel = Obj("SteeringWheel", root, -300, 850, 10);
		wheel.AddComponent<UIWidget>();
		wheel.AddComponent<NGUI_Steering>().camera = uiCamera;

		GameObject pause = Obj("PauseMenu", root);
		string[] buttons = { "Resume_btn", "Skip_btn", "select_btn", "more_btn", "customize_btn", "replay_btn", "Settings_btn" };
		for(int i = 0; i < buttons.Length; i++){
			// Buttons are stacked 50 apart: Resume_btn at screen y 200, down to Settings_btn at
			// -100.
			Button(buttons[i], pause, 0, 200 - 50 * i);
		}
		GameObject settingsMenu = Obj("SettingsMenu", pause);
		Button("DoneButton", settingsMenu, 300, 200);
		Button("QualityButton", settingsMenu, 300, 150);
		Button("MuteSound", settingsMenu, 300, 100);
		Button("MuteMusic", settingsMenu, 300, 50);
		menu.S1 = Indicator("S1", settingsMenu);
		menu.S2 = Indicator("S2", settingsMenu);
		menu.S3 = Indicator("S3", settingsMenu);
		GameObject ays = Obj("AYS", pause);
		GameObject background = Obj("aysbg", ays);
		Obj("Label1", background).AddComponent<UILabel>();
		Obj("Label2", background).AddComponent<UILabel>();
		Button("AYS_Yes", ays, -300, 200);
		Button("AYS_No", ays, -300, 150);
		menu.PauseMenu = pause;
		menu.SettingsMenu = settingsMenu;
		menu.AYS = ays;
		// The sub-menus and the pause menu are hidden only after their children are built and
		// assigned to the menu script.
		settingsMenu.SetActive(false);
		ays.SetActive(false);
		pause.SetActive(false);
	}

	static void BuildLevel(Save_score saves){
		Obj("LevelObjects");
		// Each row holds x, z and yaw for one spot.
		float[,] spots = { { 0, 0, 90 }, { 0, 30, 0 }, { 30, 30, 180 }, { 30, 60, 270 } };
		for(int n = 0; n < 4; n++){
			// The level number in the name gives each level's spots distinct names, for example
			// "parking_spot_1_0".
			GameObject spot = Obj("parking_spot_" + Level + "_" + n, null, spots[n, 0], 0, spots[n, 1]);
			spot.tag = "ParkingSpot";
			spot.transform.eulerAngles = new Vector3(0, spots[n, 2], 0);
			spot.AddComponent<Collider>();
			spot.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.1f);
			spot.AddComponent<FinishSpotFader>();
			Obj("HIT1", spot).AddComponent<Collider>();
			Obj("HIT2", spot).AddComponent<Collider>();
		}
		Obj("Wall", null, -10, 0, 10).AddComponent<Collider>();
		GameObject gate = Obj("Gate", null, 10, 0, 10);
		gate.AddComponent<Collider>();
		gate.AddComponent<Animation>();
		gate.AddComponent<GateBarrierScript>().GO = gate;
		GameObject tree = Obj("Tree", null, -15, 0, 25);
		tree.transform.eulerAngles = new Vector3(5, 0, 3);
		tree.AddComponent<RandomYRotation>();
		GameObject parked = Obj("Car1Prefab", null, 15, 0, 25);
		parked.AddComponent<Collider>();
		parked.AddComponent<MeshRenderer>();
		parked.AddComponent<RandomYRotationCar>();
		RandomCarTexture textures = parked.AddComponent<RandomCarTexture>();
		for(int i = 1; i <= 5; i++){
			Texture2D blank = new Texture2D();
			blank.name = "Tex" + i;
			Set(textures, "Tex" + i, blank);
		}

		// Transporter mode adds a drivable truck at (-20, 0) with a trailer 12 units behind it,
		// plus wheels and a ramp.
		if(Mode == "CarTransporter"){
			Vehicle("Truck_1", saves, -20, 0);
			GameObject trailer = Obj("Trailer_1", null, -20, 0, -12);
			trailer.AddComponent<Rigidbody>();
			trailer.AddComponent<Collider>();
			GameObject ramp = Obj("Ramp", Obj("CarTransporter", trailer));
			ramp.AddComponent<MeshRenderer>();
			Obj("Platform", ramp);
			Obj("TrailerBody", ramp);
			Wheels(trailer);
		}
		if(Traffic){
			// Rows are x, z pairs; the waypoints face yaw 0, 90, 180 and 270 in turn.
			float[,] cars = { { 5, 10 }, { 50, -80 } };
			float[,] waypoints = { { 0, -60 }, { 20, -70 }, { 0, 20 }, { 0, -200 } };
			for(int i = 0; i < 2; i++){
				GameObject ai = Obj("AI_Car", null, cars[i, 0], 0, cars[i, 1]);
				ai.tag = "AI";
				ai.AddComponent<CarAI_Basic>();
				ai.AddComponent<MeshRenderer>();
				ai.AddComponent<Collider>();
			}
			for(int i = 0; i < 4; i++){
				GameObject waypoint = Obj("Waypoint" + i, null, waypoints[i, 0], 0, waypoints[i, 1]);
				waypoint.tag = "Waypoint";
				waypoint.transform.eulerAngles = new Vector3(0, 90 * i, 0);
				waypoint.AddComponent<MeshRenderer>();
			}
		}

		// Car_1 is built like any vehicle; Register then takes it and its children out of the
		// scene, leaving it as the prefab "Cars/Car_1".
		GameObject prefab = Vehicle("Car_1", saves, 0, 0);
		prefab.AddComponent<FlashBackScript>().saves = saves;
		Resources.Register("Cars/Car_1", prefab);
		GameObject stars = Obj("LevelObjects_" + Level);
		for(int i = 0; i < 3; i++){
			GameObject star = Obj("PickUpCoin", stars, 5 * i, 0, 15);
			star.tag = "Coin";
			star.AddComponent<Collider>();
		}
		// The coins become a prefab the same way. For example, area 2, level 3 registers
		// "Levels/Level_2/LevelObjects_3".
		Resources.Register("Levels/Level_" + Area + "/LevelObjects_" + Level, stars);
	}

	/// <summary>
	/// A drivable car or truck, with its wheel hubs and its arrow.
	/// </summary>
	static GameObject Vehicle(string name, Save_score saves, float x, float z){
		GameObject vehicle = Obj(name, null, x, 0, z);
		vehicle.AddComponent<CarController>();
		vehicle.AddComponent<CarUserControl>();
		vehicle.AddComponent<CarAudio>();
		vehicle.AddComponent<ParkingSpot>().saves = saves;
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<Collider>();
		Wheels(vehicle);
		// Obj sets a world position, so the arrow sits 2 units above the vehicle's x and z.
		GameObject arrow = Obj("Arrow", vehicle, x, 2, z);
		arrow.AddComponent<MeshRenderer>();
		arrow.AddComponent<DirectionalArrow>();
		return vehicle;
	}

	static void Wheels(GameObject vehicle){
		foreach(string hub in new[] { "Back Left", "Back Right", "Front Left", "Front Right" }){
			GameObject wheel = Obj("Wheel Hub " + hub, vehicle);
			wheel.AddComponent<WheelCollider>();
			wheel.AddComponent<Wheel>();
		}
	}

	/// <summary>
	/// The parent is set before the position, and the position is in world space.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0){
		GameObject go = new GameObject(name);
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A UI button at screen point (x, y) of the UI camera, with a box the tap's ray can hit.
	/// </summary>
	static void Button(string name, GameObject parent, float x, float y){
		// The box is 100 by 40 around (x, 1000+y, 10). A tap at screen (x, y) casts from (x,
		// 1000+y, 0) along +z, so it crosses the box; Raycast keeps the nearest hit.
		Obj(name, parent, x, 1000 + y, 10).AddComponent<Collider>().size = new Vector3(100, 40, 1);
	}

	static GameObject Indicator(string name, GameObject parent){
		GameObject indicator = Obj(name, parent);
		// The indicator starts fully transparent.
		indicator.AddComponent<UITexture>().color = new Color(1, 1, 1, 0);
		return indicator;
	}

	static AudioClip Clip(string name){
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Sets an inspector value, private ones too, as the engine does when it loads a scene.
	/// </summary>
	static void Set(object target, string field, object value){
		// Only instance fields are searched, so a static field is not found.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
