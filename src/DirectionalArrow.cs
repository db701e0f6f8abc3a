/*
 * Aims this object at the next parking spot of the current level and re-aims about every eleventh
 * frame while PopOpen is zero. In CustomizeMenu it is hidden and disabled.
 */
using UnityEngine;

public class DirectionalArrow : MonoBehaviour {
	
	[HideInInspector]
	public Transform Target;
	int frameskip = 0;
	void Awake()
	{
		if(Application.loadedLevelName == "CustomizeMenu")
		{
			renderer.enabled = false;
			enabled = false;
		}
	}
	
	void Update()
	{
		if(frameskip > 10 )
		{
			if(PlayerPrefs.GetInt("PopOpen") == 0)
			{
				frameskip = 0;
				if(Target == null)
				{
					// Level 3 with TimesParked 1 looks for parking_spot_3_2.
					if(GameObject.Find("parking_spot_"+PlayerPrefs.GetInt("current_lvl")+"_"+(PlayerPrefs.GetInt("TimesParked")+1)) != null)
					{
				        Target = GameObject.Find("parking_spot_"+PlayerPrefs.GetInt("current_lvl")+"_"+(PlayerPrefs.GetInt("TimesParked")+1)).transform;
					}
				}
				else
				{
					transform.LookAt(Target.position);
					// The half turn about Y makes the object's back face the spot.
					transform.Rotate( new Vector3(0,-180,0) );
				}
			}
		}
		else
		{
			frameskip++;
		}
	}
}
