/*
 * Pulses the material's alpha between MinFade and MaxFade by 0.002 per frame, reversing direction
 * once a bound is crossed.
 */
using UnityEngine;

public class FinishSpotFader : MonoBehaviour {
	
	private bool FadingOut;
	public float MinFade = 0.1f;
	public float MaxFade = 0.2f;

	void Start () {
	
	}
	
	void Update () {
		Color temp = renderer.material.color;
		if(FadingOut)
		{
			temp.a -= 0.002f;
			if(temp.a < MinFade)
			{
				FadingOut = false;
			}
		}
		else
		{
			temp.a += 0.002f;
			if(temp.a > MaxFade)
			{
				FadingOut = true;
			}
		}
		renderer.material.color = temp;
	}
}
