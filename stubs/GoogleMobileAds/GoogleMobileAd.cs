// Stand-in for the Google Mobile Ads plug-in (not its SDK): a load fills and raises OnInterstitialLoaded on the
// next frame, unless fill is off (then OnInterstitialFailedLoading); a show logs the ad and raises OnInterstitialClosed.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    public static bool fill = true;
    public static bool IsInterstitialReady { get; private set; }

    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialFailedLoading;
    public static event Action OnInterstitialClosed;

    public static void Init() { }

    public static void LoadInterstitialAd() => Host.Later(0, null, () => {
        IsInterstitialReady = fill;
        (fill ? OnInterstitialLoaded : OnInterstitialFailedLoading)?.Invoke();
    });

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) return;
        IsInterstitialReady = false;
        Debug.Log("AdMob: interstitial shown");
        Host.Later(0, null, () => OnInterstitialClosed?.Invoke());
    }
}
