/*
 * Checks AdManager against the in-process Appodeal. Each test gets a clean scene from SceneTest,
 * builds a services object with GameManager and AdManager plus a UI panel at height 0, and runs
 * one frame so their Start methods run. The tests then call AdManager and read
 * Appodeal.BannerVisible, the GameAnalytics event list, the panel's height, PlayerPrefs and the
 * captured console. Fill stays on unless a test turns it off.
 */
using AppodealAds.Unity.Api;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    readonly GameObject services;
    readonly Transform ui;
    readonly AdManager ads;

    public AdTests()
    {
        services = new GameObject("Services");
        ui = new GameObject("UI Panel").transform;
        var game = services.AddComponent<GameManager>();
        game.ui = ui;
        game.bannerHeight = 100;
        ads = services.AddComponent<AdManager>();
        Frames(1);
    }

    [Fact]
    public void InitializeShowsTheBannerOnceAndRaisesTheUI()
    {
        ads.Initialize(true);

        Assert.True(Appodeal.BannerVisible);
        Assert.Equal(new[] { "Ads:Banner:Shown" }, GameAnalytics.Events);
        // The panel rests at 0 and bannerHeight is 100, so the raised panel sits at 0 + 100 = 100.
        Assert.Equal(100, ui.position.y);

        TakeLog();
        services.SendMessage("OnApplicationFocus", true);
        Assert.Equal("Ads: Remove Ads Purchasesd? False", TakeLog().Trim());
    }

    [Fact]
    public void RemovedAdsShowNothingAndDestroyBannerPutsTheUIBack()
    {
        Assert.False(ads.RemoveAds);
        Assert.False(ads.UnlockAll);
        ads.UnlockAll = true;
        Assert.Equal(1, PlayerPrefs.GetInt("UA"));
        ads.Initialize(true);
        GameAnalytics.Events.Clear();

        ads.RemoveAds = true;
        Assert.Equal(1, PlayerPrefs.GetInt("RA"));
        ads.DestroyBanner();
        // With RemoveAds true, MoveUI uses the rest position, which takes the panel from 100 back
        // to 0.
        Assert.Equal(0, ui.position.y);
        Assert.False(Appodeal.BannerVisible);

        ads.ShowBanner();
        ads.ShowInterstitial();
        Assert.False(Appodeal.BannerVisible);
        Assert.Empty(GameAnalytics.Events);
    }

    [Fact]
    public void InterstitialCallsBackExactlyOnceOnEveryPath()
    {
        int calls = 0;
        Appodeal.HasFill = false;
        ads.Initialize(true);
        ads.ShowInterstitial(() => calls++);
        Assert.Equal(1, calls);

        Appodeal.HasFill = true;
        ads.ShowInterstitial();
        // Appodeal marks an ad loaded only in cache, so an available interstitial here shows that
        // this call asked for a cache rather than a show.
        Assert.True(ads.InterstitialAvailable);
        Assert.Empty(GameAnalytics.Events);

        ads.ShowInterstitial(() => calls++);
        Assert.Equal(2, calls);
        Assert.Equal(new[] { "Ads:Interstitial:Shown" }, GameAnalytics.Events);
        Assert.Contains("Ads: Initerstitial Closed", TakeLog());

        ads.RemoveAds = true;
        ads.ShowInterstitial(() => calls++);
        Assert.Equal(3, calls);
        Assert.Single(GameAnalytics.Events);

        ads.RemoveAds = false;
        ads.ShowInterstitial();
        Assert.Equal(3, calls);
    }

    [Fact]
    public void RewardedVideoRewardsOnFinishAndNothingWhenNoneIsReady()
    {
        int rewards = 0;
        ads.RewardedVideoCompleted += () => rewards++;
        Appodeal.HasFill = false;
        ads.Initialize(true);
        ads.ShowRewardedVideoAd();
        Assert.Equal(0, rewards);

        Appodeal.HasFill = true;
        // Initialize runs again because loaded ads come only from cache calls, and turning fill
        // back on by itself loads nothing.
        ads.Initialize(true);
        ads.ShowRewardedVideoAd();
        Assert.Equal(1, rewards);
        Assert.Contains("Ads:Rewarded:Shown", GameAnalytics.Events);
    }
}
