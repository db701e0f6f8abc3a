using UnityEngine;

/// <summary>
/// On "NGUI_Tutorial": its children are the tutorial steps, shown one at a time in order.
/// </summary>
public class TutorialScript : MonoBehaviour {
	public bool Once;
	int step;

	public void NextTutorial(){
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(i == step);
		}
		step++;
	}
}
