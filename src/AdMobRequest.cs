using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent ad service: one banner shared by every scene, created by whichever caller comes first,
/// and one interstitial that is requested early and shown when it has loaded.
/// </summary>
public class AdMobRequest : Singleton<AdMobRequest>
{
	public string bannerAdUnitId;
	public string interstitialAdUnitId;

	private BannerView banner;
	private InterstitialAd interstitial;

	public void ShowBanner()
	{
		RequestBanner();
		banner.Show();
	}

	public void HideBanner()
	{
		RequestBanner();
		banner.Hide();
	}

	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void StopInterstitialRequest()
	{
		if (interstitial != null)
		{
			interstitial.Destroy();
			interstitial = null;
		}
	}

	public void ShowInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	private void RequestBanner()
	{
		if (banner == null)
		{
			banner = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest.Builder().Build());
		}
	}
}
