/*
 * Sets up a level and switches control between the player's car and a truck that pulls a trailer.
 * Start resets per-level save values, finds the settings object and parking spots, then runs the
 * StartGame coroutine. StartGame spawns the selected car, places it on the start spot, loads the
 * level objects, counts the coins and shows the next parking spot. It ends by calling
 * StartAFTERCOROUTINE, which fills the HUD labels and selects car mode 1. SwitchCarMode turns one
 * vehicle's controller, wheels and arrow on and the other's off, and CameraFunction aims the
 * camera rig at TempCar. While traffic is on, FixedUpdate starts CheckTraffic about every ten
 * seconds to move unseen AI cars to nearby unseen waypoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class MainCarScript : MonoBehaviour {
	
	/// <summary>
	/// 1 means the car is driven and 2 means the truck is driven; CameraFunction and FixedUpdate
	/// read it to choose the camera distance.
	/// </summary>
	public int CarMode = 1;
	public Save_score saves;
	/// <summary>
	/// ShowParkingSpot uses TimesParked+1 as the spot index, so on level 3 with TimesParked 0 it
	/// shows "parking_spot_3_1".
	/// </summary>
	public int TimesParked;
	public bool ActivateFlashBack = false;
	[HideInInspector]
	public bool FlashBackCrash = false;
	[HideInInspector]
	public bool FlashBackDrive = false;
	[HideInInspector]
	public bool FBD = false; //Used so when FlashBack is activated, it does not start a loop
	[HideInInspector]
	public bool HasTrailer = false;
	public Texture2D APzero;
	[HideInInspector]
	public GameObject[] ParkingSpotArray;
	[HideInInspector]
	public GameObject LevelObjects;
	/// <summary>
	/// Found in Start; its GameSettings component supplies the Traffic, transporter mode, spot
	/// visibility and start spot settings used below.
	/// </summary>
	private GameObject GameSettings;
	[HideInInspector]
	public GameObject TempCar;
	/// <summary>
	/// Holds the spawned car, found by its clone name one second after it is spawned. CarFunction
	/// and TruckFunction reparent it and add or remove its Rigidbody, so it must be set before
	/// SwitchCarMode runs.
	/// </summary>
	private GameObject TempCarMCS;
	[HideInInspector]
	public GameObject TempTruck;
	[HideInInspector]
	public GameObject TempTrailer;
	[HideInInspector]
	public GameObject TempLevel;
	private bool GameHasTraffic = false;
	private GameObject[] AI_Car_List;
	private GameObject[] WaypointList;
	private Plane[] planes;
	/// <summary>
	/// Starts at 8, so the first traffic check runs after about 2 seconds of counting instead of
	/// 10.
	/// </summary>
	private float TrafficCheckTimer = 8;
	/// <summary>
	/// Seconds counted since StartSwitch was set; StartCarFunction sets it back to 0.
	/// </summary>
	private float SecToStart = 0;
	public bool StartSwitch = false;
	/// <summary>
	/// Set only by CheckToStartAsTruck, for play area 1, level 2.
	/// </summary>
	private bool StartAsTruck = false;

	void FixedUpdate()
	{
		// Pressing Space only writes a log line; the mode itself changes only through
		// SwitchCarMode.
		if(Input.GetKeyDown(KeyCode.Space)){
			Debug.Log("SWITCHING CAR MODE");
		}
		
		if(GameHasTraffic){
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the timer counts fixed-step
			// time.
			TrafficCheckTimer += Time.deltaTime;
			// When the timer passes 10 it goes back to 0 and a new CheckTraffic coroutine starts.
			// That coroutine yields once per AI car, so its work is spread over several frames.
			if(TrafficCheckTimer > 10){
				TrafficCheckTimer = 0;
				StartCoroutine(CheckTraffic());
			}
		}
		
		if(StartSwitch){
			SecToStart += Time.deltaTime;
			// After 2 seconds this runs on every fixed step until StartCarFunction stops it. In
			// car mode without a truck start, it pulls the camera in by 0.5 per step and stops at
			// 7, so the distance of 25 set by CameraFunction("Start") reaches 7 after 36 steps.
			if(SecToStart > 2 ){
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack = true;
				if(CarMode == 1 && !StartAsTruck){
					transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist -= 0.5f;
					if(transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist < 7){
						transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 7f;
					}
				}
			}
		}
		
	}

	void Start () {
		// Must run first so StartAsTruck is known before StartCarFunction and CameraFunction read
		// it.
		CheckToStartAsTruck ();
		//Reset FlashBack, so when we start the level, it is reset as every level we begin with no FlashBack
		saves.FlashBackUsed = false;
		//Reset. Each game it cant start with any stars collected
		saves.StarsCollected = 0;
		// Clears the stored flashback flag to 0 for the new level.
		PlayerPrefs.SetInt("ActivateFlashBack",0);
		
		GameSettings = GameObject.Find("GAME_SETTINGS");
		LevelObjects = GameObject.Find("LevelObjects");
		ParkingSpotArray = GameObject.FindGameObjectsWithTag ("ParkingSpot");
		// Traffic is read only here, once per level start.
		GameHasTraffic = GameSettings.GetComponent<GameSettings>().Traffic;
		
		// The rest of the setup runs over several frames in StartGame.
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Called at the end of StartGame, once TempCar and TempCarMCS exist, because SwitchCarMode and
	/// CameraFunction use both.
	/// </summary>
	void StartAFTERCOROUTINE(){
		//PAUSE THE GAME UNTIL PLAYER TAKES ACTION
		saves.Pause = true;
		
		//GET THE MONEY AMOUNT
		GameObject MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();		
		
		GameObject LevelLabel = GameObject.Find("LevelLabel");
		// Pads single-digit levels: level 7 shows "07" and level 12 shows "12".
		if(saves.current_lvl < 10){
			LevelLabel.GetComponent<UILabel>().text = "0" + saves.current_lvl.ToString();
		}else{
			LevelLabel.GetComponent<UILabel>().text = saves.current_lvl.ToString();
		}

		// Counts this level as played and saves it through save_on_android.
		saves.TotalLevelsPlayed += 1;
		saves.save_on_android();
		
		if(GameSettings.GetComponent<GameSettings>().GameMode_CarTransporter){
			TempTruck = GameObject.Find("Truck_1");
		}
		// An object named Trailer_1 marks the level as having a trailer; TruckFunction,
		// AttachTrailer and CheckTraffic depend on HasTrailer and TempTrailer.
		if(GameObject.Find("Trailer_1") != null){
			HasTrailer = true;
			TempTrailer = GameObject.Find("Trailer_1");
		}
		WaypointList = GameObject.FindGameObjectsWithTag("Waypoint");

		// Begins in car mode. When transporter mode is off, SwitchCarMode only records the mode.
		SwitchCarMode(1);
		
		// Sets up the starting view with a camera distance of 25, which FixedUpdate later pulls
		// in.
		CameraFunction("Start");
	}
	/// <summary>
	/// Turns on only the spot whose name matches the current level and the next index; all other
	/// spots are left as they are.
	/// </summary>
	public void ShowParkingSpot(){
		for(int i = 0; i < ParkingSpotArray.Length;i++){
			if(ParkingSpotArray[i].name == "parking_spot_" + saves.current_lvl + "_" + (TimesParked+1)){
				ParkingSpotArray[i].gameObject.SetActive(true);	
			}
		}
	}
	/// <summary>
	/// Turns off every spot unless the settings make spots visible. StartGame calls this before
	/// ShowParkingSpot, so only the next spot stays active.
	/// </summary>
	public void HideParkingSpots(){
		if(GameSettings != null){
			if(!GameSettings.GetComponent<GameSettings>().MakeSpotsVisible){
				for(int i = 0; i < ParkingSpotArray.Length;i++){
					ParkingSpotArray[i].gameObject.SetActive(false);	
				}
			}
		}
	}
	public void AddLevelObjects(){
		Debug.Log("Levels/Level_" + saves.PlayArea + "/LevelObjects_" + saves.current_lvl);
		// For PlayArea 1 and level 4 the path is "Levels/Level_1/LevelObjects_4"; the instance is
		// then placed at the origin.
		TempLevel = (GameObject)Instantiate(Resources.Load("Levels/Level_" + saves.PlayArea + "/LevelObjects_" + saves.current_lvl,typeof (GameObject)));
		TempLevel.transform.position = new Vector3(0,0,0);
		//SPECIAL CONDITION FOR SNOW LEVEL FORLK
		if(Application.loadedLevelName == "GameLevel2"){
			// In the scene GameLevel2, the level objects go to this fixed offset instead of the
			// origin.
			TempLevel.transform.position = new Vector3(-6.746f,4.85f,-46.678f);
		}
	}
	private void SetCarPosition(){
		// Copies the position of the start spot "parking_spot_<level>_<StartAtSpot>". Only its yaw
		// is copied below, so the car keeps its own pitch and roll.
		TempCar.transform.position = GameObject.Find("parking_spot_" + saves.current_lvl + "_" + GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.position;
		Vector3 angle = TempCar.transform.rotation.eulerAngles;
		angle.y = GameObject.Find("parking_spot_" + saves.current_lvl + "_" + GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.rotation.eulerAngles.y;
		TempCar.transform.eulerAngles = angle;
	}
	/// <summary>
	/// Vehicles are toggled only in transporter mode. The old vehicle is switched off before the
	/// new one is switched on, so TempCar ends on the car in mode 1 and on the truck in mode 2.
	/// </summary>
	public void SwitchCarMode(int num){
		CarMode = num;
		if(CarMode == 1){
			if(GameSettings.GetComponent<GameSettings>().GameMode_CarTransporter){
				//Toggle off Truck Stuff
				TruckFunction(false);
				//Toggle on Car Stuff
				CarFunction(true);
			}
		}else if(CarMode == 2){
			if(GameSettings.GetComponent<GameSettings>().GameMode_CarTransporter){
				//Toggle off Car Stuff
				CarFunction(false);	
				//Toggle on Truck Stuff
				TruckFunction(true);
			}
		}
	}
	public void CarFunction(bool SET){
		// TempCar is looked up again by clone name on every call, even when the car is being
		// disabled.
		TempCar = GameObject.Find("Car_" + saves.SelectedCar + "(Clone)");
		if(SET){
			// Taking the car off the trailer and giving it a Rigidbody again lets it drive on its
			// own.
			TempCarMCS.transform.parent = null; 
			if(TempCarMCS.GetComponent<Rigidbody>() == null){
				 TempCarMCS.AddComponent<Rigidbody>();
			}
			CameraFunction("Back");	
		}
		
		// Wheel colliders, Wheel scripts, arrow, controller, input, audio and ParkingSpot are all
		// switched together with SET.
		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET; 
		
		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET; 
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET; 
		
		TempCar.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		TempCar.GetComponent<CarController>().enabled = SET;
		TempCar.GetComponent<CarUserControl>().enabled = SET;
		TempCar.GetComponent<CarAudio>().enabled = SET;
		TempCar.GetComponent<ParkingSpot>().enabled = SET;
	
	}
	public void TruckFunction(bool SET){
		TempTruck = GameObject.Find("Truck_1");
		if(SET){
			// Making the truck TempCar points the camera and the traffic distance checks at the
			// truck.
			TempCar = TempTruck; 
			// Parenting the car to the trailer and removing its Rigidbody lets the car move with
			// the trailer. This needs TempTrailer, which is set in StartAFTERCOROUTINE.
			TempCarMCS.transform.parent = TempTrailer.transform;
			Destroy(TempCarMCS.GetComponent<Rigidbody>());	
			CameraFunction("Back");
		}	
		
		TempTruck.GetComponent<CarController>().enabled = SET;
		TempTruck.GetComponent<CarUserControl>().enabled = SET;
		TempTruck.GetComponent<CarAudio>().enabled = SET;
		TempTruck.GetComponent<ParkingSpot>().enabled = SET;
		
		TempTruck.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET; 
		
		TempTruck.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET; 
		TempTruck.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET; 
		
		// A disabled truck is kinematic, so physics does not move it.
		TempTruck.GetComponent<Rigidbody>().isKinematic = !SET;

		TempTruck.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		if(SET){
			// Adds a new HingeJoint to the trailer each time truck mode is switched on.
			AttachTrailer();
		}
		
		if(HasTrailer){
			// The ramp, platform and trailer body show only while the truck is disabled. The
			// trailer's back wheels follow SET.
			TempTrailer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			TempTrailer.GetComponent<Rigidbody>().isKinematic = !SET;
			TempTrailer.transform.Find("CarTransporter").transform.Find("Ramp").GetComponent<MeshRenderer>().enabled = !SET;		
			TempTrailer.transform.Find("CarTransporter").transform.Find("Ramp").transform.Find("Platform").gameObject.SetActive(!SET);
			TempTrailer.transform.Find("CarTransporter").transform.Find("Ramp").transform.Find("TrailerBody").gameObject.SetActive(!SET);
			TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
			TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
			// The trailer's front wheels stay disabled in both modes.
			TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = false;
			TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = false; 
			TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET; 
			TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET; 
			TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = false; 
			TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = false; 
		}
		if(SET){
			// An enabled truck moves freely. A disabled truck is frozen on every position and
			// rotation axis.
			TempTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}else{
			TempTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation
				| RigidbodyConstraints.FreezePositionX
				| RigidbodyConstraints.FreezePositionY
				| RigidbodyConstraints.FreezePositionZ;
		}
		
	}
	/// <summary>
	/// Sets the distance by mode (7 for the car, 25 for the truck) and targets TempCar; on the
	/// first setup of a truck start it targets the truck at 25. "Back" and "Front" set only their
	/// own HUD flag, "None" clears all six flags, and other strings change only the distance and
	/// target.
	/// </summary>
	public void CameraFunction(string dir,bool FirstSet = false){
		if(CarMode == 1){
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 7;
		}
		if(CarMode == 2){
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
		}
		
		transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempCar.transform);
		if(FirstSet && StartAsTruck){
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempTruck.transform);
		}
		
		if(dir == "Back"){
			GameObject HUDCAM = GameObject.Find("UI Root");
			HUDCAM.GetComponent<HUD_CameraScript>().GotoBack = true;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoFront = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoLeft = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoRight = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTop = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "Front"){
			GameObject HUDCAM = GameObject.Find("UI Root");
			HUDCAM.GetComponent<HUD_CameraScript>().GotoBack = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoFront = true;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoLeft = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoRight = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTop = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "None"){
			GameObject HUDCAM = GameObject.Find("UI Root");
			HUDCAM.GetComponent<HUD_CameraScript>().GotoBack = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoFront = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoLeft = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoRight = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTop = false;
			HUDCAM.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "Start"){
			// Clears the HUD flags and passes FirstSet so a truck start targets the truck. It then
			// forces a distance of 25 and sets the inner pivot angles to the HUD's
			// StartCamPosition.
			CameraFunction("None",true);
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").transform.localEulerAngles = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().StartCamPosition;
		}
	}
	/// <summary>
	/// Joins the trailer to the truck's rigidbody with a hinge around the vertical axis. The hinge
	/// uses a spring and damper of 1 and limits the swing to between -90 and 90 degrees.
	/// </summary>
	public void AttachTrailer(){
		if(TempTruck == null){
			// A fallback lookup for when TruckFunction has not set the truck yet.
			TempTruck = GameObject.Find("Truck_1");
		}
		if(GameObject.Find("Trailer_1") != null){
			HasTrailer = true;
		}
		
		if(HasTrailer){
			JointSpring spring = new JointSpring();
			spring.spring = 1;
			spring.damper = 1;
			
			JointLimits limits = new JointLimits();
			limits.min = -90f;
			limits.max = 90f;
			
			HingeJoint hinge = TempTrailer.AddComponent<HingeJoint>();
			hinge.connectedBody = TempTruck.rigidbody;
			hinge.axis = new Vector3(0,1,0);
			hinge.useSpring = true;				
			hinge.spring = spring;
			hinge.useLimits = true;
			hinge.limits = limits;
		}
	}
	public void CheckToStartAsTruck(){
		if(saves.PlayArea == 1 && saves.current_lvl == 2){
			StartAsTruck = true;
		}
	}
	/// <summary>
	/// Stops the countdown in FixedUpdate, clears the HUD start flag, switches to the truck on a
	/// truck-start level and then unpauses the game.
	/// </summary>
	public void StartCarFunction(){
		SecToStart = 0;
		StartSwitch = false;
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack = false;
		if(StartAsTruck){
			SwitchCarMode(2);
		}
		saves.Pause = false;
	}
	
	/// <summary>
	/// First collects waypoints near the driven vehicle that are off camera. Then each AI car that
	/// is off camera is moved to a random collected waypoint, its CarAI_Basic state is reset, and
	/// that waypoint is removed so no two cars share it. The coroutine yields one frame after each
	/// AI car while waypoints remain.
	/// </summary>
	IEnumerator CheckTraffic(){
		List<GameObject> InRangeList = new List<GameObject>();
		GameObject camera = GameObject.Find("Main Camera");
		planes = GeometryUtility.CalculateFrustumPlanes(camera.camera);
		
		foreach(GameObject wp in WaypointList){
			// TempCar is the truck in truck mode, so distances are measured from whichever vehicle
			// is driven.
			Vector3 diff = wp.transform.position - TempCar.transform.position;
			// Without a trailer, diff2 is zero and the condition below ignores it.
			Vector3 diff2 = HasTrailer ? wp.transform.position - TempTrailer.transform.position : Vector3.zero;
 
			float curDistance = diff.sqrMagnitude;
			float curDistance2 = diff2.sqrMagnitude;
			// The distances are squared. Below 15000 means within about 122 units of the driven
			// vehicle, and above 700 means farther than about 26 units from the trailer, if the
			// level has one.
			if(curDistance < 15000 && (!HasTrailer || curDistance2 > 700)){
				//Checks if in camera. If seen, do nothing
				if(!GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds)){
					InRangeList.Add(wp);
				}
			}
		}
		if(InRangeList.Count > 0){
			foreach(GameObject ai in AI_Car_List){
				if(InRangeList.Count > 0){
					if(!GeometryUtility.TestPlanesAABB(planes, ai.renderer.bounds)){
						int ran = UnityEngine.Random.Range(0, InRangeList.Count);
						ai.GetComponent<CarAI_Basic>().enabled = true;
						ai.GetComponent<CarAI_Basic>().Crashed = false;					
						ai.GetComponent<CarAI_Basic>().Turning = false;
						ai.GetComponent<CarAI_Basic>().TurnedAmmount = 0;
						ai.GetComponent<CarAI_Basic>().dirNum = 0;
						ai.GetComponent<CarAI_Basic>().TakeWP = false;
						ai.GetComponent<CarAI_Basic>().tmp = InRangeList[ran].transform.rotation.eulerAngles;
						ai.transform.position = InRangeList[ran].transform.position;
						// Faces the car opposite to the waypoint's yaw: a waypoint at 90 degrees
						// gives 270.
						ai.transform.rotation = Quaternion.Euler(0,InRangeList[ran].transform.eulerAngles.y + 180,0);
						InRangeList.RemoveAt(ran);
					}
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// Waits one frame before spawning the car, then waits one second before finding the clone by
	/// name and reading the AI list.
	/// </summary>
	IEnumerator StartGame () {
		//Wait for the game to load the current level number we need
		yield return null;
		TempCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + saves.SelectedCar,typeof (GameObject)));
		SetCarPosition ();	
		yield return new WaitForSeconds(1);
		TempCarMCS = GameObject.Find("Car_" + saves.SelectedCar + "(Clone)");
		yield return null;
		
		// The AI list is gathered once here; CheckTraffic uses only these cars.
		AI_Car_List = GameObject.FindGameObjectsWithTag("AI");
		yield return null;
		
		// Level objects are loaded before the coins are counted, so coins inside the level prefab
		// are included.
		AddLevelObjects();
		yield return new WaitForSeconds(0.25f);

		//This needs to go here since this is where the we set the STARS to be counted when level loads
		TempCar.GetComponent<ParkingSpot>().CoinArray = GameObject.FindGameObjectsWithTag("Coin");
		// TotalStars and StarsFound both get the coin count. The label then shows StarsCollected,
		// reset to 0 in Start, over that count, such as "0/5".
		saves.TotalStars = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		TempCar.GetComponent<ParkingSpot>().StarsFound = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		//Set the UI Display of Stars to be + our player saves.
		GameObject CollectedStars = GameObject.Find("CollectedStarsLabel");
		CollectedStars.GetComponent<UILabel>().text = saves.StarsCollected + "/" + TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		yield return null;
		
		HideParkingSpots();
		yield return null;
		
		ShowParkingSpot ();
		//Start the Game
		StartSwitch = true;
		
		// StartSwitch is already true here, so the FixedUpdate countdown starts as the HUD is
		// filled and the loading screen is opened.
		StartAFTERCOROUTINE();
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(1);
	}
}
