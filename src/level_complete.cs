using UnityEngine;

public class level_complete : MonoBehaviour {
	public Save_score saves;

	/// <summary>
	/// Spends one bought skip and completes the level.
	/// </summary>
	public void SkipLevel(){
		saves.Bought_SkipLevel--;
		saves.save_progress();
	}
}
