/*
 * Sets up the start scene by asking a native Android class whether the device is rooted. From the
 * answer it shows either icon ads through mDirectTap or a bottom banner through mGGAd, and removes
 * whichever was shown before loading the game scene.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using GoogleMobileAds;
public class StartSceneManager_Scripts : MonoBehaviour {

	/// <summary>
	/// Defaults to true; Awake replaces it with the result of the native check.
	/// </summary>
	public static bool mRooted = true;

	GoogleAd_Scripts mGGAd;
	DirectTap mDirectTap;
	static AndroidJavaClass checkRootedLib;
	bool showDirect;

	private static AndroidJavaClass CheckRootedLib{
		get
		{
			if (checkRootedLib == null) {
				// Created on first use and cached in the static field for later calls.
				checkRootedLib = new AndroidJavaClass("com.garvovan.checkrooted.Root");
			}
			return checkRootedLib;
		}
	}
	void Awake () 
	{
		Application.targetFrameRate = 60;
		mRooted = CheckRootedLib.CallStatic<bool>("isDeviceRooted");
		if (!mRooted)
		{
			StartCoroutine(ShowAds());
		}
	}

	IEnumerator ShowAds() 
	{
		// mDirectTap is assigned here, before the first yield, so Start, which runs after Awake,
		// can use it.
		mDirectTap = GetComponent<DirectTap>();
		yield return new WaitForSeconds(1f);
		// Icons are requested once in Start and again here a second later.
		mDirectTap.ShowIcons(6, 10000, "'bottom'");
		yield return null;
	}

	// Use this for initialization
	void Start () 
	{
		if (!mRooted)
		{
			
			mDirectTap.ShowIcons(6, 10000, "'bottom'");
		}
		else
		{
			mGGAd = GetComponent<GoogleAd_Scripts>();
			mGGAd.CreateBanner(AdPosition.Bottom);
		}

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Start Scene");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape, which is the Android back key, opens the finish screen when icons are in use and
		// otherwise quits.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!mRooted)
			{
				mDirectTap.ShowFinishScreen(false);
			}
			else
			{
				Application.Quit();
			}
		}
	}

	public void GotoGameScene()
	{
		if (!mRooted)
		{
			mDirectTap.DismissIcon();
		}
		else if (mGGAd != null && mGGAd.BannerViewC != null)
		{
			// The banner exists only if Start created it, which is checked above.
			mGGAd.BannerViewC.Destroy();
		}
		Application.LoadLevel("GameScene");
	}
}
