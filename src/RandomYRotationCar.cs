/*
 * At start, turns the object 180 degrees about Y with a chance of two in three; otherwise it
 * leaves the object unchanged.
 */
using UnityEngine;

public class RandomYRotationCar : MonoBehaviour {

	void Start () {
		int R = Random.Range(0,3);

		if(R==0)
			transform.Rotate(0, 180, 0);
		else if(R==1)
			transform.Rotate(0, 0, 0);
		else
			transform.Rotate(0, 180, 0);
	}
}
