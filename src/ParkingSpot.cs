/*
 * Drives one level's parking run from the car object: it detects parking, runs the countdown,
 * collects coins, applies crash damage and ends the level as won or failed. Trigger contacts set
 * three flags, and when HIT1, HIT2 and the current numbered spot are all touched the car counts as
 * provisionally parked. Update then counts three seconds down while the car is almost still.
 * CarParked raises the park count and either finishes the level through CheckFinalParking or shows
 * the next spot. Collisions with unlisted objects either drain health or start a one-second timer
 * that ends in Crash. State is shared through the Save_score object, the car's MainCarScript, the
 * GAME_SETTINGS component and PlayerPrefs keys.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {
	public Save_score saves;
	MainCarScript MCS;
	/// <summary>
	/// Raised on each coin pickup and compared with CoinArray.Length to set the all-coins flag and,
	/// in collect-and-park mode, to allow the countdown.
	/// </summary>
	public int CoinsCollected = 0;
	GameObject HealthBar;
	GameObject HealthBarText;
	GameObject HealthBarObject;
	/// <summary>
	/// Remaining health; replaced from GAME_SETTINGS in Start when the health bar is on, and
	/// lowered by DamageCar.
	/// </summary>
	public int HealthAmmount = 1;
	[HideInInspector] public int HealthOriginal = 1;
	/// <summary>
	/// Full pixel width of the health bar texture, taken in Start; damage shrinks the bar by a
	/// share of it.
	/// </summary>
	float HealthXScale = 1f;
	public bool Crashed = false;
	public bool OnTrailer = false;
	[HideInInspector] public GameObject[] CoinArray;
	/// <summary>
	/// True while the car sits on the current target spot with both HIT markers, which lets the
	/// countdown run; it is cleared by a flashback, by leaving that spot or by a completed park.
	/// </summary>
	bool TempParked = false;
	GameObject TempParkingSpot;
	public GameObject wheel_obj;
	GameObject PickupShowObject;
	/// <summary>
	/// Seconds left on the park countdown; reset to 3 on each frame that TempParked is false.
	/// </summary>
	public float targetTime = 3f;
	GameObject UI_target;
	UISprite yourSprite;
	bool CarParkedFinal = false;
	/// <summary>
	/// Latch so that CarParked runs only once when the countdown passes zero; it is cleared
	/// together with the timer reset.
	/// </summary>
	bool AddParkedSwitch;
	bool hit1;
	bool hit2;
	bool hitspot;
	public int StarsFound = 1;

	GameObject GameSettings;

	//CrashTimer
	bool CrashTimerBool = false;
	/// <summary>
	/// Seconds since a crash was triggered; Crash runs once this passes one second.
	/// </summary>
	float CrashTimer = 0f;
	GameObject CountG;
	/// <summary>
	/// Disables the component in menu and loading scenes, so its Start and Update do not run there.
	/// </summary>
	void Awake () {
		if(Application.loadedLevelName == "CustomizeMenu" || Application.loadedLevelName == "LoadingScene"
		   || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu" 
		)
			this.enabled = false;
	}
		
	void Start () {
		if(Analytics.gua != null && Application.loadedLevelName != "CustomizeMenu")
			Analytics.gua.sendEventHit("Levels", saves.PlayArea+"_"+saves.current_lvl, "Start", 0);

		CountG = GameObject.Find("TimeLabel");
		GameSettings = GameObject.Find("GAME_SETTINGS");

		MCS = GameObject.Find ("Car").GetComponent<MainCarScript>();
		// Resets the PlayerPrefs mirrors for the new level: the park count comes from the car, the
		// radar is on and the all-coins flag is off.
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar", 1);
		PlayerPrefs.SetInt("AllCoinsCollected", 0);
		PlayerPrefs.SetInt("current_lvl", saves.current_lvl);

		if (GameSettings.GetComponent<GameSettings>().ChangeItemWhenParked == true)
			saves.PickupShowObject_on = false;
		

		HealthBar = GameObject.Find("HealthBar");
		HealthBarText = GameObject.Find("HealthText");

		// With the health bar on, health and the bar's full width are captured here, and
		// ChangeHealthBarWidth scales damage by these two values. With it off, the bar and its
		// text are hidden.
		if (GameSettings.GetComponent<GameSettings>().HealthBar == true)
		{
			HealthAmmount = GameSettings.GetComponent<GameSettings>().HealthAmmount;
			HealthOriginal = HealthAmmount;
			HealthXScale = HealthBar.GetComponent<UITexture>().width;
		}
		else
		{
			HealthBar.gameObject.SetActive(false);
			HealthBarText.gameObject.SetActive(false);
		}

		CountG.GetComponent<UILabel>().text =  string.Empty;
	}

	void Update () {
		if(MCS!=null)
		{
			// A flashback cancels any pending park, which in turn resets the countdown below.
			if(MCS.ActivateFlashBack)
			{
				TempParked = false;
			}
		}

		//CrashTimer
		if(CrashTimerBool)
		{
			// Crash delay: while CrashTimerBool is set, time accumulates until it exceeds one
			// second, then Crash runs once and both the timer and the car's FlashBackCrash are
			// cleared.
			CrashTimer += Time.deltaTime;

			if(CrashTimer>1f)
			{
				CrashTimerBool = false;
				CrashTimer = 0f;
				Crash();
				MCS.FlashBackCrash = false;
			}
		}

		// Parking logic stops once the level is won or failed.
		if(saves.level_comp==false && saves.level_failed==false)
		{
			if (TempParked == true)
			{
				// The countdown only advances on frames where speed is below 1 and the game is not
				// paused. Moving again halts it without resetting it, since targetTime is only
				// reset when TempParked goes false.
				if (rigidbody.velocity.magnitude < 1f && saves.Pause == false)
				{
					if(GameSettings.GetComponent<GameSettings>().GameMode_CollectAndParking == true)
					{
						// In collect-and-park mode the countdown waits until every coin in
						// CoinArray has been picked up.
						if(CoinsCollected>=CoinArray.Length)
							ParkingCountDownFunction();
					}
					else
					{
						ParkingCountDownFunction();
					}
				}
			}

			if (TempParked == false)
			{
				targetTime = 3f;
				AddParkedSwitch = false;
			}
		}
	}

	
	/// <summary>
	/// Records a finished park: it raises TimesParked and mirrors it to PlayerPrefs, clears the
	/// contact flags so the next spot needs fresh trigger entries, drops the arrow target and hides
	/// the spots. TimesParked is raised before CheckFinalParking, so the count includes this park;
	/// if the level is not done, the next spot is shown.
	/// </summary>
	public void CarParked()
	{
		MCS.TimesParked ++;

		TempParked = false;
		hit1 = false;
		hit2 = false;
		hitspot = false;
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar", 1);

		if(GameObject.Find("Arrow")!=null)
			GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Target = null;

		MCS.HideParkingSpots();

		if(CheckFinalParking()==false)
			CheckNextParkingSpot();
	}

	/// <summary>
	/// Shows the next spot. In car transporter mode it also switches the car mode by park count:
	/// after the first park it uses mode 2, or mode 1 in area 1 level 2; after the second park it
	/// uses mode 1.
	/// </summary>
	public void CheckNextParkingSpot()
	{
		MCS.ShowParkingSpot();

		if(GameSettings.GetComponent<GameSettings>().GameMode_CarTransporter == true)
		{
			if(MCS.TimesParked == 1)
			{
				if(saves.PlayArea==1 && saves.current_lvl==2)
				{
					MCS.SwitchCarMode(1);
				}
				else
				{
					MCS.SwitchCarMode(2);
				}
			}
			else if(MCS.TimesParked == 2)
			{
				MCS.SwitchCarMode(1);
			}
		}
	}

	bool CheckFinalParking()
	{
		bool ParkingComplete = false;

		GameObject UIRootObject = GameObject.Find("UI Root");
		
		// Random.Range(0,4) gives 0 to 3; both 0 and 3 play finish sound 1, so that sound is
		// chosen half the time.
		int rand = Random.Range(0,4);
		if(rand==0)
			UIRootObject.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().FinishSound1);
		else if(rand==1)
			UIRootObject.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().FinishSound2);
		else if(rand==2)
			UIRootObject.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().FinishSound3);
		else if(rand==3)
			UIRootObject.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().FinishSound1);
		else
			UIRootObject.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().FinishSound2);


		// The first enabled mode decides. Parking finishes on one park, ParkMultiple and
		// CollectAndParking once TimesToPark is reached, and CarTransporter after one park on
		// level 1, two on level 2 and three elsewhere; for example, transporter level 5 completes
		// on the third park.
		if(GameSettings.GetComponent<GameSettings>().GameMode_Parking == true)
		{
			ParkingComplete = true;
		}
		else if(GameSettings.GetComponent<GameSettings>().GameMode_ParkMultiple == true || GameSettings.GetComponent<GameSettings>().GameMode_CollectAndParking == true)
		{
			if(MCS.TimesParked >= GameSettings.GetComponent<GameSettings>().TimesToPark)
			{
				ParkingComplete = true;
			}
		}
		else if(GameSettings.GetComponent<GameSettings>().GameMode_CarTransporter == true)
		{

			if(saves.current_lvl == 1)
			{
				ParkingComplete = true;
			}
			else if(saves.current_lvl == 2 && MCS.TimesParked == 2)
			{
				ParkingComplete = true;
			}
			else if(MCS.TimesParked >= 3)
			{
				ParkingComplete = true;
			}
		}

		if(ParkingComplete == true)
		{
			// On completion the code saves progress, loads an interstitial unless ads are
			// disabled, and marks the final park.
			saves.save_progress();
			if (PlayerPrefs.GetInt("DisableAds") != 1)
			{
				AdmobAd.Instance().Init(saves.AdmobAdCode);
				AdmobAd.Instance().LoadInterstitialAd();
			}

			CarParkedFinal = true;

			// Counts completions toward a sale: the stored counter goes up by one, and when it
			// passes 9 (the tenth completion counted from 0) it returns to 0 and saletime is set
			// 600 ahead of sale.GetUnixTime().
			PlayerPrefs.SetInt("nextspecialofftime",PlayerPrefs.GetInt("nextspecialofftime")+1);

			if(PlayerPrefs.GetInt("nextspecialofftime") > 9)
			{
				PlayerPrefs.SetInt("nextspecialofftime",0);
				PlayerPrefs.SetInt("saletime",sale.GetUnixTime()+600);
			}

			if(GameObject.Find("FlareCamera")!=null)
				GameObject.Find("FlareCamera").camera.enabled = false;

			if(Analytics.gua != null)
				Analytics.gua.sendEventHit("Levels",saves.PlayArea+"_"+saves.current_lvl, "Completed", 20);
		}
		
		return ParkingComplete;
	}



	void OnTriggerEnter(Collider other){
		// A park needs both HIT1 and HIT2 plus the current spot at once; OnTriggerExit clears the
		// HIT flags and the spot's.
		if(other.name == "HIT1")
			hit1 = true;
		if(other.name == "HIT2")
			hit2 = true;

		// Looked up here as well, so the handler works when Start has not set these fields.
		if(MCS == null){
			MCS = GameObject.Find ("Car").GetComponent<MainCarScript>();
		}

		if(GameSettings == null){
			GameSettings = GameObject.Find("GAME_SETTINGS");
		}

		if(GameSettings.GetComponent<GameSettings>().GameMode_Parking == true)
		{
			// Spot names follow parking_spot_<level>_<index>. Parking mode always targets index 1
			// and other modes the next one; for example, level 4 after two parks targets
			// parking_spot_4_3.
			if(other.name == "parking_spot_"+saves.current_lvl+"_1")
				hitspot = true;
		}
		else
		{
			if(other.name == "parking_spot_"+saves.current_lvl+"_"+(MCS.TimesParked+1))
				hitspot = true;
		}


		// The flags persist until exit, so the three contacts may begin in any order.
		if(hit1 == true && hit2 == true && hitspot == true){
			if(GameSettings.GetComponent<GameSettings>().GameMode_Parking == true)
			{
				TempParked = true;
				TempParkingSpot = GameObject.Find("parking_spot_"+saves.current_lvl+"_1");
				PlayerPrefs.SetInt("EnableRadar", 0);


				if(saves.Tutorial == true)
				{
					GameObject TutorialObject = GameObject.Find("NGUI_Tutorial");
					// The tutorial's Once flag makes this advance happen a single time.
					if(TutorialObject.GetComponent<TutorialScript>().Once == false)
					{
						TutorialObject.GetComponent<TutorialScript>().Once = true;
						TutorialObject.GetComponent<TutorialScript>().NextTutorial();
					}
				}
			}
			else
			{
				hitspot = true;
				TempParked = true;
				TempParkingSpot = GameObject.Find("parking_spot_"+saves.current_lvl+"_"+(MCS.TimesParked+1));
				PlayerPrefs.SetInt("EnableRadar", 0);
			}
		}

		// A coin adds 100 score and one star and updates the counters, label and sound. It is then
		// destroyed so it cannot count twice.
		if(other.name == "PickUpCoin"){
			CoinsCollected++;
			GameObject score_counter_obj = GameObject.Find("ScoreCounterScript");
			saves.current_score = saves.current_score + 100;
			score_counter_obj.GetComponent<score_counter>().tim1 = saves.current_score;
			score_counter_obj.GetComponent<score_counter>().current_score = saves.current_score;
			saves.AddStar(1);

			GameObject GoogleGamesObject = GameObject.Find("GoogleGamesManager");
			if(GoogleGamesObject != null)
				GoogleGamesObject.GetComponent<GoogleScript>().CheckAchievements();

			// Once the count reaches the coin total, the all-coins flag is stored.
			if(CoinsCollected >= CoinArray.Length)
				PlayerPrefs.SetInt("AllCoinsCollected", 1);

			GameObject UIRootObject = GameObject.Find("UI Root");
			UIRootObject.GetComponent<HUD_CameraScript>().StarSoundSource.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().StarSound);

			GameObject StarsLabelObject = GameObject.Find("CollectedStarsLabel");
			StarsLabelObject.GetComponent<UILabel>().text = saves.StarsCollected.ToString()+"/"+CoinArray.Length;

			if(saves.Tutorial == true)
			{
				GameObject TutorialObject = GameObject.Find("NGUI_Tutorial");
				TutorialObject.GetComponent<TutorialScript>().NextTutorial();
			}

			Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// Clears each flag whose object is left, using the same spot name as OnTriggerEnter. Leaving
	/// the spot the car was parking on cancels the countdown, clears its label and turns the radar
	/// back on.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(other.name == "HIT1")
			hit1 = false;
		if(other.name == "HIT2")
			hit2 = false;
		if(other.name == "parking_spot_"+saves.current_lvl+"_"+(GameSettings.GetComponent<GameSettings>().GameMode_Parking ? 1 : MCS.TimesParked+1))
			hitspot = false;

		if(TempParkingSpot != null)
		{
			if(other.name == TempParkingSpot.name){
				UI_target = GameObject.Find("TimeLabel");
				UI_target.GetComponent<UILabel>().text = string.Empty;
				TempParked = false;
				PlayerPrefs.SetInt("EnableRadar", 1);
			}
		}
	}

	/// <summary>
	/// Collisions are ignored until GAME_SETTINGS is found and while the game is paused.
	/// </summary>
	void OnCollisionEnter(Collision other){
		if(GameSettings != null)
		{
			if(saves.Pause == false)
			{
				// Touching the trailer while MCS.StartSwitch is false switches the HUD camera to
				// the trailer view and clears the other views.
				if(other.gameObject.name == "Trailer_1" && MCS.StartSwitch == false)
				{
					OnTrailer = true;
					GameObject UIRootObject = GameObject.Find("UI Root");
					UIRootObject.GetComponent<HUD_CameraScript>().GotoBack = false;
					UIRootObject.GetComponent<HUD_CameraScript>().GotoFront = false;
					UIRootObject.GetComponent<HUD_CameraScript>().GotoLeft = false;
					UIRootObject.GetComponent<HUD_CameraScript>().GotoRight = false;
					UIRootObject.GetComponent<HUD_CameraScript>().GotoTop = false;
					UIRootObject.GetComponent<HUD_CameraScript>().GotoTrailerView = true;
				}

				print(other.gameObject.name);
				// An AI car that is hit is marked as crashed.
				if(other.gameObject.name=="AI_Car")
					other.gameObject.GetComponent<CarAI_Basic>().Crashed = true;
				// Anything not in this list of car clones, trailer and ground pieces counts as a
				// crash.
				if(other.gameObject.name!="Car_1(Clone)"
				   && other.gameObject.name!="Car_2(Clone)"
				   && other.gameObject.name!="Car_3(Clone)"
				   && other.gameObject.name!="Car_4(Clone)"
				   && other.gameObject.name!="Car_5(Clone)"
				   && other.gameObject.name!="Car_6(Clone)"
				   && other.gameObject.name!="Car_7(Clone)"
				   && other.gameObject.name!="Car_8(Clone)"
				   && other.gameObject.name!="Car_9(Clone)"
				   && other.gameObject.name!="Car_10(Clone)"
				   && other.gameObject.name!="Car_11(Clone)"
				   && other.gameObject.name!="Car_12(Clone)"
				   && other.gameObject.name!="Car_13(Clone)"
				   && other.gameObject.name!="Car_14(Clone)"
				   && other.gameObject.name!="Car_15(Clone)"
				   && other.gameObject.name!="Car_16(Clone)"
				   && other.gameObject.name!="Car_17(Clone)"
				   && other.gameObject.name!="Car_18(Clone)"
				   && other.gameObject.name!="Car_19(Clone)"
				   && other.gameObject.name!="Car_20(Clone)"
				   && other.gameObject.name!="Car_21(Clone)"
				   && other.gameObject.name!="Car_22(Clone)"
				   && other.gameObject.name!="Car_23(Clone)"
				   && other.gameObject.name!="Car_24(Clone)"
				   && other.gameObject.name!="Trailer_1"
				   && other.gameObject.name!="TrailerBody"
				   && other.gameObject.name!="Plane"
				   && other.gameObject.name != "Terrain"
				   && other.gameObject.name != "platform"
				   && other.gameObject.name != "LevelGround"
				   && other.gameObject.name != "ground"
				   && other.gameObject.name != "Car_4(Clone)"
				   && other.gameObject.name != "ground_collision_b"
				   && other.gameObject.name != "GarageTopLayer"
				   ){
					
					GameObject UIRootObject = GameObject.Find("UI Root");
					UIRootObject.GetComponent<HUD_CameraScript>().CarCrashSource.PlayOneShot(UIRootObject.GetComponent<HUD_CameraScript>().CarCrash);

					if(GameSettings.GetComponent<GameSettings>().HealthBar == true)
					{

						// Each hit costs 34 health. With 100 health, hits leave 66, 32 and then
						// -2, so the third one triggers the crash.
						DamageCar(34);
						
					}
					else
					{
						// Without a health bar, every crash starts the one-second timer in Update
						// and flags the flashback crash.
						CrashTimerBool = true;
						
						if(MCS.FlashBackCrash == false)
							MCS.FlashBackCrash = true;

					}
				}
			}
		}
	}

	/// <summary>
	/// Leaving the trailer turns off the trailer view and picks the camera from
	/// CarController.GearMode: 2 gives the front view, 1 gives the back view, and other values
	/// leave all views off.
	/// </summary>
	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name == "Trailer_1")
		{
			OnTrailer = false;
			GameObject UIRootObject = GameObject.Find("UI Root");
			UIRootObject.GetComponent<HUD_CameraScript>().GotoBack = false;
			UIRootObject.GetComponent<HUD_CameraScript>().GotoFront = false;
			UIRootObject.GetComponent<HUD_CameraScript>().GotoLeft = false;
			UIRootObject.GetComponent<HUD_CameraScript>().GotoRight = false;
			UIRootObject.GetComponent<HUD_CameraScript>().GotoTop = false;
			UIRootObject.GetComponent<HUD_CameraScript>().GotoTrailerView = false;

			if(this.gameObject.GetComponent<CarController>().GearMode == 2)
			{
				UIRootObject.GetComponent<HUD_CameraScript>().GotoFront = true;
			}
			else if(this.gameObject.GetComponent<CarController>().GearMode == 1)
			{
				UIRootObject.GetComponent<HUD_CameraScript>().GotoBack = true;
			}
		}
	}

	/// <summary>
	/// Resizes the health bar; HealthBar is looked up again if it was never set.
	/// </summary>
	public void ChangeHealthBarWidth(int Damage)
	{
		if(HealthBar == null)
		{
			HealthBar = GameObject.Find("HealthBar");
		}

		// A Damage of 123456 restores the full width stored in Start.
		if(Damage == 123456)
		{
			HealthBar.GetComponent<UITexture>().width = Mathf.RoundToInt(HealthXScale);
		}
		else
		{
			// Shrinks the bar by the damage's share of the full width, rounded on each hit: a
			// width of 300 with 100 original health and 34 damage loses 102 pixels.
			HealthBar.GetComponent<UITexture>().width -= Mathf.RoundToInt(HealthXScale/HealthOriginal*Damage);
		}
	}

	public void DamageCar (int Damage) {
		HealthAmmount -= Damage;

		ChangeHealthBarWidth(Damage);

		// At zero or below, the one-second crash timer starts instead of the level failing at
		// once.
		if(HealthAmmount<=0)
		{
			CrashTimerBool = true;
		}
	}

	/// <summary>
	/// Fails the level. It counts the crash, checks achievements, loads an interstitial on every
	/// second crash unless ads are disabled, turns off the flare camera and reports the failure. It
	/// then sets Crashed, Pause and level_failed, which stops Update's parking logic.
	/// </summary>
	void Crash () {

		Debug.Log("Crashed");
		saves.TotalCarCrash++;

		GameObject GoogleGamesObject = GameObject.Find("GoogleGamesManager");
		if(GoogleGamesObject != null)
			GoogleGamesObject.GetComponent<GoogleScript>().CheckAchievements();

		if (PlayerPrefs.GetInt("DisableAds") != 1)
		{
			// showadgameovern goes from 0 to 1 with no ad, then from 1 to 2, which loads one ad
			// and resets the counter to 0.
			PlayerPrefs.SetInt("showadgameovern",PlayerPrefs.GetInt("showadgameovern",0)+1);
			if(PlayerPrefs.GetInt("showadgameovern") >= 2){
				PlayerPrefs.SetInt("showadgameovern",0);
				AdmobAd.Instance().Init(saves.AdmobAdCode);
				AdmobAd.Instance().LoadInterstitialAd();
			}
		}

		if(GameObject.Find("FlareCamera")!=null)
			GameObject.Find("FlareCamera").camera.enabled = false;

		if(Analytics.gua != null)
			Analytics.gua.sendEventHit("Levels",saves.PlayArea+"_"+saves.current_lvl, "Failed", 0);

		Crashed = true;
		saves.Pause = true;
		saves.level_failed = true;
	}

	void GameOver(){

	}

	/// <summary>
	/// Called from Update only on frames when parking is allowed. It lowers targetTime and shows 3
	/// above 2 seconds, 2 above 1 and 1 above 0; for example, 1.5 seconds left shows 2.
	/// </summary>
	void ParkingCountDownFunction()
	{
		targetTime -= Time.deltaTime;
		
		if(CountG==null)
			CountG = GameObject.Find("TimeLabel");

		if (targetTime > 2f)
		{
			CountG.GetComponent<UILabel>().text = "3";
		}
		else if (targetTime > 1f && targetTime <= 2f)
		{
			CountG.GetComponent<UILabel>().text = "2";
		}
		else if (targetTime <= 1f && targetTime > 0f)
		{
			CountG.GetComponent<UILabel>().text = "1";
		}
		else
		{
			// At zero the label is cleared and CarParked is called once, guarded by
			// AddParkedSwitch.
			CountG.GetComponent<UILabel>().text = string.Empty;
			if(AddParkedSwitch == false)
			{
				AddParkedSwitch = true;
				CarParked();
			}
			
		}
	}
}
