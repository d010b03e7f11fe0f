/*
 * Wraps the Appodeal SDK for banner, interstitial and rewarded video ads, and is itself the
 * listener for all three ad types. Initialize registers this object for SDK callbacks and starts
 * the SDK with the caller's consent flag. Purchase flags are kept in PlayerPrefs and suppress
 * banners and interstitials, but not rewarded videos. Callers hand completion work over through
 * public Action fields, which the SDK's close and finish callbacks invoke later. Each ad that is
 * shown is also reported to GameAnalytics as a design event.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GameAnalyticsSDK;

public class AdManager : MonoBehaviour , IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener
{
    static AdManager instance;
    /// <summary>
    /// On first access this finds the scene instance and caches it. Unity's overloaded bool check
    /// makes a destroyed instance count as false, so the instance is looked up again.
    /// </summary>
    public static AdManager Instance => instance ?
        instance : instance = FindObjectOfType<AdManager>();

    [SerializeField] bool testing;
    [SerializeField] Appodeal.LogLevel logging;
    [SerializeField] [Multiline] string appKey;

    /// <summary>
    /// Stored as 1 or 0 under "RA". A missing key reads as 0, so this is false until something sets
    /// it.
    /// </summary>
    public bool RemoveAds 
    {
        get
        {
            return PlayerPrefs.GetInt("RA")==1;
        }
        set
        {
            PlayerPrefs.SetInt("RA", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Uses the same 1/0 encoding under "UA". Nothing in this class reads it.
    /// </summary>
    public bool UnlockAll 
    {
        get
        {
            return PlayerPrefs.GetInt("UA") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("UA", value ? 1 : 0);
        }
    }

    public bool RewardedAvailable => Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);

    /// <summary>
    /// A loaded interstitial still reports unavailable once ads are removed. RewardedAvailable
    /// ignores that flag.
    /// </summary>
    public bool InterstitialAvailable => Appodeal.isLoaded(Appodeal.INTERSTITIAL) && !RemoveAds;

    bool adShown;

    /// <summary>
    /// Set once ShowBanner passes the RemoveAds check, and cleared when a banner fails to load.
    /// onBannerLoaded reads it to decide whether to call ShowBanner.
    /// </summary>
    bool bannerShown;

    void Start()
    {
        print("Ads: Remove Ads Purchasesd? " + RemoveAds);
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            print("Ads: Remove Ads Purchasesd? " + RemoveAds);
            // Tells the SDK the app has resumed each time focus comes back.
            Appodeal.onResume();
        }
    }

    /// <summary>
    /// The callback setters run before initialize, and all three ad types are requested in one
    /// call. The consent value is passed straight to the SDK.
    /// </summary>
    public void Initialize(bool consent)
    {
        Appodeal.disableNetwork("yandex");
        Appodeal.disableNetwork("ogury");
        Appodeal.setTesting(testing);
        Appodeal.disableLocationPermissionCheck();
        Appodeal.setLogLevel(logging);
        Appodeal.setBannerCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(appKey, Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, consent);
    }    

    public void ShowBanner()
    {
        if (RemoveAds)
        {
            print("Ads: Remove Ads Purchasesd");
            return;
        }

        // Setting the flag here keeps later onBannerLoaded calls from calling ShowBanner again.
        bannerShown = true;
        if (Appodeal.canShow(Appodeal.BANNER))
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        print("Ads: Banner Showing");
        GameAnalytics.NewDesignEvent("Ads:Banner:Shown");
    }

    public void DestroyBanner()
    {
        // The UI is moved before the banner is hidden.
        GameManager.Instance.MoveUI();
        Appodeal.hideBannerView();
    }

    public void ShowInterstitial()
    {
        if (RemoveAds)
        {
            return;
        }

        if (Appodeal.canShow(Appodeal.INTERSTITIAL))
        {
            // Clears any callback left by ShowInterstitial(Action), so onInterstitialClosed
            // invokes nothing for this ad.
            OnInterstitialCompleted = null;
            Appodeal.show(Appodeal.INTERSTITIAL);
            GameAnalytics.NewDesignEvent("Ads:Interstitial:Shown");
        }
        else
        {
            // When no interstitial is ready, this asks the SDK to cache one for a later call.
            // Nothing is shown now.
            Appodeal.cache(Appodeal.INTERSTITIAL);
        }
    }

    public System.Action OnInterstitialCompleted;
    /// <summary>
    /// The callback is stored first. It runs right away when ads are removed or none can be shown;
    /// otherwise onInterstitialClosed runs it when the ad closes.
    /// </summary>
    public void ShowInterstitial(System.Action OnAdCompleted)
    {
        OnInterstitialCompleted = OnAdCompleted;

        if (RemoveAds)
        {
            OnInterstitialCompleted?.Invoke();
            return;
        }

        if (Appodeal.canShow(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
            GameAnalytics.NewDesignEvent("Ads:Interstitial:Shown");
        }
        else
        {   
            OnInterstitialCompleted?.Invoke();
        }        
    }

    public System.Action RewardedVideoCompleted;
    /// <summary>
    /// Not gated by RemoveAds. If no video can be shown, nothing happens and RewardedVideoCompleted
    /// is not invoked.
    /// </summary>
    public void ShowRewardedVideoAd()
    {        
        if (Appodeal.canShow(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
            GameAnalytics.NewDesignEvent("Ads:Rewarded:Shown");
        }
    }

    public void onBannerLoaded(bool isPrecache)
    {
        print("Ads: Remove Ads Purchasesd? " + RemoveAds);

        // A load shows the banner only when ads are not removed and no banner has been requested
        // yet.
        if (!RemoveAds && !bannerShown)
        {            
            ShowBanner();
        }

        // MoveUI runs on every banner load, whether or not ShowBanner was called.
        GameManager.Instance.MoveUI();
        print("Ads: Banner Loaded");
    }

    public void onBannerFailedToLoad()
    {
        // Clearing the flag lets the next successful load show the banner.
        bannerShown = false;
        print("Ads: Banner Failed to Load");
    }

    public void onBannerShown()
    {
        print("Ads: Banner Shown");
    }

    public void onBannerClicked()
    {
        print("Ads: Banner Clicked");
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
        print("Ads: Initerstitial Loaded");
    }

    public void onInterstitialFailedToLoad()
    {
        print("Ads: Initerstitial Failed To Load");
    }

    public void onInterstitialShown()
    {
        print("Ads: Initerstitial Shown");
    }

    public void onInterstitialClosed()
    {
        // Runs whatever callback the last ShowInterstitial call stored. The field is not cleared
        // here.
        OnInterstitialCompleted?.Invoke();
        print("Ads: Initerstitial Closed");
    }

    public void onInterstitialClicked()
    {
        print("Ads: Initerstitial Clicked");
    }

    public void onRewardedVideoLoaded(bool isPrecache)
    {
        print("Ads: Rewarded Video Loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Ads: Rewarded Video Failed to Load");
    }

    public void onRewardedVideoShown()
    {
        print("Ads: Rewarded Video Shown");
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        // The log prints True when no listener is attached.
        print("Ads: Rewarded Video Completed " + (RewardedVideoCompleted == null));
        // The reward is given on finish, not on close. onRewardedVideoClosed only logs.
        RewardedVideoCompleted?.Invoke();
    }

    public void onRewardedVideoClosed(bool finished)
    {
        print("Ads: Rewarded Video Closed Is event null? " + (RewardedVideoCompleted == null));
    }
}
