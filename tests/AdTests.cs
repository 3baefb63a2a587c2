/*
 * Drives the ad controller through the stubbed AdMob and Chartboost plug-ins. After a new game
 * both networks are loaded, showAd uses AdMob while it is ready and Chartboost otherwise, and
 * AdMob is ready again after its ad closes. With fill off, failed AdMob loads are retried and a
 * missed ad is shown once the next scene loads.
 */
using UnityEngine;
using Xunit;

public class AdTests
{
    [Fact]
    public void NetworksLoadAndShowAdsReloadingAfterClose()
    {
        Game.New();
        Assert.True(AdController.adMobInterstitialsReady);
        Assert.True(AdController.chartBoostReady);
        Game.Click("AdController showAd Test");
        Assert.True(Game.Logged("AdMob: interstitial shown"));
        Assert.False(AdController.adMobInterstitialsReady);
        // The 0.2 s leaves frames for the stub's close event, raised a frame after the show, and
        // for a new load, which fills a frame after it is asked for.
        Host.Run(0.2f);
        Assert.True(AdController.adMobInterstitialsReady);
        AdController.adMobInterstitialsReady = false;
        Game.Click("AdController showAd Test");
        Assert.True(Game.Logged("Chartboost: interstitial shown at Home Screen"));
    }

    [Fact]
    public void AdMobRetriesAFailedLoadAndAMissedAdShowsOnTheNextScene()
    {
        Game.New();
        GoogleMobileAd.fill = ChartboostSDK.Chartboost.fill = false;
        Game.Click("AdController showAd Test");
        Host.Run(0.5f);
        // Three failure lines within half a second mean each failed load is asked for again.
        Assert.Equal(3, Game.Count("AdMob Inter (Fail)"));
        Game.Click("AdController showAd Test");
        Host.Run(1.5f);
        Assert.False(AdController.chartBoostReady);
        Game.Click("AdController showAd Test");
        Assert.Equal(2, Game.Count("interstitial shown"));
        GoogleMobileAd.fill = true;
        Game.Click("AdController cacheInterstitials");
        // With fill back on and the interstitials cached, loading scene 1 should bring the missed
        // ad, logged as NextSceneLoad, which makes the third shown line.
        Application.LoadLevel(1);
        Host.Run(1);
        Assert.True(Game.Logged("AdController: showAd NextSceneLoad"));
        Assert.Equal(3, Game.Count("interstitial shown"));
    }
}
