using UnityEngine;

/// <summary>
/// A traffic car: drives straight ahead while enabled, until it crashes. MainCarScript.CheckTraffic
/// resets the turning state when it moves the car onto a waypoint.
/// </summary>
public class CarAI_Basic : MonoBehaviour {
	public bool Crashed;
	public bool Turning;
	public float TurnedAmmount;
	public int dirNum;
	public bool TakeWP;
	public Vector3 tmp;
	public float Speed = 5;

	void Update () {
		if(!Crashed){
			transform.position += transform.forward * (Speed * Time.deltaTime);
		}
	}
}
