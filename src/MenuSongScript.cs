using UnityEngine;

/// <summary>
/// Persistent music player. Both songs loop all the time, and only their volumes change with the
/// scene.
/// </summary>
public class MenuSongScript : MonoBehaviour {
	
	public AudioClip MenuSong;
	public AudioClip GameSong;
	
	public AudioSource MenuSongSoundSource;
	public AudioSource GameSongSoundSource;
	
	public float ran;
	
	void Awake(){
		// A random tag tells instances apart. A copy that finds a player with another tag destroys
		// itself, so one player survives scene reloads.
		ran = Random.Range(0, 100000);
		DontDestroyOnLoad (gameObject);
		DontDestroyOnLoad(MenuSongSoundSource);
	}
	
	void Start () {
		foreach(MenuSongScript player in FindObjectsOfType(typeof(MenuSongScript))){
			if(player.ran != ran){
				Destroy(this.gameObject);
			}
		}
		//Set it to turn it on
		MenuSongSoundSource = gameObject.AddComponent<AudioSource>();
		MenuSongSoundSource.clip = MenuSong;
		MenuSongSoundSource.volume = 0;
		MenuSongSoundSource.loop = true;
		MenuSongSoundSource.Play ();
		
		MenuSongSoundSource.minDistance = 5;
		MenuSongSoundSource.dopplerLevel = 0;
		
		
		GameSongSoundSource = gameObject.AddComponent<AudioSource>();
		GameSongSoundSource.clip = GameSong;
		GameSongSoundSource.volume = 0;
		GameSongSoundSource.loop = true;
		GameSongSoundSource.Play ();
		
		GameSongSoundSource.minDistance = 5;
		GameSongSoundSource.dopplerLevel = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Follows the camera so the 3D audio sources stay audible at full level.
		transform.position = Camera.main.transform.position;
		//On All Levels and Loading Level but NOT MainMenu
		if(Application.loadedLevelName != "LoadingScene" 
			&& Application.loadedLevelName != "LoadingScene_Empty"
				&& Application.loadedLevelName != "LoadingSceneUp"){
			
			//On All Levels
			if(Application.loadedLevelName == "GameLevel" 
				|| Application.loadedLevelName == "GameLevel2" 
				|| Application.loadedLevelName == "GameLevel3"
				|| Application.loadedLevelName == "GameLevel4"){
				
				if(PlayerPrefs.GetInt("MuteMusic") == 1){
					MenuSongSoundSource.volume = 0; 
					GameSongSoundSource.volume = 0;
				}else{
					MenuSongSoundSource.volume = 0; 
					GameSongSoundSource.volume = 0.2f;
				}
			}else{//On Menus
				
				if(PlayerPrefs.GetInt("MuteMusic") == 1){
					MenuSongSoundSource.volume = 0; 
					GameSongSoundSource.volume = 0;
				}else{
					MenuSongSoundSource.volume = 0.5f; 
					GameSongSoundSource.volume = 0;
				}
			}
			
		}
		
	}
}
