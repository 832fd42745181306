using UnityEngine;
using System;

using GoogleMobileAds.Api;

public class AdsScript : MonoBehaviour {

    public GameObject adsWaitingPanel;

	static string outputMessage = string.Empty;

	private BannerView bannerView;
    
	private InterstitialAd interstitial;

	public bool inGame = false;

	[Header("Admobs ID")]
	public string interstitialID;
    public string bannerID;
// Use this for initialization
void Start () {

            DontDestroyOnLoad(this.gameObject);

		RequestInterstitial();
        Invoke("ShowInterstitial",5f);
	}

public static string OutputMessage {
		set { outputMessage = value; }
	}

	private void RequestBanner()
	{
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = bannerID;
        #elif UNITY_IPHONE
        string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
        #else
        string adUnitId = "unexpected_platform";
        #endif


		// Create a smart banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		bannerView.LoadAd(createAdRequest());
	}

	public void RequestInterstitial()
	{
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = interstitialID;
        #elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-3940256099942544/4411468910";
        #else
        string adUnitId = "unexpected_platform";
        #endif

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        

		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	// Returns an ad request with custom ad targeting.
	public AdRequest createAdRequest()
	{
		return new AdRequest.Builder()

                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
	}
    
	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			SetDebugText("Interstitial is not ready yet.");
            Invoke("ShowInterstitial", 5f);
		}
	}


    public void ShowInterstitialInGamePlay()
    {
        if(!adsWaitingPanel)
        {
            GameObject gc = GameObject.Find("GameController");
            GameController GAME = gc.GetComponent<GameController>();
        }

        adsWaitingPanel.SetActive(true);
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            SetDebugText("Interstitial is not ready yet.");
            Invoke("ShowInterstitial", 5f);
        }
    }

	#region Banner callback handlers

	public void HandleAdLoaded (object sender, EventArgs args)
	{
		SetDebugText ("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		SetDebugText("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		SetDebugText ("HandleAdOpened event received");
	}

	void HandleAdClosing (object sender, EventArgs args)
	{
		SetDebugText ("HandleAdClosing event received");
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		SetDebugText ("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		SetDebugText ("HandleAdLeftApplication event received");
	}

	#endregion


   
	public void SetDebugText (String msg)
	{
		try {

		} catch (Exception) {
		}

	}


	#region Interstitial callback handlers

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		SetDebugText ("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		SetDebugText ("HandleInterstitialFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		SetDebugText ("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		SetDebugText ("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		SetDebugText ("HandleInterstitialClosed event received");
        
        adsWaitingPanel.SetActive(false);
        RequestInterstitial();
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		SetDebugText ("HandleInterstitialLeftApplication event received");
	}

	#endregion

}
