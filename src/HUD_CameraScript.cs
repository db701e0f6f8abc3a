using UnityEngine;

/// <summary>
/// On "UI Root": the HUD's camera views, sounds and buttons. Each frame the car camera's inner
/// pivot is turned to the angle of the view whose flag is set.
/// </summary>
public class HUD_CameraScript : MonoBehaviour {
	public Save_score saves;
	public bool GotoBack;
	public bool GotoFront;
	public bool GotoLeft;
	public bool GotoRight;
	public bool GotoTop;
	public bool GotoTrailerView;
	public bool GotoStartBack;
	public Vector3 StartCamPosition;
	[HideInInspector]
	public Vector3 TouchPosition;

	public AudioSource FinishSoundSource1;
	public AudioSource FinishSoundSource2;
	public AudioSource FinishSoundSource3;
	public AudioSource StarSoundSource;
	public AudioSource CarCrashSource;
	public AudioSource BuySoundSource;
	public AudioClip FinishSound1;
	public AudioClip FinishSound2;
	public AudioClip FinishSound3;
	public AudioClip StarSound;
	public AudioClip CarCrash;
	public AudioClip BuySound;

	void Update () {
		// The touch position that NGUI_Steering reads.
		TouchPosition = Input.mousePosition;

		GameObject car = GameObject.Find("Car");
		if(car == null){
			return;
		}
		Transform pivot = car.transform.Find("Car Camera Rig1").Find("Pivot").Find("Pivot");
		if(GotoBack || GotoStartBack){
			pivot.localEulerAngles = new Vector3(15, 0, 0);
		}
		if(GotoFront){
			pivot.localEulerAngles = new Vector3(15, 180, 0);
		}
		if(GotoLeft){
			pivot.localEulerAngles = new Vector3(15, 90, 0);
		}
		if(GotoRight){
			pivot.localEulerAngles = new Vector3(15, 270, 0);
		}
		if(GotoTop){
			pivot.localEulerAngles = new Vector3(80, 0, 0);
		}
		if(GotoTrailerView){
			pivot.localEulerAngles = new Vector3(30, 90, 0);
		}
	}

	/// <summary>
	/// HUD pause button: keeps the driven vehicle's velocity for Resume and opens the pause menu.
	/// </summary>
	public void PauseButton(){
		saves.CarVel = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar.rigidbody.velocity;
		saves.Pause = true;
		GetComponent<PauseMenuScript>().PauseMenu.SetActive(true);
		GetComponent<PauseMenuScript>().enabled = true;
	}

	/// <summary>
	/// HUD flashback button: one flashback a level.
	/// </summary>
	public void FlashBackButton(){
		if(!saves.FlashBackUsed){
			GameObject.Find("Car").GetComponent<MainCarScript>().ActivateFlashBack = true;
		}
	}

	/// <summary>
	/// HUD drive button after a flashback: drives on from the rewound point.
	/// </summary>
	public void DriveButton(){
		MainCarScript MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		MCS.ActivateFlashBack = false;
		MCS.FlashBackDrive = true;
		MCS.FBD = true;
		saves.FlashBackUsed = true;
		saves.level_failed = false;
		saves.Pause = false;
		MCS.TempCar.GetComponent<ParkingSpot>().Crashed = false;
	}
}
