/*
 * Runs a single-screen article app and its monetization. Start caches the main list panel, the
 * tagged article panels and the more-app button, then launches a coroutine that fetches one Parse
 * record by object ID. The record's fields are copied into GameConfig, and those values choose
 * which ad network, Chartboost mode, push setup and more-app behaviour start. Panel navigation
 * swaps CanvasGroup visibility, and returning to the list asks the chosen network for an
 * interstitial.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using ChartboostSDK;
using OneSignalPush.MiniJSON;
using System.Collections.Generic;
using Parse;
using System.Linq;
using System;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Gates every DebugText call; while false, the ad lifecycle messages are skipped.
	/// </summary>
	private bool isDebugMode = false;

    /// <summary>
    /// Replaced on each RequestAdmobInterstitial call; the old instance loses its handlers and is
    /// destroyed first.
    /// </summary>
    private InterstitialAd admobInterstitial;
    private BannerView admobBanner;

    private appnext.Interstitial appNextInterstitial;
    private appnext.FullscreenVideo appNextFullscreenVideo;

	private CanvasGroup mainPanel;
	/// <summary>
	/// Gathered once in Start from the "ArticlePanel" tag; panels added later are not in this
	/// array.
	/// </summary>
	private GameObject[] articlePanels;

    private GameObject btnMoreApp;

    /// <summary>
    /// Set in the inspector and copied into GameConfig in Start, where the Parse query reads it.
    /// </summary>
    public string ParseObjectID;

	// Use this for initialization
	void Start () {

        // Must run before StartCoroutine below, because GetParseData reads
        // GameConfig.ParseObjectID.
        GameConfig.ParseObjectID = ParseObjectID;

		mainPanel = GameObject.Find ("PanelListMain").GetComponent<CanvasGroup> ();
		EnableMainPanel ();

		articlePanels = GameObject.FindGameObjectsWithTag ("ArticlePanel");
		// Hides every article panel so only the main list is visible at launch.
		DisableArticlePanels ();

        btnMoreApp = GameObject.Find ("btnMoreApp");
        // Stays hidden unless the fetched config sets UseMoreApp to 1 or more.
        btnMoreApp.SetActive (false);

		// Runs as a coroutine so the UI stays usable while the query is pending.
		StartCoroutine (GetParseData ());
	}

    /// <summary>
    /// Polls the query task once per frame until it completes. On fault, cancellation or a null
    /// result nothing is configured, so no ads, Chartboost or push start. Ad IDs must be stored
    /// before InitAds reads them.
    /// </summary>
    public IEnumerator GetParseData()
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery(GameConfig.ParseClassName);
        var _qTask = query.GetAsync(GameConfig.ParseObjectID);
        while (!_qTask.IsCompleted) yield return null;

        if (!_qTask.IsFaulted && !_qTask.IsCanceled && _qTask.Result != null)
        {
            ParseObject _appConfig = _qTask.Result;

            GameConfig.UseMoreApp = _appConfig.Get<int>("UseMoreApp");
            GameConfig.MoreAppURL = _appConfig.Get<string>("MoreAppURL");

            // Any value of 1 or more shows the button; with 2, OpenMoreApp routes to Chartboost
            // instead of the URL.
            if (GameConfig.UseMoreApp >= 1) btnMoreApp.SetActive(true);
            else btnMoreApp.SetActive(false);

            GameConfig.AppID = _appConfig.Get<string>("appid");
            GameConfig.UseAds = _appConfig.Get<int>("useads");

            GameConfig.ADMOB_BANNER_ANDROID = _appConfig.Get<string>("admob_banner_id");
            GameConfig.ADMOB_INTERSTITIAL_ANDROID = _appConfig.Get<string>("admob_inter_id");

            GameConfig.AppNext_placement_id = _appConfig.Get<string>("appnext_placement_id");
            GameConfig.AppNext_ads_mode = _appConfig.Get<int>("appnext_ads_mode");
            GameConfig.AppLovinSdkKey = _appConfig.Get<string>("AppLovinSdkKey");

            GameConfig.AdcolonyAppVersion = _appConfig.Get<string>("AdcolonyAppVersion");
            GameConfig.AdcolonyAppId = _appConfig.Get<string>("AdcolonyAppId");
            GameConfig.AdcolonyZoneId = _appConfig.Get<string>("AdcolonyZoneId");

            // Must stay after the ad fields above, since InitAds dispatches on UseAds and reads
            // these IDs.
            InitAds();

            GameConfig.UseChartboost = _appConfig.Get<int>("UseChartboost");
            GameConfig.ChartboostMode = _appConfig.Get<int>("ChartboostMode");
            GameConfig.ChartboostAppId = _appConfig.Get<string>("ChartboostAppId");
            GameConfig.ChartboostAppSignature = _appConfig.Get<string>("ChartboostAppSignature");

            // Only exactly 1 enables Chartboost, and ShowChartboostAds then shows its ad
            // immediately at startup.
            if (GameConfig.UseChartboost == 1)
            {
                Chartboost.CreateWithAppId(GameConfig.ChartboostAppId, GameConfig.ChartboostAppSignature);
                Chartboost.setAutoCacheAds(true);

                ShowChartboostAds();
            }

            GameConfig.UsePushNotification = _appConfig.Get<int>("UsePushNotification");
            GameConfig.OneSignalAppId = _appConfig.Get<string>("OneSignalAppId");
            GameConfig.GoogleProjectNumber = _appConfig.Get<string>("GoogleProjectNumber");

            // Only 1 initializes OneSignal; any other value leaves push notifications off.
            switch (GameConfig.UsePushNotification) {
                case 1:
                    OneSignal.Init(GameConfig.OneSignalAppId, GameConfig.GoogleProjectNumber, HandleOneSignalPushNotification);
                    break;
            }
        }
    }

    /// <summary>
    /// When isActive is true and UseMoreApp is 1 or more, the notification opens MoreAppURL.
    /// </summary>
    private static void HandleOneSignalPushNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        print("GameControllerExample:HandleNotification:message" + message);

		if (isActive && GameConfig.UseMoreApp >= 1)
			Application.OpenURL (GameConfig.MoreAppURL);
    }

    private void RequestAdmob()
    {
        RequestAdmobBanner();
        RequestAdmobInterstitial();
    }

    private void RequestAdmobBanner()
    {
        // ScreenSize 0 picks SmartBanner, any other value the fixed Banner size, anchored at the
        // bottom.
        admobBanner = new BannerView(GameConfig.ADMOB_BANNER_ANDROID, (GameConfig.ScreenSize==0)?AdSize.SmartBanner:AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        admobBanner.OnAdLoaded += this.HandleAdmobBannerAdLoaded;
        admobBanner.LoadAd(request);

		if (isDebugMode) {
			DebugText ("Admob Banner request..");
		}
    }

    private void RequestAdmobInterstitial()
    {
        // Handlers are removed before Destroy so the replaced ad cannot call into this object.
        if (admobInterstitial != null)
        {
            admobInterstitial.OnAdLoaded -= this.HandleAdmobInterstitialAdLoaded;
            admobInterstitial.OnAdFailedToLoad -= this.HandleAdmobInterstitialFailedToLoad;
            admobInterstitial.OnAdClosed -= this.HandleAdmobInterstitialClosed;

            admobInterstitial.Destroy();

			if(isDebugMode) {
				DebugText ("Admob Interstitial Detroy..");
			}
        }

		if(isDebugMode) {
			DebugText ("Admob Interstitial request..");
		}

        admobInterstitial = new InterstitialAd(GameConfig.ADMOB_INTERSTITIAL_ANDROID);
        AdRequest request = new AdRequest.Builder().Build();
        admobInterstitial.OnAdLoaded += this.HandleAdmobInterstitialAdLoaded;
        admobInterstitial.OnAdFailedToLoad += this.HandleAdmobInterstitialFailedToLoad;
        admobInterstitial.OnAdClosed += this.HandleAdmobInterstitialClosed;
        admobInterstitial.LoadAd(request);
    }

    public void ShowAdmobInterstitialAds()
    {
        // Shows only an ad that has finished loading; otherwise the call does nothing and no show
        // is queued.
        if (admobInterstitial.IsLoaded())
        {
            admobInterstitial.Show();

			if(isDebugMode) {
				DebugText ("Admob Interstitial Show.");
			}
        }
    }

    public void HandleAdmobInterstitialClosed(object sender, EventArgs args)
    {
		if(isDebugMode) {
			DebugText ("Admob Interstitial Closed.");
		}

        // Starts loading a fresh interstitial so the next ShowInterstitialAds has one ready.
        RequestAdmobInterstitial();
    }

	/// <summary>
	/// The callback strings name the "GameManager" object and the handler methods below, so
	/// renaming either breaks the callbacks.
	/// </summary>
	private void RequestAppNextInterstitial() {
		// Appnext set Interstitial
		appNextInterstitial = new appnext.Interstitial(GameConfig.AppNext_placement_id);
		// Register to the loading ad event
		appNextInterstitial.setOnAdLoadedCallback ("GameManager", "appnextInterstitialLoaded");
		// Register to the closing ad event
		appNextInterstitial.setOnAdClosedCallback ("GameManager", "appnextInterstitialClosed");
		// Call to load the interstitial
		appNextInterstitial.loadAd ();
	}

	public void appnextInterstitialClosed() {
		if(isDebugMode) {
			DebugText ("AppNext Interstitial is closed");
		}

		// Each close creates and loads a new AppNext interstitial for the next show.
		RequestAppNextInterstitial ();
	}

	public void ShowAppNextInterstitialAds()
	{
		if (appNextInterstitial.isAdLoaded ()) {

			if (isDebugMode) {
				DebugText( "AppNext Interstitial Show.");
			}

			appNextInterstitial.showAd ();
		}
	}

	/// <summary>
	/// Same pattern as the interstitial: the string callbacks must match
	/// appnextFullscreenVideoLoaded and appnextFullscreenVideoClosed.
	/// </summary>
	private void RequestAppNextFullscreenVideo() {
		// Appnext set FullscreenVideo
		appNextFullscreenVideo = new appnext.FullscreenVideo(GameConfig.AppNext_placement_id);
		// Register to the loading ad event
		appNextFullscreenVideo.setOnAdLoadedCallback ("GameManager", "appnextFullscreenVideoLoaded");
		// Register to the closing ad event
		appNextFullscreenVideo.setOnAdClosedCallback ("GameManager", "appnextFullscreenVideoClosed");
		// Call to load the video
		appNextFullscreenVideo.loadAd ();
	}

	public void appnextFullscreenVideoClosed() {
		if(isDebugMode) {
			DebugText ("AppNext FullscreenVideo is closed");
		}

		RequestAppNextFullscreenVideo ();
	}

	public void ShowAppNextFullscreenVideo()
	{
		if (appNextFullscreenVideo.isAdLoaded ()) {

			if (isDebugMode) {
				DebugText( "AppNext FullscreenVideo Show.");
			}

			appNextFullscreenVideo.showAd ();
		}
	}

    /// <summary>
    /// Preloads the first interstitial and registers onAppLovinEventReceived by name as the event
    /// listener.
    /// </summary>
    private void InitAppLovin()
    {
        AppLovin.SetSdkKey(GameConfig.AppLovinSdkKey);
        AppLovin.InitializeSdk();

        AppLovin.PreloadInterstitial();
        AppLovin.SetUnityAdListener("onAppLovinEventReceived");
    }

    /// <summary>
    /// Events are matched by substring in this order, first match wins. Only HIDDENINTER acts,
    /// preloading the next interstitial once one is dismissed.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER"))
        {

        }
        else if (ev.Contains("HIDDENINTER"))
        {
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER"))
        {

        }
        else if (string.Equals(ev, "LOADINTERFAILED"))
        {

        }
    }

    private void ShowAppLovinInterstitial()
    {
        // Shows only when a preloaded interstitial exists; otherwise nothing happens.
        if (AppLovin.HasPreloadedInterstitial()) AppLovin.ShowInterstitial();
    }

    private void InitAdColony()
    {
        // The finish delegate is set before Configure, which receives a one-element zone list.
        AdColony.OnVideoFinished = new AdColony.VideoFinishedDelegate(OnAdColonyVideoFinished);
        AdColony.Configure(GameConfig.AdcolonyAppVersion, GameConfig.AdcolonyAppId, new string[] { GameConfig.AdcolonyZoneId });
    }

    private void ShowAdColonyVideoAds()
    {
        // Plays only if the configured zone reports a video ready.
        if (AdColony.IsVideoAvailable(GameConfig.AdcolonyZoneId)) AdColony.ShowVideoAd(GameConfig.AdcolonyZoneId);
    }

    private void OnAdColonyVideoFinished(bool ad_was_shown)
    {

    }

    /// <summary>
    /// UseAds 1 is AdMob, 2 is AppNext (mode 0 interstitial, 1 fullscreen video, 2 none), 3
    /// AppLovin, 4 AdColony. Any other value starts no network.
    /// </summary>
    public void InitAds()
    {
        switch (GameConfig.UseAds)
        {
            case 1:
                RequestAdmob();
                break;
            case 2:
                switch (GameConfig.AppNext_ads_mode)
                {
                    case 0:
                        RequestAppNextInterstitial();
                        break;
                    case 1:
                        RequestAppNextFullscreenVideo();
                        break;
                    case 2:
                        break;
                }
                break;
            case 3:
                InitAppLovin();
                break;
            case 4:
                InitAdColony();
                break;
        }
    }

    /// <summary>
    /// Mirrors the InitAds mapping; each show method uses the object or SDK state that the matching
    /// init branch set up, so both switches must change together.
    /// </summary>
    public void ShowInterstitialAds()
    {
        switch (GameConfig.UseAds)
        {
            case 1:
                ShowAdmobInterstitialAds();
                break;
            case 2:
                switch (GameConfig.AppNext_ads_mode)
                {
                    case 0:
                        ShowAppNextInterstitialAds();
                        break;
                    case 1:
                        ShowAppNextFullscreenVideo();
                        break;
                }
                break;
            case 3:
                ShowAppLovinInterstitial();
                break;
            case 4:
                ShowAdColonyVideoAds();
                break;
        }
    }

    private void ShowChartboostAds()
    {
        // Rechecked here so OpenMoreApp with UseMoreApp 2 does nothing when Chartboost is off.
        // Mode 1 shows an interstitial, 2 the more-apps page.
        if (GameConfig.UseChartboost == 1)
        {
            switch (GameConfig.ChartboostMode)
            {
                case 1:
                    Chartboost.showInterstitial(CBLocation.Default);
                    break;
                case 2:
                    Chartboost.showMoreApps(CBLocation.Default);
                    break;
            }
        }
    }

    public void OpenMoreApp()
    {
        // Values above 2 pass this check but match no case, so nothing opens.
        if (GameConfig.UseMoreApp >= 1)
        {
            switch (GameConfig.UseMoreApp)
            {
                case 1:
                    Application.OpenURL(GameConfig.MoreAppURL);
                    break;
                case 2:
                    ShowChartboostAds();
                    break;
            }
        }
    }

	/// <summary>
	/// Every return from an article triggers an interstitial attempt for the configured network.
	/// </summary>
	public void BackToMainPanel() {
		DisableArticlePanels ();
		EnableMainPanel ();

		ShowInterstitialAds();
	}

	/// <summary>
	/// Visibility is toggled with alpha, interactable and blocksRaycasts, leaving the GameObject
	/// active.
	/// </summary>
	public void EnableMainPanel() {
		mainPanel.alpha = 1.0f;
		mainPanel.interactable = true;
		mainPanel.blocksRaycasts = true;
	}

	public void DisableMainPanel() {
		mainPanel.alpha = 0f;
		mainPanel.interactable = false;
		mainPanel.blocksRaycasts = false;
		Debug.Log ("DisableMainPanel");
	}

	/// <summary>
	/// Matches panels by GameObject name. Other article panels are not hidden here; the code relies
	/// on them already being hidden. With no matching name, the main panel is hidden and no article
	/// is shown.
	/// </summary>
	public void GoToArticlePanel(string name) {

		Debug.Log ("GoToArticlePanel");
		Debug.Log ("Panel : "+name);

		DisableMainPanel ();

		foreach (GameObject gameObject in articlePanels) {
			if (gameObject.name == name) {
				CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup> ();
				canvasGroup.alpha = 1.0f;
				canvasGroup.interactable = true;
				canvasGroup.blocksRaycasts = true;

				Debug.Log ("Panel Enabled");
			}
		}
	}

	public void DisableArticlePanels() {
		foreach (GameObject gameObject in articlePanels) {

			// Each tagged panel needs a CanvasGroup component for these assignments.
			CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup> ();
			canvasGroup.alpha = 0f;
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;

		}
	}

    // Ads Event Handler
    public void HandleAdmobBannerAdLoaded(object sender, EventArgs args)
    {
		if(isDebugMode) {
			DebugText ("Admob Banner Loaded.");
		}
    }

    public void HandleAdmobInterstitialAdLoaded(object sender, EventArgs args)
    {
		if(isDebugMode) {
			DebugText ("Admob Interstitial Loaded.");
		}
    }

    public void HandleAdmobInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		if(isDebugMode) {
			DebugText ("Admob Interstitial Fail to Load.");
		}
    }

	public void appnextInterstitialLoaded() {
		if(isDebugMode) {
			DebugText ("AppNext Interstitial is loaded");
		}
	}

	public void appnextFullscreenVideoLoaded() {
		if(isDebugMode) {
			DebugText ("AppNext FullscreenVideo is loaded");
		}
	}

    private void DebugText(string text) {
        // Checks the flag itself, so callers may call it with or without their own check.
        if(isDebugMode) Debug.Log(text);
    }
}
