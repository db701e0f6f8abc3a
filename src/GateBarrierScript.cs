/*
 * Flips GO's idle animation direction whenever an object named Car1Prefab collides.
 */
using UnityEngine;

public class GateBarrierScript : MonoBehaviour {
	
	public GameObject GO;

	void Update () {
	}
	

	void OnCollisionEnter (Collision Other)
	{
		if(Other.gameObject.name == "Car1Prefab" )
		{
			GO.animation["idle"].speed *= -1;
		}
	}
}
