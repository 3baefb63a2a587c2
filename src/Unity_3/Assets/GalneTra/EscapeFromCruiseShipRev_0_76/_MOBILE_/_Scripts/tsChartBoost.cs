/*
 * Caches Chartboost ads and reports readiness to AdController. After a one-second delay it caches
 * more-apps and a home-screen interstitial. The cache event sets chartBoostReady, and
 * showChartBoost shows the interstitial, waits, requests the next one and clears the flag. Load
 * failures and dismissals are only logged.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

[System.Serializable]
public class tsChartBoost : MonoBehaviour {
	private string location = "None";
	public bool disable = false;

	[System.NonSerialized]
	public static string adAction = string.Empty;

	IEnumerator Start () {
		yield return new WaitForSeconds (1.0f);
		Chartboost.cacheMoreApps (CBLocation.Default);
		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	void OnEnable() {
		// Handlers are added here and removed in OnDisable, so a disabled component gets no
		// events.
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
	}
	
	void OnDisable() {
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;

	}

	public void didCacheInterstitial (CBLocation loc) {
		// This is the only place that sets the flag; a failed load leaves it unchanged.
		AdController.chartBoostReady = true;
		Debug.Log("CHART: didCacheInterstitial" + loc);
	}
	
	public void didFailToLoadInterstitial(CBLocation loc, CBImpressionError error) {
		Debug.Log("CHART: didFailToCacheInterstitialEvent, location: " + loc + " , error: " + error);
	} 

	public void didDismissInterstitial(CBLocation loc) 
	{
		Debug.Log("CHART: didDismissInterstitial");
	}

	public IEnumerator showChartBoost()
	{
		// With nothing cached, nothing is shown and the flag stays unchanged.
		if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			Chartboost.showInterstitial(CBLocation.HomeScreen);
			yield return new WaitForSeconds (1.0f);
			// One second after showing, the next interstitial is requested and the flag is cleared
			// until a later cache event sets it.
			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			AdController.chartBoostReady = false;
		}
	}

}
