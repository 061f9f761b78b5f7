using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the banner ad on the menus; HideBanner hides it before a game.
/// </summary>
public class AdMobBannerScript : MonoBehaviour
{
	static BannerView bannerView;

	void Start()
	{
		if (bannerView == null)
		{
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
		}
		bannerView.Show();
	}

	public static void HideBanner()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}
}
