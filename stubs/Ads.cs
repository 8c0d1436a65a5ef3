// Plain stand-ins for the ad and analytics plug-ins (Google Mobile Ads, DirectTap, Google Analytics):
// they show no ad and send nothing; each call is written to the log.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }
	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}
	public class BannerView {
		public BannerView(string adUnitId, AdSize size, AdPosition position) { Debug.Log("GoogleMobileAds: banner " + adUnitId + " at " + position); }
		public void LoadAd(AdRequest request) { Debug.Log("GoogleMobileAds: banner loads an ad"); }
		public void Destroy() { Debug.Log("GoogleMobileAds: banner destroyed"); }
	}
}

public class DirectTap : MonoBehaviour {
	public void ShowIcons(int count, int time, string position) { Debug.Log("DirectTap: icons " + count + ", " + time + ", " + position); }
	public void ShowFinishScreen(bool landscape) { Debug.Log("DirectTap: finish screen"); }
	public void DismissIcon() { Debug.Log("DirectTap: icons dismissed"); }
}

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;
	void Awake() { instance = this; }
	public void LogScreen(string title) { Debug.Log("GoogleAnalytics: screen " + title); }
}
