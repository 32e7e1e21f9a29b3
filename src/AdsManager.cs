/*
 * Wraps the Heyzap ad SDK for rewarded videos, interstitials and a bottom banner. Init reads the
 * ENABLE_ADS server setting, starts the SDK once and registers one listener per ad type. SDK
 * events update shared flags and a cooldown timer that Update counts down. The show methods read
 * that state to decide whether to act. A scene-load hook keeps a backdrop sprite behind the banner
 * under the current UI root. Init must run first: myIsEnable is set only at its end, and until
 * then every show method does nothing.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.SceneManagement;
using System;
using Firebase.Analytics;
using Facebook.Unity;

public class AdsManager : GenericSingletonClass<AdsManager> {

	private bool myInitFlag = false;
	private bool myIsBannerShow = false;

	[SerializeField]
	private GameObject bannerBGSource;
	private UISprite bannerBG;
	private Rect bannerSize;

	private HZInterstitialAd.AdDisplayListener interstitialDisplayListener;
	private HZIncentivizedAd.AdDisplayListener incentivizedDisplayListener;
	private HZBannerAd.AdDisplayListener bannerListener;

	ConstentRes.MyCallBack myVideoRewardCallBack;

	public const string KEY_FOR_TAP_COUNT_FOR_VIDEO = "TAP_COUNT_FOR_VIDEO";
	public const string KEY_FOR_WAIT_SEC_TO_SHOW_AD = "WAIT_SEC_TO_SHOW_AD";

	private float myInterstitialTimer = 0f;

	private bool myIsInterstitialShowing = false;
	private bool myIsVideoShowing = false;

	bool enableAds = false;
	float mySavedBGMVol;

	public bool myIsEnable {
		get;
		set;
	}
	public bool IsBannerShow
	{
		get
		{
			return myIsBannerShow;
		}
	}
	public void Init () {
		ServerSettingManager settingManager = ServerSettingManager.Instance;

		if (settingManager.Setting.ContainsKey("ENABLE_ADS"))
		{
			enableAds = settingManager.Setting["ENABLE_ADS"].Equals("1");
		}
		Debug.Log("ENABLE_ADS " + enableAds);


		if(myInitFlag == true) {
			
			return;
		}

		if(enableAds == false)
		{
			return;
		}

		HeyzapAds.Start(ConstentRes.KEY_HEYZAP, HeyzapAds.FLAG_NO_OPTIONS);

		IncentivizedAdSetUp();
		InterstitialAdSetup();

		InitBanner();
		myInitFlag = true;

		bannerSize = new Rect(0,0,0,0);

		// Measures each loaded banner so the backdrop can match its height, beside InitBanner's
		// listener: the SDK keeps one listener.
		HZBannerAd.SetDisplayListener(bannerListener + bannerDispalyListener);
		SceneManager.sceneLoaded += OnlevelFinishedLoading;

		// Any network callback asks for the banner again; showBanner ignores the call while
		// myIsBannerShow is already true.
		HeyzapAds.SetNetworkCallbackListener((String network, String callback) => {
			showBanner();
		});

		myIsEnable = true;
	}

	void OnlevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		// Skips the loading scene. Otherwise it moves the existing backdrop under the first UI
		// root, or builds it from the prefab and applies a banner height measured earlier.
		if(scene.name != SceneController.Scene.Loading.ToString() && UIRoot.list.Count > 0)
		{
			if(bannerBG)
			{
				bannerBG.transform.parent.SetParent(UIRoot.list[0].transform);
				bannerBG.transform.parent.localScale = Vector3.one;
			}
			else
			{
				GameObject g = NGUITools.AddChild(UIRoot.list[0].gameObject, bannerBGSource);
				bannerBG = g.GetComponentInChildren<UISprite>();
			
				if(bannerSize.height != 0)
				{
					bannerBG.SetDimensions(bannerBG.width, (int)bannerSize.height);
				}
			}

		}
	}

	private int showInterstitialCount = 1;
	void IncentivizedAdSetUp()
	{
		HZIncentivizedAd.Fetch();
		
		// Handles rewarded-video events first, then forwards each event to listeners added through
		// AddIncentivizedListener.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if(adState.Equals("show"))
			{
				showInterstitialCount ++;
			}
			if(adState.Equals("incentivized_result_complete"))
			{
				// Restores the music volume that showVideo saved before muting, then runs the
				// callback set by setVideorewardCallBack. Only a completed video grants the
				// reward.
				InGameSoundManager.Instance.BGMChangeVolume(mySavedBGMVol);
				myVideoRewardCallBack();
				myInterstitialTimer = 10f;
				HZIncentivizedAd.Fetch();
				myIsVideoShowing = false;
			}
			
			if(adState.Equals("incentivized_result_incomplete"))
			{
				InGameSoundManager.Instance.BGMChangeVolume(mySavedBGMVol);
				HZIncentivizedAd.Fetch();
				myIsVideoShowing = false;
			}
			
			if(incentivizedDisplayListener != null)
			{
				incentivizedDisplayListener(adState, adTag);
			}
		};
		
		HZIncentivizedAd.SetDisplayListener(listener);
	}
	
	public void InterstitialAdSetup() {
		HZInterstitialAd.Fetch();
	
		// On show and again on hide, the 10 s cooldown restarts, so the next interstitial is
		// measured from when this one closes. Hide and failed both fetch a fresh ad.
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals ("show")) {
				myIsInterstitialShowing = true;
				myInterstitialTimer = 10f;
				showInterstitialCount ++;
			}

			if (adState.Equals ("hide")) {
				HZInterstitialAd.Fetch ();

				myInterstitialTimer = 10f;
				myIsInterstitialShowing = false;
			}

			if (adState.Equals ("failed")) {
				HZInterstitialAd.Fetch ();
			}

			if (adState.Equals ("available")) {
			}

			if (adState.Equals ("fetch_failed")) {
			}

			if (adState.Equals ("audio_starting")) {
			}

			if (adState.Equals ("audio_finished")) {
			}

			if (interstitialDisplayListener != null) {
				interstitialDisplayListener (adState, adTag);
			}
		};

		HZInterstitialAd.SetDisplayListener (listener);
		
	}
	
	public void showDebugScreen()
	{
		HeyzapAds.ShowMediationTestSuite();
		HeyzapAds.ShowDebugLogs();
	}

	public void InitBanner() {
		bannerListener = delegate(string adState, string adTag) {
		
			// A banner that finishes loading after hideBanner is destroyed rather than shown,
			// because the flag is already false.
			if (adState == "loaded") {
				if(myIsBannerShow == true) {
					HZBannerAd.ShowWithOptions(new HZBannerShowOptions(){Position = HZBannerShowOptions.POSITION_BOTTOM});
				} else {
					HZBannerAd.Destroy();
				}
			}
			
			if (adState == "error") {
			}
			
			if (adState == "click") {
			}
		};
		
		HZBannerAd.SetDisplayListener(bannerListener);
	}
	
	public void showBanner()
	{
		if(myIsEnable == false)
		{
			return;
		}

		// Stops a second show request while a banner is already up.
		if(myIsBannerShow == true) {
			return;
		}

		HZBannerAd.ShowWithOptions(new HZBannerShowOptions(){Position = HZBannerShowOptions.POSITION_BOTTOM});
		myIsBannerShow = true;
	}
	
	public void hideBanner()
	 {
		HZBannerAd.Hide();
		myIsBannerShow = false;
	}
	
	public void showInterstitial()
	{
		if(myIsEnable == false)
		{
			return;
		}

		// The gates run in order: cooldown still above zero, an interstitial open, or a video
		// open. Only after all three pass is SDK availability checked.
		if(myInterstitialTimer > 0 || myIsInterstitialShowing == true) {
			return;
		}

		if(getMyIsAdsShowing())
		{
			return;
		}

		if(HZInterstitialAd.IsAvailable()) {
			HZInterstitialAd.Show();
			myInterstitialTimer = 10f;
		}
	}

	public bool getMyIsAdsShowing()
	{
		return myIsInterstitialShowing || myIsVideoShowing;
	}

	public void showVideo()
	{
		if(myIsEnable == false)
		{
			return;
		}

		if(HZIncentivizedAd.IsAvailable())
		{
			// Sets a 60 s cooldown so no interstitial follows soon after the video. The current
			// music volume is saved and then muted until a result event restores it.
			myInterstitialTimer = 60f;
			HZIncentivizedAd.Show();
			mySavedBGMVol = InGameSoundManager.Instance.BGMVolume;
			InGameSoundManager.Instance.BGMChangeVolume(0);
			myIsVideoShowing = true;
		}
	}

	public bool isVideoAvailable()
	{
		if(myIsEnable == false)
		{
			return false;
		}
		return HZIncentivizedAd.IsAvailable();
	}

	public bool isVideoShowing()
	{
		return myIsVideoShowing;
	}

	public void setVideorewardCallBack(ConstentRes.MyCallBack callback)
	{
		myVideoRewardCallBack = callback;
	}

	public void TestVideoreward()
	{
		myVideoRewardCallBack();
	}

	public void Update()
	{
		// Counts the cooldown down by frame time. At 60 frames per second each frame subtracts
		// about 0.0167, so a 10 s cooldown ends after about 600 frames.
		if(myInterstitialTimer > 0 || myIsInterstitialShowing == false)
		{
			myInterstitialTimer -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Stores the loaded banner's size in bannerSize and stretches the backdrop to that height. A
	/// backdrop created later by OnlevelFinishedLoading reuses the stored height.
	/// </summary>
	void bannerDispalyListener(string adState, string adTag) {
		if (adState == "loaded") {
			if(bannerBG)
			{
				bannerSize = new Rect(0,0,0,0);
				if(HZBannerAd.GetCurrentBannerDimensions(ref bannerSize))
				{
					bannerBG.SetDimensions(bannerBG.width, (int)bannerSize.height);
				}
			}
		}
		
		if (adState == "error") {
		}
		
		if (adState == "click") {
		}
	}

	/// <summary>
	/// Listeners are combined into a multicast delegate that the internal interstitial listener
	/// calls after its own handling.
	/// </summary>
	public void AddInterstitialListener(HZInterstitialAd.AdDisplayListener listener)
	{
		interstitialDisplayListener += listener;
	}

	public void RemoveInterstitialListener(HZInterstitialAd.AdDisplayListener listener)
	{
		interstitialDisplayListener -= listener;
	}

	public void AddIncentivizedListener(HZIncentivizedAd.AdDisplayListener listener)
	{
		incentivizedDisplayListener += listener;
	}

	public void RemoveIncentivizedListener(HZIncentivizedAd.AdDisplayListener listener)
	{
		incentivizedDisplayListener -= listener;
	}
}
