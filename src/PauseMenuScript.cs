/*
 * Handles clicks on the pause menu and its settings panel. On each frame with a left click, a ray
 * from UICamera through the mouse position picks a collider, and the hit object's name selects the
 * action. While the settings panel is closed, the pause buttons act: resume, skip with an
 * are-you-sure dialog, scene changes through the loading screen, and opening settings. While the
 * panel is open, its toggles flip PlayerPrefs values and SetSettingsButtons shows them through S1
 * to S3.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour {
	public Save_score saves;

	GameObject TempCar;

	public GameObject PauseMenu;
	public GameObject SettingsMenu;

	public GameObject AYS;

	public GameObject S1;
	public GameObject S2;
	public GameObject S3;

	/// <summary>
	/// Set when the skip dialog opens; AYS_Yes acts only while this is true.
	/// </summary>
	bool SkipButtonPressed = false;

	/// <summary>
	/// True when the dialog offers a purchase instead of a skip, because no skips are owned.
	/// </summary>
	bool NotOwned;
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		// Written on each frame while the script is enabled; Resume writes 0 and disables the
		// script, so the 0 stays.
		PlayerPrefs.SetInt("PopOpen", 1);
		Camera cam = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(ray, out hit)){
				if(SettingsMenu.activeSelf == false)
				{
					if(hit.transform.name == "Resume_btn")
					{
						saves.Pause = false;
						PlayerPrefs.SetInt("PopOpen", 0);
						PauseMenu.SetActive(false);
						this.enabled = false;
						
						// Restores the velocity held in saves.CarVel to the active car and
						// reapplies its customization.
						TempCar = GameObject.Find ("Car").GetComponent<MainCarScript>().TempCar;
						TempCar.rigidbody.velocity = saves.CarVel;
						TempCar.GetComponent<CarUserControl>().SetCarCustomization();
					}
					
					if(hit.transform.name == "Skip_btn")
					{
						AYS.SetActive(true);

						// The wording follows the owned count: 1 gives "1 more time" and 3 gives
						// "3 more times". With none, the dialog offers to buy.
						if(saves.Bought_SkipLevel >= 1)
						{
							AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to skip the level?";

							if(saves.Bought_SkipLevel==1)
							{
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more time.";
							}
							else
							{
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more times.";
							}
						}
						else
						{
							NotOwned = true;
							AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You cannot skip the level";
							AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 5?";

						}
						SkipButtonPressed =true;

					}
					if(hit.transform.name == "AYS_Yes" && (SkipButtonPressed == true))
					{
						// If skips are owned, this counts a used skip, checks achievements and
						// skips through level_complete on this object; otherwise it starts the
						// "pack_8" purchase.
						if(NotOwned == false)
						{
							SkipButtonPressed =false;
							AYS.SetActive(false);

							//level_complete
							saves.TotalUsedLevelSkip++;
							GameObject GoogleGamesObject = GameObject.Find("GoogleGamesManager");
							if(GoogleGamesObject != null)
								GoogleGamesObject.GetComponent<GoogleScript>().CheckAchievements();

							GetComponent<level_complete>().SkipLevel();
						}
						else
						{
							NotOwned =false;

							GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GetComponent<HUD_CameraScript>().BuySound);
							Unibiller.initiatePurchase("pack_8","");
						}


					}
					
					if(hit.transform.name == "AYS_No")
					{
						AYS.SetActive(false);
						SkipButtonPressed = false;
						NotOwned = false;
					}
					
					// Select, customize and replay store LoadSceneNumber 2, 1 and 4 and open the
					// loading screen; replay also stores the current scene as PreviousScene.
					if(hit.transform.name == "select_btn")
					{
						PlayerPrefs.SetInt("LoadSceneNumber", 2);
						GameObject NGUI_LoadingObject = GameObject.Find("NGUI_LoadingUP");
						NGUI_LoadingObject.GetComponent<LoadingScreen>().OpenClose(2);
					}

					if(hit.transform.name == "more_btn")
					{
						saves.more_games_fun();
					}

					if(hit.transform.name == "customize_btn")
					{
						PlayerPrefs.SetInt("LoadSceneNumber", 1);
						GameObject NGUI_LoadingObject = GameObject.Find("NGUI_LoadingUP");
						NGUI_LoadingObject.GetComponent<LoadingScreen>().OpenClose(2);
					}
					
					if(hit.transform.name == "replay_btn")
					{
						PlayerPrefs.SetString("PreviousScene", Application.loadedLevelName);
						PlayerPrefs.SetInt("LoadSceneNumber", 4);
						GameObject NGUI_LoadingObject = GameObject.Find("NGUI_LoadingUP");
						NGUI_LoadingObject.GetComponent<LoadingScreen>().OpenClose(2);
					}
					
					if(hit.transform.name == "Settings_btn")
					{
						if(SettingsMenu.activeSelf == false)
						{
							SettingsMenu.SetActive(true);
							// Syncing all three indicators when the panel opens makes them show
							// the stored settings.
							SetSettingsButtons(1);
							SetSettingsButtons(2);
							SetSettingsButtons(3);
						}
						else
						{
							SettingsMenu.SetActive(false);
						}
					}
					
					
				}
				
				
				// Checked after the first block within the same click, so a hit that opens the
				// panel is tested here too but matches no settings button.
				if(SettingsMenu.activeSelf)
				{
					if(hit.transform.name == "DoneButton")
					{
						SettingsMenu.SetActive(false);
					}

					if(hit.transform.name == "QualityButton")
					{
						// Any stored value other than 1 counts as off and flips to 1.
						if(PlayerPrefs.GetInt("HighQualityCars") == 1)
						{
							PlayerPrefs.SetInt("HighQualityCars", 0);
						}
						else
						{
							PlayerPrefs.SetInt("HighQualityCars", 1);
						}
						SetSettingsButtons(1);
					}

					if(hit.transform.name == "MuteSound")
					{
						if(PlayerPrefs.GetInt("MuteSound") == 1)
						{
							PlayerPrefs.SetInt("MuteSound", 0);
							// Sound muting also sets the AudioListener volume; the music toggle
							// only stores its value.
							AudioListener.volume = 1f;
						}
						else
						{
							PlayerPrefs.SetInt("MuteSound", 1);
							AudioListener.volume = 0;
						}
						SetSettingsButtons(2);
					}

					if(hit.transform.name == "MuteMusic")
					{
						if(PlayerPrefs.GetInt("MuteMusic") == 1)
						{
							PlayerPrefs.SetInt("MuteMusic", 0);
						}
						else
						{
							PlayerPrefs.SetInt("MuteMusic", 1);
						}
						SetSettingsButtons(3);
					}
				}
			}
		}
	}


	/// <summary>
	/// num picks the indicator: 1 is quality on S1, 2 is sound on S2 and 3 is music on S3. Alpha is
	/// 1 when the stored value is 1 and 0 when it is 0; other values leave it unchanged.
	/// </summary>
	void SetSettingsButtons(int num)
	{
		Color co;
		if(PlayerPrefs.GetInt("HighQualityCars") == 1 && num==1)
		{
			co = S1.GetComponent<UITexture>().color;
			co.a = 1f;
			S1.GetComponent<UITexture>().color = co;
		}
		else if(PlayerPrefs.GetInt("HighQualityCars") == 0 && num==1)
		{
			co = S1.GetComponent<UITexture>().color;
			co.a = 0;
			S1.GetComponent<UITexture>().color = co;
		}

		if(PlayerPrefs.GetInt("MuteSound") == 1 && num==2)
		{
			co = S2.GetComponent<UITexture>().color;
			co.a = 1f;
			S2.GetComponent<UITexture>().color = co;
		}
		else if(PlayerPrefs.GetInt("MuteSound") == 0 && num==2)
		{
			co = S2.GetComponent<UITexture>().color;
			co.a = 0;
			S2.GetComponent<UITexture>().color = co;
		}

		if(PlayerPrefs.GetInt("MuteMusic") == 1 && num==3)
		{
			co = S3.GetComponent<UITexture>().color;
			co.a = 1f;
			S3.GetComponent<UITexture>().color = co;
		}
		else if(PlayerPrefs.GetInt("MuteMusic") == 0 && num==3)
		{
			co = S3.GetComponent<UITexture>().color;
			co.a = 0;
			S3.GetComponent<UITexture>().color = co;
		}
	}


	/// <summary>
	/// Coroutine that loads a scene additively and logs once the async load finishes; it has to be
	/// run through StartCoroutine.
	/// </summary>
	IEnumerator LoadingLevel(string Name)
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
		yield return async;
		Debug.Log("Loading complete");
	}
}
