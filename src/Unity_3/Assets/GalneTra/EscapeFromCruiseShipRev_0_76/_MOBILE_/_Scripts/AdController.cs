/*
 * Routes ad requests. showAd prefers a ready AdMob interstitial, then Chartboost, and otherwise
 * defers to the next scene, where a showAdOnNextSceneLoad component calls
 * checkShowAdOnNextSceneLoad. The network components set the static readiness flags.
 */
using UnityEngine;
using ChartboostSDK;

[System.Serializable]
public class showAdOnNextSceneLoad : MonoBehaviour {
	void Start () {
		GameObject.Find ("AdController").SendMessage ("checkShowAdOnNextSceneLoad");
	}
}

[System.Serializable]
public class AdController : MonoBehaviour {
	[System.NonSerialized]
	public static bool adMobInterstitialsReady = false;

	[System.NonSerialized]
	public static bool chartBoostReady = false;

	private bool adOnNextSceneLoad = false;

	public void showAd(string place) {
		// A stored 0, written by disableAds, turns all ads off; a missing key leaves them on.
		if (PlayerPrefs.HasKey ("mEnable_AdC") && PlayerPrefs.GetInt ("mEnable_AdC") == 0) return;

		Debug.Log ("AdController: showAd " + place);
		adOnNextSceneLoad = false;
		// This SendMessage reaches only components on this same GameObject, so the ad handlers
		// must sit beside this one.
		if (adMobInterstitialsReady) gameObject.SendMessage ("showInterstitial");
		else if (chartBoostReady) gameObject.SendMessage ("showChartBoost");
		else adOnNextSceneLoad = true;
	}

	public void checkShowAdOnNextSceneLoad() {
		if (adOnNextSceneLoad) showAd ("NextSceneLoad");
	}

	public void disableAds() {
		PlayerPrefs.SetInt ("mEnable_AdC", 0);
		PlayerPrefs.Save ();
	}
}
