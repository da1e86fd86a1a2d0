using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banner ad on the main camera: made hidden, shown and hidden by the death screen and the pause
/// menu.
/// </summary>
public class AdMobScript : MonoBehaviour {

	public string _adUnitId;
	BannerView _bannerView;

	void Awake () {
		_bannerView = new BannerView(_adUnitId, AdSize.Banner, AdPosition.Bottom);
		_bannerView.LoadAd(new AdRequest.Builder().Build());
		_bannerView.Hide();
	}

	public void ShowBanner () {
		_bannerView.Show();
	}

	public void HideBanner () {
		_bannerView.Hide();
	}
}
