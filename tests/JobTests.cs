using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// One short test for each job of JOBS.md, in its order.
/// </summary>
public class JobTests {
	/// <summary>
	/// Nothing has run yet. The car is expected at the origin with yaw 90, with one parking spot.
	/// The level label is zero-padded to two digits (7 gives "07"), the game is paused, the camera
	/// distance is 25 and the engine logged no errors.
	/// </summary>
	[Fact]
	public void LevelStartPlacesTheCarAndCountsTheStars(){
		Level("Parking", 1, 7);
		GameObject car = GameObject.Find("Car_1(Clone)");
		Assert.Equal(new Vector3(0, 0, 0), car.transform.position);
		Assert.Equal(90f, car.transform.eulerAngles.y);
		Assert.Equal("LevelObjects_7(Clone)", Car.TempLevel.name);
		Assert.Equal("0/3", Label("CollectedStarsLabel"));
		Assert.Equal(new[] { "parking_spot_7_1" }, GameObject.FindGameObjectsWithTag("ParkingSpot").Select(s => s.name));
		Assert.Equal("0", Label("MoneyLabel"));
		Assert.Equal("07", Label("LevelLabel"));
		Assert.True(Saves.Pause);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelsPlayed"));
		Assert.Equal(25, Dist);
		Assert.False(Commands.Find("LoadingPanel").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The camera distance falls from 25 to 7. The back-to-start flag is still false after 85
	/// frames and true by 95, when the distance is between 7 and 25. The distance reaches 7 by
	/// frame 135, and "start" clears both the pause and the flag.
	/// </summary>
	[Fact]
	public void IntroEasesTheCameraInAndStartUnpauses(){
		Level("Parking");
		Do("frames 85");
		Assert.False(Hud.GotoStartBack);
		Do("frames 10");
		Assert.True(Hud.GotoStartBack);
		Assert.True(Dist < 25 && Dist > 7);
		Do("frames 40");
		Assert.Equal(7, Dist);
		Do("start");
		Assert.False(Saves.Pause);
		Assert.False(Hud.GotoStartBack);
	}

	[Fact]
	public void ParkingCountsDownAndCompletesTheLevel(){
		Level("Parking");
		int ads = AdmobAd.Instance().InterstitialRequests;
		// The first entry is cut short by "leave" and followed by two HIT entries, and the test
		// expects no countdown label after that sequence.
		Do("start", "enter parking_spot_7_1", "leave parking_spot_7_1", "enter HIT1", "enter HIT2", "frames 1");
		Assert.Equal("", Label("TimeLabel"));
		// After a fresh entry the label reads 3, and each 50 frames lower it by one. The level
		// completes 150 frames after the entry.
		Do("enter parking_spot_7_1", "frames 1");
		Assert.Equal("3", Label("TimeLabel"));
		Do("frames 50");
		Assert.Equal("2", Label("TimeLabel"));
		Do("frames 50");
		Assert.Equal("1", Label("TimeLabel"));
		Assert.False(Saves.level_comp);
		Do("frames 50");
		Assert.True(Saves.level_comp);
		Assert.Equal(1, Car.TimesParked);
		// One past the level just finished: 7 + 1 = 8.
		Assert.Equal(8, PlayerPrefs.GetInt("UnlockedLevel_1"));
		Assert.Equal(ads + 1, AdmobAd.Instance().InterstitialRequests);
		Assert.Contains(Sounds.played, c => c.name.StartsWith("FinishSound"));
	}

	/// <summary>
	/// Three stars start in the level, each worth 100. AllCoinsCollected is set only once the third
	/// one is taken.
	/// </summary>
	[Fact]
	public void AStarScoresOnceAndIsTakenAway(){
		Level("Parking");
		Do("start", "enter PickUpCoin", "frames 1");
		Assert.Equal("100", Label("ScoreCounterScript"));
		Assert.Equal(1, Saves.StarsCollected);
		Assert.Equal("1/3", Label("CollectedStarsLabel"));
		Assert.Equal("StarSound", Sounds.played.Last().name);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Coin").Length);
		Assert.Equal(0, PlayerPrefs.GetInt("AllCoinsCollected"));
		Do("enter PickUpCoin", "enter PickUpCoin");
		Assert.Equal(1, PlayerPrefs.GetInt("AllCoinsCollected"));
	}

	/// <summary>
	/// The crash sound plays at once. The level is not yet failed after 50 frames and is failed by
	/// 52.
	/// </summary>
	[Fact]
	public void ACrashFailsTheLevelASecondLater(){
		Level("Parking");
		Do("start", "hit Wall");
		Assert.Equal("CarCrash", Sounds.played.Last().name);
		Do("frames 50");
		Assert.False(Saves.level_failed);
		Do("frames 2");
		Assert.True(Saves.level_failed);
		Assert.True(Saves.Pause);
		Assert.Equal(1, Saves.TotalCarCrash);
		Assert.True(Car.TempCar.GetComponent<ParkingSpot>().Crashed);
		Level("Parking");
		// Repeats the crash without GoogleGamesManager to show that the failure does not depend on
		// that object.
		Object.Destroy(GameObject.Find("GoogleGamesManager"));
		Do("start", "hit Wall", "frames 52");
		Assert.True(Saves.level_failed);
	}

	/// <summary>
	/// Touching the trailer sets the trailer view flag and tilts the inner Pivot to (30, 90, 0)
	/// without playing any sound. "part" clears the flag and sets GotoBack.
	/// </summary>
	[Fact]
	public void TouchingTheTrailerShowsTheTrailerView(){
		Level("CarTransporter", 2, 3);
		Do("start", "hit Trailer_1", "frames 1");
		Assert.True(Hud.GotoTrailerView);
		Assert.Equal(new Vector3(30, 90, 0), Commands.Find("Pivot").transform.Find("Pivot").localEulerAngles);
		Assert.Empty(Sounds.played);
		Do("part Trailer_1");
		Assert.False(Hud.GotoTrailerView);
		Assert.True(Hud.GotoBack);
	}

	/// <summary>
	/// Park(1) hands control to the truck. The car becomes a child of the trailer without a
	/// rigidbody, the hinge links the trailer to the truck, the ramp is hidden and the platform is
	/// removed. Park(2) gives the car back with a rigidbody, and only Park(3) completes the level.
	/// </summary>
	[Fact]
	public void TheTruckCarriesTheCarBetweenTheParks(){
		Level("CarTransporter", 2, 3);
		GameObject car = GameObject.Find("Car_1(Clone)");
		Do("start");
		Park(1);
		Assert.Equal(2, Car.CarMode);
		Assert.Equal("Truck_1", Car.TempCar.name);
		Assert.Equal("Trailer_1", car.transform.parent.name);
		Assert.Null(car.rigidbody);
		Assert.Same(GameObject.Find("Truck_1").rigidbody, GameObject.Find("Trailer_1").GetComponent<HingeJoint>().connectedBody);
		Assert.False(GameObject.Find("Ramp").renderer.enabled);
		Assert.Null(GameObject.Find("Platform"));
		Assert.False(car.GetComponent<ParkingSpot>().enabled);
		Park(2);
		Assert.Equal(1, Car.CarMode);
		Assert.Same(car, Car.TempCar);
		Assert.Null(car.transform.parent);
		Assert.NotNull(car.rigidbody);
		Assert.False(Saves.level_comp);
		Park(3);
		Assert.True(Saves.level_comp);
	}

	/// <summary>
	/// The camera starts on the truck at distance 25 with the inner pivot pitched 15. After the
	/// first park it follows the car at distance 7.
	/// </summary>
	[Fact]
	public void TheCameraFollowsTheDrivenVehicle(){
		Level("CarTransporter", 1, 2);
		AutoCam cam = Get<AutoCam>("Car Camera Rig1");
		Assert.Equal("Truck_1", cam.Target.name);
		Do("start", "frames 1");
		Assert.Equal(25, Dist);
		Assert.True(Hud.GotoBack);
		Assert.Equal(new Vector3(15, 0, 0), Commands.Find("Pivot").transform.Find("Pivot").localEulerAngles);
		Park(1);
		Assert.Equal(7, Dist);
		Assert.Equal("Car_1(Clone)", cam.Target.name);
	}

	[Fact]
	public void TrafficOutOfViewMovesOntoAWaypointOutOfView(){
		Level("Parking", traffic: true);
		GameObject[] ai = GameObject.FindGameObjectsWithTag("AI");
		CarAI_Basic moved = ai[1].GetComponent<CarAI_Basic>();
		// Marks the second AI car as crashed with dirNum 3, so that it is the one moved.
		moved.Crashed = true;
		moved.dirNum = 3;
		Do("start", "frames 30");
		Assert.Equal(5, ai[0].transform.position.x);
		// The waypoint nearest the moved car is where it was placed. The car faces opposite to it:
		// a waypoint yaw of 90 gives a car yaw of (90 + 180) % 360 = 270.
		GameObject waypoint = GameObject.FindGameObjectsWithTag("Waypoint").OrderBy(w => (w.transform.position - ai[1].transform.position).magnitude).First();
		Assert.Contains(waypoint.name, new[] { "Waypoint0", "Waypoint1" });
		Assert.Equal((waypoint.transform.eulerAngles.y + 180) % 360, ai[1].transform.eulerAngles.y);
		Assert.Equal(waypoint.transform.eulerAngles, moved.tmp);
		Assert.False(moved.Crashed);
		Assert.Equal(0, moved.dirNum);
	}

	[Fact]
	public void FlashbackRewindsTheCarAndTheScore(){
		Level("Parking");
		// The car is at (0, 0, 5) when the star is taken, then moves on to (0, 0, 10) and crashes.
		Do("start", "frames 60", "move 0 5", "frames 60", "enter PickUpCoin", "move 0 10", "frames 60", "hit Wall", "frames 55", "flashback", "frames 4");
		Assert.True(Camera.main.GetComponent<GrayscaleEffect>().enabled);
		// Sliding back to 0.95 lands before the pickup, so the car returns to (0, 0, 5) and the
		// score is back to 0.
		Do("slide 0.95", "frames 8");
		Assert.Equal(new Vector3(0, 0, 5), Car.TempCar.transform.position);
		Assert.Equal(0, Saves.current_score);
		Do("drive", "frames 1");
		Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
		Assert.False(Saves.level_failed);
		FlashBackScript history = Car.TempCar.GetComponent<FlashBackScript>();
		// After "drive", the history holds 31 entries, all at the point the rewind stopped at.
		Assert.Equal(31, history.FlashBackPositionList.Count);
		Assert.All(history.FlashBackPositionList, p => Assert.Equal(new Vector3(0, 0, 5), p));
		// A second flashback request leaves ActivateFlashBack false.
		Do("flashback");
		Assert.False(Car.ActivateFlashBack);
	}

	[Fact]
	public void PauseMenuResumesAndLeaves(){
		Level("Parking");
		// The speed is set to 4 before pausing and to 0 while paused. Resuming must bring back the
		// magnitude of 4, to three decimals.
		Do("start", "speed 4", "pause", "speed 0", "frames 1");
		Assert.True(Saves.Pause);
		Do("click Resume_btn");
		Assert.Equal(4, Car.TempCar.rigidbody.velocity.magnitude, 3);
		Assert.False(Saves.Pause);
		Assert.False(Commands.Find("PauseMenu").activeSelf);
		Assert.False(Get<PauseMenuScript>("UI Root").enabled);
		Do("pause", "frames 1", "click select_btn");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Replaying reloads GameLevel, yet the scene holds a single MenuSong, which is the same
	/// instance, still at game volume 0.2 with menu volume 0.
	/// </summary>
	[Fact]
	public void OneMusicPlayerPlaysTheGameSongAcrossScenes(){
		Level("Parking");
		MenuSongScript music = Get<MenuSongScript>("MenuSong");
		Assert.Equal(0.2f, music.GameSongSoundSource.volume);
		Assert.Equal(0, music.MenuSongSoundSource.volume);
		Do("pause", "frames 1", "click replay_btn", "frames 2");
		Assert.Equal("GameLevel", Application.loadedLevelName);
		Assert.Same(music, Engine.Scene.Single(go => go.name == "MenuSong").GetComponent<MenuSongScript>());
		Assert.Equal(0.2f, music.GameSongSoundSource.volume);
	}

	/// <summary>
	/// The drag from (-300, -100) to (-250, -150) gives 0.18. After release the value is 0.06 at 4
	/// frames and 0 at 6, consistent with 0.03 per frame: 0.18 - 4 × 0.03 = 0.06.
	/// </summary>
	[Fact]
	public void TheWheelFollowsTheDragAndTurnsBack(){
		Level("Parking");
		NGUI_Steering wheel = Get<NGUI_Steering>("SteeringWheel");
		Do("press -300 -100", "drag -250 -150");
		Assert.Equal(0.18f, wheel.wheelAngleScaledToOne, 3);
		Do("release", "frames 4");
		Assert.Equal(0.06f, wheel.wheelAngleScaledToOne, 3);
		Do("frames 2");
		Assert.Equal(0, wheel.wheelAngleScaledToOne);
	}

	/// <summary>
	/// The arrow's yaw is 180 at load and 225 thirty frames after the first of the two spots is
	/// parked.
	/// </summary>
	[Fact]
	public void TheArrowPointsAwayFromTheNextSpot(){
		Level("ParkMultiple");
		Assert.Equal(180f, GameObject.Find("Arrow").transform.eulerAngles.y, 3);
		Do("start");
		Park(1);
		Do("frames 30");
		Assert.Equal(225f, GameObject.Find("Arrow").transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// After a replay the scene holds a single GAME_SETTINGS, which is the same instance, so the
	/// mode and the count of 2 carry over.
	/// </summary>
	[Fact]
	public void GameSettingsAreCopiedAndKeptOnce(){
		Level("ParkMultiple");
		GameSettings settings = Get<GameSettings>("GAME_SETTINGS");
		Assert.True(settings.GameMode_ParkMultiple);
		Assert.Equal(2, settings.TimesToPark);
		Assert.Equal("GameMode_ParkMultiple", PlayerPrefs.GetString("GameMode"));
		Do("pause", "frames 1", "click replay_btn", "frames 2");
		Assert.Same(settings, Engine.Scene.Single(go => go.name == "GAME_SETTINGS").GetComponent<GameSettings>());
	}

	/// <summary>
	/// Over 200 frames the spot's alpha swings between about 0.1 and 0.2. The ranges allow a small
	/// overshoot at each end.
	/// </summary>
	[Fact]
	public void TheFinishSpotPulses(){
		Level("Parking");
		Material spot = GameObject.Find("parking_spot_7_1").renderer.material;
		float low = 1, high = 0;
		for(int i = 0; i < 200; i++){
			Do("frames 1");
			low = System.Math.Min(low, spot.color.a);
			high = System.Math.Max(high, spot.color.a);
		}
		Assert.InRange(low, 0.098f, 0.1f);
		Assert.InRange(high, 0.2f, 0.202f);
	}

	/// <summary>
	/// The gate's idle animation runs backwards after Car1Prefab touches it, and a hit that names
	/// no other object leaves the speed at -1.
	/// </summary>
	[Fact]
	public void TheGateTurnsWhenTheCarTouchesIt(){
		Level("Parking");
		Do("hit Gate Car1Prefab");
		Assert.Equal(-1, GameObject.Find("Gate").animation["idle"].speed);
		Do("hit Gate");
		Assert.Equal(-1, GameObject.Find("Gate").animation["idle"].speed);
	}

	[Fact]
	public void AParkedCarGetsOneOfTheFiveTextures(){
		Level("Parking");
		Assert.Matches("^Tex[1-5]$", GameObject.Find("Car1Prefab").renderer.material.mainTexture.name);
	}

	/// <summary>
	/// Only the yaw is randomized. The tilts of 5 and 3 degrees stay.
	/// </summary>
	[Fact]
	public void APropGetsARandomYawAndKeepsItsTilt(){
		Level("Parking");
		Vector3 angles = GameObject.Find("Tree").transform.eulerAngles;
		Assert.Equal(5f, angles.x, 3);
		Assert.Equal(3f, angles.z, 3);
		Assert.NotEqual(0f, angles.y);
	}

	/// <summary>
	/// The random turn is either none or a half turn.
	/// </summary>
	[Fact]
	public void AParkedCarIsTurnedOrLeft(){
		Level("Parking");
		Assert.Contains(GameObject.Find("Car1Prefab").transform.eulerAngles.y, new[] { 0f, 180f });
	}
}
