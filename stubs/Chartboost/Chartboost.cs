// Stand-in for the Chartboost ad service (not its SDK): a cache fills and raises didCacheInterstitial on the
// next frame, unless fill is off (then didFailToLoadInterstitial); a show logs the ad and raises didDismissInterstitial.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public override string ToString() => name;
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        public static bool fill = true;
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;

        /// <summary>
        /// This stub does nothing here, unlike Chartboost's SDK, which caches a More Apps page for
        /// the location.
        /// </summary>
        public static void cacheMoreApps(CBLocation location) { }

        public static void cacheInterstitial(CBLocation location) => Host.Later(0, null, () => {
            if (!fill) {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            cached.Add(location);
            didCacheInterstitial?.Invoke(location);
        });

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Debug.Log("Chartboost: interstitial shown at " + location);
            Host.Later(0, null, () => didDismissInterstitial?.Invoke(location));
        }
    }
}
