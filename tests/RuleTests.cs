/*
 * Each test loads a level through Play.Level, which fixes the random seed and runs the 80 start
 * frames, then sends text commands in order with Do and reads components and labels back by object
 * name. Park enters both hit markers and the spot named from Saves.current_lvl, then waits 151
 * frames for the countdown. The tests share one static world and PlayerPrefs, so some tests reload
 * the level partway through to check another mode or setting from a fresh start.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules, branches and error paths the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests {
	[Fact]
	public void EachModeCompletesByItsOwnRule(){
		Level("ParkMultiple");
		Do("start");
		Park(1);
		Assert.False(Saves.level_comp);
		Assert.NotNull(GameObject.Find("parking_spot_7_2"));
		Park(2);
		Assert.True(Saves.level_comp);

		Level("CollectAndParking");
		// In CollectAndParking, 160 frames on the spot before any coin is collected neither counts
		// a park nor shows a countdown.
		Do("start", "enter HIT1", "enter HIT2", "enter parking_spot_7_1", "frames 160");
		Assert.Equal(0, Car.TimesParked);
		Assert.Equal("", Label("TimeLabel"));
		// After three coins the car is still on spot 7_1, so 151 frames complete that park. The
		// level stays open until the second spot.
		Do("enter PickUpCoin", "enter PickUpCoin", "enter PickUpCoin", "frames 151");
		Assert.Equal(1, Car.TimesParked);
		Assert.False(Saves.level_comp);
		Park(2);
		Assert.True(Saves.level_comp);

		// Area 2 level 1 completes on one park, while area 1 level 2 swaps the driven Truck_1 for
		// a spawned Car_1 after the first park and completes on the second.
		Level("CarTransporter", 2, 1);
		Do("start");
		Park(1);
		Assert.True(Saves.level_comp);

		Level("CarTransporter", 1, 2);
		Do("start");
		Assert.Equal("Truck_1", Car.TempCar.name);
		Park(1);
		Assert.Equal("Car_1(Clone)", Car.TempCar.name);
		Assert.False(Saves.level_comp);
		Park(2);
		Assert.True(Saves.level_comp);
	}

	[Fact]
	public void TheCountdownFreezesWhileMovingOrPausedAndResetsOnLeaving(){
		Level("Parking");
		// After 60 of the countdown's frames the label reads "2". Driving at speed 2 or pausing
		// for 100 frames leaves it at "2".
		Do("start", "enter HIT1", "enter HIT2", "enter parking_spot_7_1", "frames 60");
		Assert.Equal("2", Label("TimeLabel"));
		Do("speed 2", "frames 100");
		Assert.Equal("2", Label("TimeLabel"));
		Do("speed 0", "pause", "frames 100");
		Assert.Equal("2", Label("TimeLabel"));
		// Leaving the spot clears the label, and entering again restarts at "3", so no park is
		// ever counted.
		Do("click Resume_btn", "leave parking_spot_7_1");
		Assert.Equal("", Label("TimeLabel"));
		Do("frames 1", "enter parking_spot_7_1", "frames 1");
		Assert.Equal("3", Label("TimeLabel"));
		Assert.Equal(0, Car.TimesParked);
	}

	[Fact]
	public void OnlyCountedHitsCrashAndAnAICarIsMarked(){
		Level("CarTransporter", traffic: true);
		// A hit before "start" plays no sound at all, and a hit on the trailer plays no crash and
		// fails nothing.
		Do("hit Wall");
		Assert.Empty(Sounds.played);
		Do("start", "hit Trailer_1", "frames 60");
		Assert.DoesNotContain(Sounds.played, c => c.name == "CarCrash");
		Assert.False(Saves.level_failed);
		GameObject ai = GameObject.Find("AI_Car");
		// Hitting the AI car marks that car as crashed, plays CarCrash last, and fails the level
		// after 52 frames.
		Do("hit AI_Car", "frames 52");
		Assert.True(ai.GetComponent<CarAI_Basic>().Crashed);
		Assert.Equal("CarCrash", Sounds.played.Last().name);
		Assert.True(Saves.level_failed);
	}

	[Fact]
	public void AHealthOfHundredSurvivesTwoHitsAndFailsOnTheThird(){
		Level("Parking", health: true);
		Do("start", "hit Wall");
		// The bar is 198 wide after one hit and 96 after two, and the level is still running. The
		// third hit fails it.
		Assert.Equal(198, Get<UITexture>("HealthBar").width);
		Do("hit Wall", "frames 60");
		Assert.Equal(96, Get<UITexture>("HealthBar").width);
		Assert.False(Saves.level_failed);
		Do("hit Wall", "frames 52");
		Assert.True(Saves.level_failed);
	}

	[Fact]
	public void AnInterstitialLoadsOnEverySecondCrashUnlessAdsAreDisabled(){
		Level("Parking");
		int ads = AdmobAd.Instance().InterstitialRequests;
		// The first crash leaves the request count unchanged. "drive" resumes play, and the second
		// crash adds exactly one request with ad code "example".
		Do("start", "hit Wall", "frames 52");
		Assert.Equal(ads, AdmobAd.Instance().InterstitialRequests);
		Do("drive", "hit Wall", "frames 52");
		Assert.True(Saves.level_failed);
		Assert.Equal(ads + 1, AdmobAd.Instance().InterstitialRequests);
		Assert.Equal("example", AdmobAd.Instance().AdCode);

		Level("Parking");
		// DisableAds is set after the reload. Two crashes then request nothing, and the level can
		// still be completed afterwards.
		PlayerPrefs.SetInt("DisableAds", 1);
		ads = AdmobAd.Instance().InterstitialRequests;
		Do("start", "hit Wall", "frames 52", "drive", "hit Wall", "frames 52", "drive");
		Park(1);
		Assert.True(Saves.level_comp);
		Assert.Equal(ads, AdmobAd.Instance().InterstitialRequests);
	}

	[Fact]
	public void TheTenthCompletionOpensASaleWindow(){
		Level("Parking");
		// Nine earlier completions are stored, so this park is the tenth. It resets the counter to
		// 0 and sets saletime 590 to 600 seconds ahead, which allows for time passing during the
		// test.
		PlayerPrefs.SetInt("nextspecialofftime", 9);
		Do("start");
		Park(1);
		Assert.Equal(0, PlayerPrefs.GetInt("nextspecialofftime"));
		Assert.InRange(PlayerPrefs.GetInt("saletime") - sale.GetUnixTime(), 590, 600);
	}

	[Fact]
	public void SkipAsksToBuyWithoutSkipsAndSpendsOneWithThem(){
		Level("Parking");
		// With no bought skips, Skip offers a purchase. Yes requests "pack_8" and plays BuySound,
		// but grants no skip and does not complete the level.
		Do("start", "pause", "frames 1", "click Skip_btn");
		Assert.Equal("You cannot skip the level", Label("Label1"));
		Assert.Equal("Would you like to buy 5?", Label("Label2"));
		Do("click AYS_Yes");
		Assert.Equal(new[] { "pack_8" }, Unibiller.Requests);
		Assert.Equal("BuySound", Sounds.played.Last().name);
		Assert.Equal(0, Saves.Bought_SkipLevel);
		Assert.False(Saves.level_comp);
		Do("click AYS_No");
		Assert.False(Commands.Find("AYS").activeSelf);

		Saves.Bought_SkipLevel = 1;
		// The second label counts the remaining skips: "time" for 1 and "times" for 3.
		Do("click Skip_btn");
		Assert.Equal("Are you sure you want to skip the level?", Label("Label1"));
		Assert.Equal("You can skip 1 more time.", Label("Label2"));
		Saves.Bought_SkipLevel = 3;
		Do("click Skip_btn");
		Assert.Equal("You can skip 3 more times.", Label("Label2"));
		Object.Destroy(GameObject.Find("GoogleGamesManager"));
		// Confirming with 3 skips completes the level, stores 2 and counts one used skip. The test
		// removes GoogleGamesManager first.
		Do("click AYS_Yes");
		Assert.True(Saves.level_comp);
		Assert.Equal(2, PlayerPrefs.GetInt("Bought_SkipLevel"));
		Assert.Equal(1, Saves.TotalUsedLevelSkip);
		Assert.False(Commands.Find("AYS").activeSelf);
	}

	[Fact]
	public void SettingsToggleWithTheirIndicators(){
		Level("Parking");
		Do("start", "pause", "frames 1", "click Settings_btn");
		Assert.True(Commands.Find("SettingsMenu").activeSelf);
		Assert.Equal(0, Get<UITexture>("S1").color.a);
		// Resume while Settings is open leaves the game paused. Each toggle sets its indicator
		// alpha to 1 when on and 0 when off.
		Do("click Resume_btn");
		Assert.True(Saves.Pause);
		Do("click QualityButton");
		Assert.Equal(1, PlayerPrefs.GetInt("HighQualityCars"));
		Assert.Equal(1, Get<UITexture>("S1").color.a);
		Do("click MuteSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Get<UITexture>("S2").color.a);
		Do("click MuteSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, Get<UITexture>("S2").color.a);
		Do("click MuteMusic", "frames 1");
		Assert.Equal(1, Get<UITexture>("S3").color.a);
		Assert.Equal(0, Get<MenuSongScript>("MenuSong").GameSongSoundSource.volume);
		Do("click DoneButton");
		Assert.False(Commands.Find("SettingsMenu").activeSelf);
	}

	[Fact]
	public void MusicFollowsTheSceneAndTheMuteSetting(){
		Level("Parking");
		MenuSongScript music = Get<MenuSongScript>("MenuSong");
		// On the select screen the menu song plays at 0.5 and the game song at 0. After one frame
		// with MuteMusic set, the menu song is also 0.
		Do("pause", "frames 1", "click select_btn", "frames 1");
		Assert.Equal(0.5f, music.MenuSongSoundSource.volume);
		Assert.Equal(0, music.GameSongSoundSource.volume);
		PlayerPrefs.SetInt("MuteMusic", 1);
		Do("frames 1");
		Assert.Equal(0, music.MenuSongSoundSource.volume);
	}

	[Fact]
	public void TheWheelStopsAtItsLimitAndIgnoresTheCentre(){
		Level("Parking");
		NGUI_Steering wheel = Get<NGUI_Steering>("SteeringWheel");
		// The drags circle the point (-300, -150). The sixth drag brings the turn to between 0.85
		// and 0.95.
		Do("press -301 -100", "drag -250 -150", "drag -299 -200", "drag -350 -150", "drag -301 -100", "drag -250 -150");
		float turned = wheel.wheelAngleScaledToOne;
		Assert.InRange(turned, 0.85f, 0.95f);
		// A drag onto the centre itself leaves the angle unchanged, and further turning stops at
		// exactly 1.
		Do("drag -300 -150");
		Assert.Equal(turned, wheel.wheelAngleScaledToOne);
		Do("drag -299 -200", "drag -350 -150");
		Assert.Equal(1, wheel.wheelAngleScaledToOne);
	}

	[Fact]
	public void AnUnlimitedHistoryGrowsAndTheSliderPicksItsPoint(){
		// The scene is started directly so that NoArrayLimit can be set on the loaded Car_1
		// resource before the 80 start frames run. No seed is set here.
		LevelScene.Start("Parking", 1, 7, false, false);
		((GameObject)Resources.Load("Cars/Car_1", typeof(GameObject))).GetComponent<FlashBackScript>().NoArrayLimit = true;
		Do("frames 80", "start", "frames 60", "move 0 5", "frames 60", "move 0 10", "frames 60");
		FlashBackScript history = Car.TempCar.GetComponent<FlashBackScript>();
		// Each 60-frame stretch records one point, giving the z values 0, 5 and 10.
		Assert.Equal(new[] { 0f, 5f, 10f }, history.FlashBackPositionList.Select(p => p.z));
		// After the crash, the slider at 0.5 leaves a flashback count of 0 and the car back at z
		// 0.
		Do("hit Wall", "frames 55", "flashback", "frames 4", "slide 0.5", "frames 8");
		Assert.Equal(0, history.FlashBackAmmount);
		Assert.Equal(0, Car.TempCar.transform.position.z);
	}

	[Fact]
	public void TheMenuLoadsTheChosenSceneAndTheArrowIsOffThere(){
		Level("Parking");
		Do("pause", "frames 1", "click more_btn");
		// more_btn sets a URL and customize_btn loads CustomizeMenu, where no "Car" exists.
		Assert.NotNull(Application.lastURL);
		Do("click customize_btn");
		Assert.Equal("CustomizeMenu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Car"));
		// A Car_1 spawned in that scene has its arrow's renderer and script off after one frame.
		GameObject car = (GameObject)Object.Instantiate(Resources.Load("Cars/Car_1", typeof(GameObject)));
		Do("frames 1");
		GameObject arrow = car.transform.Find("Arrow").gameObject;
		Assert.False(arrow.renderer.enabled);
		Assert.False(arrow.GetComponent<DirectionalArrow>().enabled);
	}

	[Fact]
	public void TheArrowIdlesWhileThePauseMenuIsOpen(){
		Level("Parking");
		// After moving 30 units while paused, the arrow stays at 180 degrees. After resuming it
		// turns to 135, checked to three decimals.
		Do("start", "pause", "frames 1", "move 30 0", "frames 20");
		Assert.Equal(180f, GameObject.Find("Arrow").transform.eulerAngles.y, 3);
		Do("click Resume_btn", "frames 20");
		Assert.Equal(135f, GameObject.Find("Arrow").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheTutorialStepsOnAStarAndOnTheFirstPark(){
		Level("Parking");
		Saves.Tutorial = true;
		// With Tutorial on, a star shows step 1. The first park replaces it with step 2 and sets
		// Once.
		Do("start", "enter PickUpCoin");
		Assert.True(GameObject.Find("TutorialStep1") != null);
		Do("enter HIT1", "enter HIT2", "enter parking_spot_7_1");
		Assert.Null(GameObject.Find("TutorialStep1"));
		Assert.NotNull(GameObject.Find("TutorialStep2"));
		Assert.True(Get<TutorialScript>("NGUI_Tutorial").Once);
	}

	[Fact]
	public void LeavingTheTrailerInReverseShowsTheFrontView(){
		Level("CarTransporter", 2, 3);
		// A trailer hit before "start" sets no trailer view. With gear mode 2, parting from the
		// trailer turns on the front view and not the back view.
		Do("hit Trailer_1");
		Assert.False(Hud.GotoTrailerView);
		Do("start", "hit Trailer_1");
		Car.TempCar.GetComponent<CarController>().GearMode = 2;
		Do("part Trailer_1");
		Assert.True(Hud.GotoFront);
		Assert.False(Hud.GotoBack);
	}
}
