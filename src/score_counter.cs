using UnityEngine;

/// <summary>
/// On "ScoreCounterScript": shows the score on its label.
/// </summary>
public class score_counter : MonoBehaviour {
	public int tim1;
	public int current_score;

	void Update () {
		GetComponent<UILabel>().text = current_score.ToString();
	}
}
