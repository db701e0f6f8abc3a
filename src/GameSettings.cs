/*
 * Holds level rules set in the inspector through nested groups and, on Awake, copies them into
 * flat public fields on an object kept across scene loads. The chosen game mode is saved to
 * PlayerPrefs under GameMode. Whether the parking options come from the single-park group or the
 * multi-park group depends only on GameMode_Parking.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {
	
	/// <summary>
	/// These flat copies are hidden from the inspector and overwritten by SetAllVariables, so edit
	/// the nested groups instead.
	/// </summary>
	[HideInInspector]
	public bool GameMode_Parking;
	[HideInInspector]
	public bool GameMode_ParkMultiple;
	[HideInInspector]
	public bool GameMode_CollectAndParking;
	[HideInInspector]
	public bool GameMode_CarTransporter;
	
	[HideInInspector]
	public bool HealthBar;
	[HideInInspector]
	public bool ChangeItemWhenParked;
	[HideInInspector]
	public bool MakeSpotsVisible;
	[HideInInspector]
	public bool ChangeFieldOfViewSwitch;
	[HideInInspector]
	public bool Traffic;
	[HideInInspector]
	public int StartAtSpot;
	
	[SerializeField]
	private GModes GameModes;
	[SerializeField]
	private ParkMode ParkingMode;
	[SerializeField]
	private ParkMultiple ParkingMultiple;
	[SerializeField]
	private AdditionalSet AdditionalSettings;
	

	
	[HideInInspector]
	public int HealthAmmount = 100;
		
	[HideInInspector]
	public int TimesToPark = 2;
	
	[HideInInspector]
	public float DamageToScoreMultiplier = 1f;
	
	[System.Serializable]
	public class GModes
	{
		public bool GameMode_Parking;
		public bool GameMode_ParkMultiple;
		public bool GameMode_CollectAndParking;
		public bool GameMode_CarTransporter;
		/// <summary>
		/// Inspector label text; nothing here reads it.
		/// </summary>
		public string _1 = "Choose 1 Game Mode";
		
	}
	
	[System.Serializable]
	public class AdditionalSet
	{
		public bool HealthBar;
		public bool ChangeFieldOfViewSwitch;
		public bool Traffic;
		public int StartAtSpot;
		public int HealthAmmount = 100;
		public float DamageToScoreMultiplier = 1f;
	}


	[System.Serializable]
	public class ParkMode
	{
		public bool ChangeItemWhenParked;
		public bool MakeSpotsVisible;
		public string _1 = "An object changes when you have parked";
		public string _2 = "---MakeAllParkingSpotsVisible---";
		/// <summary>
		/// Hidden and defaulting to 1, so the single-park mode takes TimesToPark 1.
		/// </summary>
		[HideInInspector]
		public int TimesToPark = 1;
	}

	[System.Serializable]
	public class ParkMultiple
	{
		public bool ChangeItemWhenParked;
		public bool MakeSpotsVisible;
		public string _1 = "An object changes when you have parked";
		public string _2 = "---MakeAllParkingSpotsVisible---";
		public string _3 = "---Times you have to park---";

		public int TimesToPark = 2;
	}

	
	// Use this for initialization
	void Awake () {
		// Only the object that Find returns for GAME_SETTINGS is kept. Destroy takes effect after
		// the frame, so the rest of Awake still runs on a duplicate, including its PlayerPrefs
		// write.
		if(GameObject.Find("GAME_SETTINGS") != gameObject)
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
		
		
		SetAllVariables();
		SetGameModePref();
	}
	
	void SetGameModePref()
	{
		// Later checks overwrite earlier ones, so with several modes ticked CarTransporter beats
		// CollectAndParking, which beats ParkMultiple, then Parking. With none ticked, the saved
		// value is left as it was.
		if(GameMode_Parking)
		{
			
			PlayerPrefs.SetString("GameMode", "GameMode_Parking");
		}
		if(GameMode_ParkMultiple)
		{
			
			PlayerPrefs.SetString("GameMode", "GameMode_ParkMultiple");
		}
		if(GameMode_CollectAndParking)
		{
			
			PlayerPrefs.SetString("GameMode", "GameMode_CollectAndParking");
		}
		if(GameMode_CarTransporter)
		{
			
			PlayerPrefs.SetString("GameMode", "GameMode_CarTransporter");
		}
	}
	
	void SetAllVariables()
	{
		// Must run before SetGameModePref, which reads these copied mode flags.
		GameMode_Parking = GameModes.GameMode_Parking;
		GameMode_CollectAndParking = GameModes.GameMode_CollectAndParking;
		GameMode_ParkMultiple = GameModes.GameMode_ParkMultiple;
		GameMode_CarTransporter = GameModes.GameMode_CarTransporter;
		
		HealthBar = AdditionalSettings.HealthBar;
		HealthAmmount = AdditionalSettings.HealthAmmount;
		DamageToScoreMultiplier = AdditionalSettings.DamageToScoreMultiplier;

		ChangeFieldOfViewSwitch = AdditionalSettings.ChangeFieldOfViewSwitch;
		Traffic = AdditionalSettings.Traffic;
		StartAtSpot = AdditionalSettings.StartAtSpot;
		
		// Any mode other than Parking, including CollectAndParking and CarTransporter, takes
		// ParkingMultiple's options, for example TimesToPark 2 by default.
		if(GameMode_Parking)
		{
			ChangeItemWhenParked = ParkingMode.ChangeItemWhenParked;
			MakeSpotsVisible = ParkingMode.MakeSpotsVisible;
			TimesToPark = ParkingMode.TimesToPark;
		}
		else
		{
			ChangeItemWhenParked = ParkingMultiple.ChangeItemWhenParked;
			MakeSpotsVisible = ParkingMultiple.MakeSpotsVisible;
			TimesToPark = ParkingMultiple.TimesToPark;
		}
	
	}
	

}
