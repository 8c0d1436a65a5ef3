/*
 * Holds an ad unit id and builds a Google Mobile Ads banner at the given position, then loads one
 * default ad request; BannerViewC stays null until CreateBanner runs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAd_Scripts : MonoBehaviour {
	public string adUnitId = "YOUR_AD_UNIT_ID";
	private BannerView mBannerView;
	public BannerView BannerViewC {
		get {
			return mBannerView;
		}
	}
	public void CreateBanner(AdPosition position){
		mBannerView = new BannerView(adUnitId, AdSize.Banner, position);
		mBannerView.LoadAd(new AdRequest.Builder().Build());
	}
}
