// Stand-ins for the outside services, which are not rebuilt here: AdmobAd (ads: records and logs
// the requests, shows no ad), Unibiller (billing: records and logs the purchase requests and never
// completes one, so nothing is ever paid), Analytics (no service: gua stays null, so no hit is
// sent) and GoogleScript (Play Games achievements: the service is not here).
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd {
	static AdmobAd instance;
	public string AdCode;
	public int InterstitialRequests;

	public static AdmobAd Instance(){
		if(instance == null)
			instance = new AdmobAd();
		return instance;
	}

	public void Init(string adCode){
		AdCode = adCode;
	}

	public void LoadInterstitialAd(){
		InterstitialRequests++;
		Debug.Log("AdmobAd: interstitial requested, ad code " + AdCode);
	}
}

public static class Unibiller {
	public static List<string> Requests = new List<string>();

	public static void initiatePurchase(string purchasableId, string developerPayload){
		Requests.Add(purchasableId);
		Debug.Log("Unibiller: purchase of " + purchasableId + " requested, not completed");
	}
}

public class Analytics {
	public static Analytics gua;

	public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue){
	}
}

public class GoogleScript : MonoBehaviour {
	public void CheckAchievements(){
	}
}
