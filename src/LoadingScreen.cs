using UnityEngine;

/// <summary>
/// On "NGUI_LoadingUP". OpenClose(1) lifts the loading panel off the level; OpenClose(2) lowers it
/// and loads the scene that PlayerPrefs "LoadSceneNumber" names.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public GameObject LoadingPanel;

	public void OpenClose(int num){
		if(num == 1){
			LoadingPanel.SetActive(false);
		}else if(num == 2){
			LoadingPanel.SetActive(true);
			int scene = PlayerPrefs.GetInt("LoadSceneNumber");
			if(scene == 1){
				Application.LoadLevel("CustomizeMenu");
			}else if(scene == 2){
				Application.LoadLevel("menu");
			}else if(scene == 4){
				Application.LoadLevel(PlayerPrefs.GetString("PreviousScene"));
			}
		}
	}
}
