using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banner and interstitial ads, active only in the free version; in other versions every call
/// returns early.
/// </summary>
public class GoogleADS : MonoSingleton<GoogleADS>
{
	private BannerView  bannerView;
	private InterstitialAd  interstitial;
	private System.Action interstitialCallback;
	public string interstitialID = "ca-app-pub-0000000000000000/0000000000";
	public string bannerID = "ca-app-pub-0000000000000000/0000000000";
	
	void Awake ()
	{
		Init();
	}
	
	public override void Init()
	{
		if(!Constants.instance.isFreeVersion)
			return;

		loadBanner();
		loadInterstitial();
	}
	
	private void loadBanner()
	{
		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Bottom);

		// Register for ad events.
		bannerView.OnAdClosed += this.HandleBannerClosed;

		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
		// Loaded hidden; it appears only when a pause or game over asks for it.
		bannerView.Hide();
	}
	
	private void loadInterstitial()
	{
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(interstitialID);

		// Register for ad events.
		interstitial.OnAdClosed += this.HandleInterstitialClosed;

		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}
	
	public void ShowBannerAds()
	{
		if(!Constants.instance.isFreeVersion)
			return;

		bannerView.Show();
	}
	
	public void HideBannerAds()
	{
		if(!Constants.instance.isFreeVersion)
			return;

		bannerView.Hide();
	}
	
	/// <summary>
	/// Outside the free version the callback runs at once, so callers can always rely on it.
	/// </summary>
	public void ShowInterstitialAds(System.Action callBack)
	{
		if(!Constants.instance.isFreeVersion)
		{
			if(callBack != null)
			{
				callBack();
			}

			return;
		}

		interstitialCallback = callBack;
			
		// When no interstitial is loaded nothing is shown and the callback waits for a later close
		// event.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void HandleBannerClosed(object sender, System.EventArgs args)
	{
		print("HandleBannerClosed event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// A shown interstitial is used up; the next one is loaded at once.
		loadInterstitial();
		if(interstitialCallback != null)
		{
			interstitialCallback();
		}
	}
	
}
