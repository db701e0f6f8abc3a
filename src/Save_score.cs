using UnityEngine;

/// <summary>
/// The player's progress and the running level's state. The counters are kept in PlayerPrefs under
/// their own names.
/// </summary>
public class Save_score : MonoBehaviour {
	public int current_lvl = 1;
	public int PlayArea = 1;
	public int SelectedCar = 1;
	public int Money;
	public int current_score;
	public int StarsCollected;
	public int TotalStars;
	public int TotalLevelsPlayed;
	public int TotalCarCrash;
	public int TotalUsedLevelSkip;
	public int Bought_SkipLevel;
	public bool Pause;
	public bool level_comp;
	public bool level_failed;
	public bool FlashBackUsed;
	public bool Tutorial;
	public bool PickupShowObject_on;
	public Vector3 CarVel;
	public string AdmobAdCode;

	void Awake () {
		Money = PlayerPrefs.GetInt("Money");
		TotalLevelsPlayed = PlayerPrefs.GetInt("TotalLevelsPlayed");
		TotalCarCrash = PlayerPrefs.GetInt("TotalCarCrash");
		TotalUsedLevelSkip = PlayerPrefs.GetInt("TotalUsedLevelSkip");
		Bought_SkipLevel = PlayerPrefs.GetInt("Bought_SkipLevel");
	}

	public void save_on_android(){
		PlayerPrefs.SetInt("Money", Money);
		PlayerPrefs.SetInt("TotalLevelsPlayed", TotalLevelsPlayed);
		PlayerPrefs.SetInt("TotalCarCrash", TotalCarCrash);
		PlayerPrefs.SetInt("TotalUsedLevelSkip", TotalUsedLevelSkip);
		PlayerPrefs.SetInt("Bought_SkipLevel", Bought_SkipLevel);
	}

	/// <summary>
	/// Completes the level: "UnlockedLevel_&lt;area&gt;" holds the highest open level of the play area.
	/// </summary>
	public void save_progress(){
		level_comp = true;
		if(PlayerPrefs.GetInt("UnlockedLevel_" + PlayArea, 1) <= current_lvl){
			PlayerPrefs.SetInt("UnlockedLevel_" + PlayArea, current_lvl + 1);
		}
		save_on_android();
	}

	public void AddStar(int n){
		StarsCollected += n;
	}

	public void more_games_fun(){
		Application.OpenURL("market://search?q=car+parking+games");
	}
}
