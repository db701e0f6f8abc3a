/*
 * Samples the object's position, rotation and score at timed steps. While the car script's
 * ActivateFlashBack is set, it grays the camera and lets a slider scrub the object and score back
 * through those samples. A crash pins the newest slot and stops sampling until FlashBackDrive
 * resets the history to the current pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashBackScript : MonoBehaviour {
	
	public List<Vector3> FlashBackPositionList = new List<Vector3>();
	public List<int> FlashBackScoreList = new List<int>();
	public List<Vector3>  FlashBackRotationList = new List<Vector3>();	
	public Save_score saves;
	public bool ActivateFlashBack;
	
	public bool UpdateWithoutSkip = true;
	public bool NoArrayLimit;
	
	/// <summary>
	/// Prefill count per list when NoArrayLimit is false, and the length those lists then keep;
	/// with NoArrayLimit true, AddWP adds one entry.
	/// </summary>
	public int ArrayLength = 30;
	public float IntervalSteps = 0.25f;
	private int Ammount;
	public int FlashBackAmmount;
	public int FlashBackScoreAmmount;
	private float tim;
	
	private int ResetFlashBackDrive;
	private bool ResetBoolFlashBackDrive;
	public bool DeletePoints;
		
	private bool ResetSlider;
	
	private MainCarScript MCS;
	private bool PositionSet;
	
	private GameObject NGUISlider;
	private int FrameSkip;
	
	void Awake()
	{
		if( Application.loadedLevelName == "CustomizeMenu" || Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu")
		{
			enabled = false;
			gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		
		
		AddWP();
		
		tim = 0;
		Ammount++;
	
	}
	
	void AddWP()
	{
		
		if(NoArrayLimit)
		{
			FlashBackPositionList.Add(transform.position);
			FlashBackRotationList.Add(transform.localEulerAngles);
			FlashBackScoreList.Add(1000);
		}
		else
		{
			for(int i = ArrayLength; i > 0; i--)
			{
				FlashBackPositionList.Add(transform.position);
				FlashBackRotationList.Add(transform.localEulerAngles);
				FlashBackScoreList.Add(saves.current_score);
			}
		}
	}
	
	/// <summary>
	/// Leaves one entry per list holding the current pose and score; Update follows it with AddWP
	/// to rebuild the prefill.
	/// </summary>
	void RemoveWP()
	{
		FlashBackPositionList.Clear();
		FlashBackRotationList.Clear();
		FlashBackScoreList.Clear();
		FlashBackPositionList.Add(transform.position);
		FlashBackRotationList.Add(transform.localEulerAngles);
		FlashBackScoreList.Add(saves.current_score);
	
	}
	
	void Update()
	{
		
		// On a crash the newest slot is overwritten once with the crash pose, and PositionSet then
		// blocks sampling; the next FlashBackDrive discards the old history.
		if(MCS.FlashBackCrash && !PositionSet)
		{
			FlashBackPositionList[FlashBackPositionList.Count-1] = transform.position;
			FlashBackRotationList[FlashBackRotationList.Count-1] = transform.localEulerAngles;
			FlashBackScoreList[FlashBackScoreList.Count-1] = saves.current_score;
			PositionSet = true;
		}
		
		if(MCS.FlashBackDrive && PositionSet)
		{
			RemoveWP();
			AddWP();
			PositionSet = false;			
		}
		
		
		if(MCS.ActivateFlashBack)
		{
			ActivateFlashBack = true;
			PlayerPrefs.SetInt("ActivateFlashBack", 1);
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
		}
		else
		{
			ActivateFlashBack = false;
			PlayerPrefs.SetInt("ActivateFlashBack", 0);
			Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
		}
		
		// FBD is a one-shot request; after it, FlashBackDrive is cleared once the counter passes
		// 15, that is after 16 Updates with it still set.
		if(MCS.FBD)
		{
			MCS.FBD = false;
			ResetBoolFlashBackDrive = true;
		}
		
		if(MCS.FlashBackDrive && ResetBoolFlashBackDrive)
		{
			ResetFlashBackDrive++;
			if(ResetFlashBackDrive > 15)
			{
				ResetFlashBackDrive = 0;
				ResetBoolFlashBackDrive = false;
				MCS.FlashBackDrive = false;
			}
		}
		
		if(saves.Pause)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.None;
		}
		
		// FrameSkip runs 0 to 3: work happens at 0, the increment below gives 1, and the else
		// branch counts on and wraps after 3, so work runs every fourth Update.
		if(FrameSkip == 0)
		{
			if(!saves.Pause && !ActivateFlashBack && !PositionSet && UpdateWithoutSkip)
			{

				// Only these working frames add deltaTime, so roughly one frame in four counts
				// toward IntervalSteps.
				tim += Time.deltaTime;
				if(tim >= IntervalSteps)
				{
					tim = 0;
					// A new pose is stored only once x or z is at least 0.1 from the newest entry;
					// height changes alone are ignored.
					if(!RoughlyEqual(transform.position.x, FlashBackPositionList[FlashBackPositionList.Count-1].x) 
					|| !RoughlyEqual(transform.position.z, FlashBackPositionList[FlashBackPositionList.Count-1].z) )
					{
						
						if(!NoArrayLimit)
						{
							// Refreshing the newest slot, dropping the oldest and appending keeps
							// the length fixed and leaves the last two entries equal.
							FlashBackPositionList[FlashBackPositionList.Count-1] = transform.position;
							FlashBackRotationList[FlashBackRotationList.Count-1] = transform.localEulerAngles;
							FlashBackPositionList.RemoveAt(0);
							FlashBackRotationList.RemoveAt(0);
						}
						
						FlashBackPositionList.Add(transform.position);
						FlashBackRotationList.Add(transform.localEulerAngles);
					}
					// Scores are sampled every step even without movement, so this list can
					// advance while the pose lists do not.
					FlashBackScoreList[FlashBackScoreList.Count-1] = saves.current_score;
					
					if(!NoArrayLimit)
					{
						FlashBackScoreList.RemoveAt(0);
					}
					
					FlashBackScoreList.Add(saves.current_score);

				}
			}
			
			
			
			
			if(ActivateFlashBack)
			{
				// The first scrub frame sets the slider to 1 and both indexes to the last entry,
				// which the range checks below skip.
				if(ResetSlider)
				{
					NGUISlider = GameObject.Find("NGUISlider");
					NGUISlider.GetComponent<UISlider>().value = 1f;
					ResetSlider = false;
					FlashBackScoreAmmount = FlashBackScoreList.Count-1;
					FlashBackAmmount =  FlashBackPositionList.Count-1;
					
					
				}
				
				// The last index is the live slot and is never applied; a -1 from the slider also
				// leaves the pose unchanged.
				if(FlashBackAmmount >= 0 && FlashBackAmmount < FlashBackPositionList.Count-1)
				{
					transform.position = FlashBackPositionList[FlashBackAmmount];
					transform.localEulerAngles = FlashBackRotationList[FlashBackAmmount];
				}
				
				
				if(FlashBackScoreAmmount >= 0 && FlashBackScoreAmmount < FlashBackScoreList.Count-1)
				{
					GameObject score = GameObject.Find("ScoreCounterScript");
					saves.current_score = FlashBackScoreList[FlashBackScoreAmmount];
					score.GetComponent<score_counter>().tim1 = FlashBackScoreList[FlashBackScoreAmmount];
					score.GetComponent<score_counter>().current_score = FlashBackScoreList[FlashBackScoreAmmount];
				}
				
				
				NGUISlider = GameObject.Find("NGUISlider");
				if(NGUISlider != null)
				{
					// Index is ceil(value × (Count − 1)) − 1: with 30 entries, 1 gives 28, 0.5
					// gives 14, and 0 gives −1. It is applied on the next working frame.
					FlashBackAmmount = (Mathf.CeilToInt(NGUISlider.GetComponent<UISlider>().value * (FlashBackPositionList.Count-1)))-1;
					FlashBackScoreAmmount = (Mathf.CeilToInt(NGUISlider.GetComponent<UISlider>().value * (FlashBackScoreList.Count-1)))-1;
				}
				
			}
			else
			{
				ResetSlider = true;
			}
		
			if(FrameSkip == 0 || UpdateWithoutSkip)
			{
				FrameSkip++;
			}
			
		}
		else
		{
			FrameSkip++;
			if(FrameSkip > 3)
			{
				FrameSkip = 0;
			}
		}
	}
	
	
	bool RoughlyEqual(float a, float b)
	{
		float se = 0.1f;//scale-dependent error
		return Mathf.Abs(a - b) < se;
	}
	
}
