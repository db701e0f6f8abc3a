/*
 * Picks one of the five Tex fields at random, reading it by name through reflection, and sets it
 * as the renderer's main texture.
 */
using UnityEngine;

public class RandomCarTexture : MonoBehaviour {

	public Texture2D Tex1;
	public Texture2D Tex2;
	public Texture2D Tex3;
	public Texture2D Tex4;
	public Texture2D Tex5;


	void Start () {
		int Number = Random.Range(0,6);

		if(Number == 0)
			Number = 1;

		if(Number == 6)
			Number = 5;

		Debug.Log(Number);
		renderer.material.mainTexture = (Texture2D)this.GetType().GetField("Tex"+Number).GetValue(this);
	}
}
