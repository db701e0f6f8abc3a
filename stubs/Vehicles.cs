// Stand-in for the vehicle and camera assets (CarController, CarUserControl, CarAudio, Wheel,
// AutoCam, ProtectCameraFromWallClip, GrayscaleEffect): the fields and calls the game's scripts
// use. No driving physics, camera motion or image effect.
using UnityEngine;

public class CarController : MonoBehaviour {
	/// <summary>
	/// 1 forward, 2 reverse.
	/// </summary>
	public int GearMode = 1;
}

public class CarUserControl : MonoBehaviour {
	/// <summary>
	/// Would apply the player's paint and parts; there are none here.
	/// </summary>
	public void SetCarCustomization(){
	}
}

public class CarAudio : MonoBehaviour {
}

public class Wheel : MonoBehaviour {
}

public class AutoCam : MonoBehaviour {
	public Transform Target;

	public void SetTarget(Transform newTransform){
		Target = newTransform;
	}
}

public class ProtectCameraFromWallClip : MonoBehaviour {
	public float originalDist = 7;
}

public class GrayscaleEffect : MonoBehaviour {
}
