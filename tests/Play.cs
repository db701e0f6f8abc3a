using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level through the example's scene and drives it with the start's typed commands.
/// </summary>
static class Play {
	/// <summary>
	/// Loads the level with a repeatable random draw and runs the 80 frames its start takes.
	/// </summary>
	public static void Level(string mode, int area = 1, int level = 7, bool health = false, bool traffic = false){
		Random.seed = 1;
		LevelScene.Start(mode, area, level, health, traffic);
		Engine.Frames(80);
	}

	public static string Do(params string[] commands){
		string status = null;
		foreach(string command in commands){
			status = Commands.Run(command);
		}
		return status;
	}

	/// <summary>
	/// Stops on the next spot's markers and waits out the three-second countdown.
	/// </summary>
	public static void Park(int spot){
		Do("enter HIT1", "enter HIT2", "enter parking_spot_" + Saves.current_lvl + "_" + spot, "frames 151");
	}

	public static T Get<T>(string name) where T : class {
		return Commands.Find(name).GetComponent<T>();
	}

	public static Save_score Saves { get { return Get<Save_score>("Saves"); } }
	public static MainCarScript Car { get { return Get<MainCarScript>("Car"); } }
	public static HUD_CameraScript Hud { get { return Get<HUD_CameraScript>("UI Root"); } }
	public static string Label(string name){ return Get<UILabel>(name).text; }
	public static float Dist { get { return Get<ProtectCameraFromWallClip>("Car Camera Rig1").originalDist; } }
	public static AudioSource Sounds { get { return Get<AudioSource>("UI Root"); } }
}
