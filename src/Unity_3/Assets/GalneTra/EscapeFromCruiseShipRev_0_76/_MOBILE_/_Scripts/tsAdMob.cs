/*
 * Drives AdMob interstitials. Unless skipAdMob is set, Start initialises the SDK and loads an ad.
 * The loaded event sets AdController's static ready flag, and showInterstitial shows the ad and
 * clears the flag. Closing an ad sends adDone to AdController and loads the next one.
 */
using UnityEngine;

[System.Serializable]
public class tsAdMob : MonoBehaviour {
	public bool skipAdMob = false;
	/// <summary>
	/// Load attempts left after failures; it is reset to 3 only when an ad is shown.
	/// </summary>
	private int interstitialRetry = 3;
	
	void Start () 
	{
		if (!skipAdMob) {
			GoogleMobileAd.Init();
			AdController.adMobInterstitialsReady = false;
			
			GoogleMobileAd.LoadInterstitialAd();
		}
	}

	void OnEnable() 
	{
		// Handlers are added here and removed in OnDisable, so a disabled component gets no
		// events.
		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
	}

	void OnDisable() 
	{
		GoogleMobileAd.OnInterstitialLoaded -= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
	}
	
	public void showInterstitial()
	{
		if (GoogleMobileAd.IsInterstitialReady) {
			GoogleMobileAd.ShowInterstitialAd();
			interstitialRetry = 3;
		}
		// Cleared even when no ad was ready, so AdController falls back to Chartboost or to the
		// next scene until a new load succeeds.
		AdController.adMobInterstitialsReady = false;
	}
	
	public void cacheInterstitials()
	{
		Debug.Log ("Trying to cache Admob Interstitial");
		GoogleMobileAd.LoadInterstitialAd();		
	}

	public void OnInterstisialsLoaded()
	{
		Debug.Log( "AdMob Inter (Ok): interstitialReceived" );
		AdController.adMobInterstitialsReady = true;
	}

	public void OnInterstitialFailedLoading()
	{
		Debug.Log( "AdMob Inter (Fail): OnInterstitialFailedLoading");
		AdController.adMobInterstitialsReady = false;
		// Starting from 3, the first two failures leave 2 and then 1 and reload each time. The
		// third leaves 0, and loading stops.
		interstitialRetry--;
		if (interstitialRetry > 0) GoogleMobileAd.LoadInterstitialAd ();
	}

	public void OnInterstisialsClosed()
	{
		Debug.Log( "AdMob: interstitialClosed" );
		// DontRequireReceiver keeps the message from raising an error when no component handles
		// adDone.
		GameObject.Find ("AdController").SendMessage ("adDone", SendMessageOptions.DontRequireReceiver);
		cacheInterstitials ();
	}

}
