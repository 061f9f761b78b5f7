/*
 * Shows one full-screen ad after a finished game. Start initializes Unity Ads and loads an AdMob
 * interstitial, and Update polls the finished flag of the current scene's game manager. AdPlay
 * becomes false after the first show, so each instance shows at most one ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class InterstialAdScript : MonoBehaviour {

	public static InterstitialAd interstitialAd;
	public bool showingAd = false;

	//To Play ad only when game is completed
	bool AdPlay = true;



	// Use this for initialization
	void Start () {
		// Any exception during setup is caught and only logged.
		try
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
			interstitialAd = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
			AdRequest request = new AdRequest.Builder().Build();
			interstitialAd.AdClosed += HandleInterstitialClosed;

			interstitialAd.LoadAd(request);
		}catch{
			Debug.Log("Error :D");
		}
	}

	// Update is called once per frame
	void Update () {
		if (Application.loadedLevelName=="MainTableSceneNew") 
		{
			if(GameManager.GameFinished && AdPlay)
			{
				try
				{
					// In the main table scene the Unity Ads zone is tried only after the
					// interstitial has loaded, and it is preferred over the interstitial when
					// ready.
					if ( interstitialAd.IsLoaded()) {

						if(Advertisement.IsReady("rewardedVideoZone"))
						{
							showingAd = true;
							Advertisement.Show("rewardedVideoZone", null); 
							AdPlay = false;

						}else{
							showingAd = true;
							interstitialAd.Show();
							AdPlay = false;

						}
					}
				}catch{
					Debug.Log("Error :P");
				}
			}
		}else if (Application.loadedLevelName == "MultiplayerGameScene")
		{
			if(MultiPlayerGameManager.GameFinished && AdPlay)
			{
				try
				{
					if ( interstitialAd.IsLoaded()) {
						showingAd = true;
						interstitialAd.Show();
						AdPlay = false;
					}
				}catch{
					Debug.Log("Error :P");
				}
			}
		}
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		showingAd = false;
	}

	public static void HideInterstitialAd()
	{
		if(interstitialAd != null)
			interstitialAd.Destroy();
	}
}
