/*
 * Gives the object a random whole-degree yaw at start, keeping its X and Z angles.
 */
using UnityEngine;

public class RandomYRotation : MonoBehaviour {



	void Start () {
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, Random.Range(0,360), transform.rotation.eulerAngles.z);
	}

}
