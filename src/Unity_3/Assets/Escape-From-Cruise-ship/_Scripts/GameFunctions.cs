/*
 * Game-wide helper that holds store identifiers, shared price label strings and the tutorial flag,
 * and opens store pages. Start keeps the object alive across scene loads, fills androidID and
 * loads or seeds the Tutorial pref. StoreKit writes the static price strings and then messages
 * setPriceLabels, which copies them into the purchase panel labels. resetPlayerPrefs wipes all
 * prefs but carries a fixed set of keys across the wipe.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GameFunctions : MonoBehaviour {

	public string bundleIdentifier = string.Empty;
	public bool androidSameAsAbove = true;
	public string androidID = string.Empty;
	public string iTunesID = string.Empty;

	public string gameName = string.Empty;
	public string bitlyAndroid = string.Empty;
	public string bitlyIOS = string.Empty;
	public bool isAmasonStore = false;

	/// <summary>
	/// Shared by all instances. Each holds a placeholder until StoreKit.setProductLabels replaces
	/// it with a store price.
	/// </summary>
	[System.NonSerialized]
	public static string price2Hints = "GET IT";
	
	[System.NonSerialized]
	public static string price5Hints = "GET IT";
	
	[System.NonSerialized]
	public static string removeads = "GET IT";
	
	/// <summary>
	/// Stays -1 until Start runs, which sets it to the stored Tutorial value or to 0.
	/// </summary>
	[System.NonSerialized]
	public static int tutorial = -1;
	
	private int adCounter = 0;

	void Start () {
		DontDestroyOnLoad (gameObject);
	
		// With the flag set, the rate link uses the bundle identifier instead of a separately
		// entered Android ID.
		if (androidSameAsAbove) androidID = bundleIdentifier;

		// On a first run there is no key, so 0 is written and saved to disk at once.
		if (PlayerPrefs.HasKey ("Tutorial")) tutorial = PlayerPrefs.GetInt ("Tutorial");
		else {
			tutorial = 0;
			PlayerPrefs.SetInt ("Tutorial", tutorial);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Each label is found by its full hierarchy path, and a missing one is skipped, so calling
	/// this where the purchase panel is absent does nothing.
	/// </summary>
	public void setPriceLabels() {
		GameObject GO = null;

		GO = GameObject.Find ("Panel-Purchase/Button-2Hints/Price/Label-Price");
		if (GO != null) GO.GetComponent<UILabel>().text = price2Hints;

		GO = GameObject.Find ("Panel-Purchase/Button-5Hints/Price/Label-Price");
		if (GO != null) GO.GetComponent<UILabel>().text = price5Hints;

	}
	
	public void showOtherGames() {
		Application.OpenURL("http://play.google.com/store/apps/dev?id=1234567890123456789");
	}
	
	public void rateButtonPressed() {
		// Opens the store details page for androidID, which Start may have copied from
		// bundleIdentifier.
		Application.OpenURL("market://details?id=" + androidID);
	}
	
	/// <summary>
	/// Returns the seconds from the given local time to now, truncated toward zero, so 90.7 elapsed
	/// seconds give 90. A start time in the future gives a negative value.
	/// </summary>
	public int timeFromStartDate(int year, int month, int day, int hour, int minutes) {
		DateTime startDate = new DateTime(year, month, day, hour, minutes, 0, DateTimeKind.Local);
		double diff = (DateTime.Now - startDate).TotalSeconds;
		return (int) diff;
	}
	
	/// <summary>
	/// Mirror of timeFromStartDate: returns the seconds left until the given local time, which turn
	/// negative once it has passed.
	/// </summary>
	public int timeToExpiredDate(int year, int month, int day, int hour, int minutes) {
		DateTime expiredDate = new DateTime(year, month, day, hour, minutes, 0, DateTimeKind.Local);
		double diff = (expiredDate - DateTime.Now).TotalSeconds;
		return (int) diff;
	}
	
	public void resetPlayerPrefs() {
		// A value of -1 (or an empty string for Lang) marks a key as absent, so a stored negative
		// value is treated as absent and is not restored.
		int notifyGift = -1;
		int bootval = -1;
		int gameNewsShow = -1;
		int numHints = -1;
		int enableAdC = -1;
		int AdCDownloadStop = -1;
		int socialPostCount = -1;
		int showInstructions = -1;
		string langName = string.Empty;

		if (PlayerPrefs.HasKey ("showInstructions")) showInstructions = PlayerPrefs.GetInt ("showInstructions");
		if (PlayerPrefs.HasKey ("socialPostCount")) socialPostCount = PlayerPrefs.GetInt ("socialPostCount");
		if (PlayerPrefs.HasKey ("AdCDownloadStop")) AdCDownloadStop = PlayerPrefs.GetInt ("AdCDownloadStop");
		if (PlayerPrefs.HasKey ("mEnable_AdC")) enableAdC = PlayerPrefs.GetInt ("mEnable_AdC");
		if (PlayerPrefs.HasKey ("NotifyGift")) notifyGift = PlayerPrefs.GetInt ("NotifyGift");
		if (PlayerPrefs.HasKey ("boot")) bootval = PlayerPrefs.GetInt ("boot");
		if (PlayerPrefs.HasKey ("gamenewsshow")) gameNewsShow = PlayerPrefs.GetInt ("gamenewsshow");
		// The hint count is kept in ObscuredPrefs, so it is read here and rewritten after the wipe
		// through that same API.
		if (ObscuredPrefs.HasKey ("h")) numHints = ObscuredPrefs.GetInt ("h");
		if (PlayerPrefs.HasKey ("Lang")) langName = PlayerPrefs.GetString ("Lang");

		// DeleteAll plus Save commits the wipe before the kept values are written back.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		
		if (showInstructions > -1) PlayerPrefs.SetInt ("showInstructions", showInstructions);
		if (socialPostCount > -1) PlayerPrefs.SetInt ("socialPostCount", socialPostCount);
		if (AdCDownloadStop > -1) PlayerPrefs.SetInt ("AdCDownloadStop", AdCDownloadStop);
		if (enableAdC > -1) PlayerPrefs.SetInt("mEnable_AdC", enableAdC);
		if (notifyGift > -1) PlayerPrefs.SetInt("NotifyGift", notifyGift);
		if (bootval > -1) PlayerPrefs.SetInt ("boot", bootval);
		if (gameNewsShow > -1) PlayerPrefs.SetInt ("gamenewsshow", gameNewsShow);
		if (numHints > -1) ObscuredPrefs.SetInt ("h", numHints);
		if (langName != string.Empty) PlayerPrefs.SetString ("Lang", langName);

		PlayerPrefs.Save ();
		
		// Only the static is reset here; this method does not write the deleted Tutorial key back.
		tutorial = 0;
	}
}
