/*
 * Manages hints and their panels. The count lives in the ObscuredPrefs key h. helperClicked
 * requests a map hint, the requester panel confirms it, and Panel-Map shows it; an empty count
 * opens the purchase panel instead. Purchases go out by message on this GameObject and return
 * through StoreKit into updateHints. Panels are shown at y 0 and hidden at y -5000, with finger
 * gestures off while one is up.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Hints : MonoBehaviour {
	
	public GameObject fingerGestures;
	private string lastHint = string.Empty;
	private string askHint = string.Empty;
	private bool use1Hint = true;
	private bool canShowBanner = true;

	void Awake () {
		// Looked up early; Start repeats the lookup after its delay if this lookup found nothing.
		fingerGestures = GameObject.Find ("!_FingerGestureObj");
	}

	IEnumerator Start() {
		// A new player starts with one hint.
		if (! ObscuredPrefs.HasKey ("h")) setNumHints (1);
		if (ObscuredPrefs.HasKey ("lastHint")) lastHint = ObscuredPrefs.GetString ("lastHint");
		
		yield return new WaitForSeconds (1.5f);

		if (fingerGestures == null) fingerGestures = GameObject.Find ("!_FingerGestureObj");
		GameObject.Find ("GameFunctions").SendMessage ("setPriceLabels");
	}
	
	
	public void showHideFingerGestures(bool show) {
		if (fingerGestures == null) fingerGestures = GameObject.Find ("!_FingerGestureObj");
		if (fingerGestures != null) fingerGestures.SetActive (show);
	}


	public void showHidePurchase(bool show) {
		GameObject go = GameObject.Find ("Panel-Purchase");
		// Moving the panel to y 0 puts it on screen and -5000 moves it away; the panel stays
		// active in both cases.
		if (show == true) {
			Vector3 pos = go.transform.localPosition;
			pos.y = 0;
			go.transform.localPosition = pos;
			
			showHideFingerGestures(false);
		} else {
			Vector3 pos = go.transform.localPosition;
			pos.y = -5000;
			go.transform.localPosition = pos;
			
			showHideFingerGestures(true);
		}
	}


	/// <summary>
	/// The count does not change here; StoreKit.purchaseSuccess adds it when the purchase succeeds.
	/// </summary>
	public void hints2() {
		gameObject.SendMessage("BuyProductID", "com.dormeza.escapecruise.2hints");
		showHidePurchase (false);
	}
	
	public void hints5() {
		gameObject.SendMessage("BuyProductID", "com.dormeza.escapecruise.5hints");
		showHidePurchase (false);
	}
	
	public void updateHints(int num) {
		setNumHints (num);
		
		string mess = I2.Loc.LocalizationManager.GetTermTranslation ("HINT_NOWHAVE");
		// Every 9 in the translated text is replaced by the count, so with num 7 each 9 reads 7.
		mess = mess.Replace ("9", string.Empty + num);
		
		// A pending hint request reopens the requester with the new count instead of showing the
		// popup.
		if (askHint != string.Empty)
			showHintsRequester ();
		else
			GameObject.Find ("PopupMessage").SendMessage ("showMessage", mess);
	}

	public void fbButton() {
		GameObject.Find ("tsFacebook").SendMessage ("fbButton");
		showHidePurchase (false);
	}
	
	public void twButton() {
		GameObject.Find ("tsFacebook").SendMessage ("twButton");
		showHidePurchase (false);
	}

	public void rateButton() {
		GameObject game = GameObject.Find ("GameFunctions");
		if (game != null) game.SendMessage("rateButtonPressed");
	}
	
	public void helperClicked(string param) {
		// Clicks that arrive during a level load are ignored.
		if (! Application.isLoadingLevel) {
			use1Hint = true;
			// Asking again for the last paid hint skips the requester and costs nothing.
			if (param == lastHint) use1Hint = false;
			askHint = param;
			if (use1Hint) {
				if (getNumHints () > 0) showHintsRequester ();
				else showHidePurchase(true);
			} else {
				hintsRequesterYes();
			}
		}
	}
	
	public void showHintsRequester() {	
		int num = getNumHints ();
		string mess;
		
		GameObject go = GameObject.Find ("Panel-HintsRequester");
		Vector3 pos = go.transform.localPosition;
		pos.y = 0;
		go.transform.localPosition = pos;
		
		mess = I2.Loc.LocalizationManager.GetTermTranslation ("HINT_USE");
		// With num 3 the 9 becomes 3. For num 1 the singular term is used as it stands.
		mess = mess.Replace ("9", string.Empty + num);
		if (num == 1) mess = I2.Loc.LocalizationManager.GetTermTranslation ("HINT1_USE");
		setLabelText ("Label-HintsRequester", mess);
		
		showHideFingerGestures (false);
	}

	public void closeHintsRequester() {
		GameObject go = GameObject.Find ("Panel-HintsRequester");
		Vector3 pos = go.transform.localPosition;
		pos.y = -5000;
		go.transform.localPosition = pos;
		
		showHideFingerGestures(true);
	}

	public void hintsRequesterYes() {
		// The map hint is sent before any deduction, so a free repeat also reaches the map.
		GameObject.Find ("Panel-Map").SendMessage ("showHintOnMap", askHint);
		if (use1Hint) {
			lastHint = askHint;
			ObscuredPrefs.SetString ("lastHint", lastHint);
			int num = getNumHints ();
			// Paid path only: 2 hints become 1, and the saved lastHint makes the next request for
			// the same spot free.
			num--;
			setNumHints(num);
		}
		
		closeHintsRequester();
	}
	
	public void hintsRequesterNo() {
		closeHintsRequester();
	}
	
	public IEnumerator loading(int lev) {
		GameObject obj = GameObject.Find ("Panel-loading");

		Vector3 pos = obj.transform.localPosition;
		pos.y = 0;
		obj.transform.localPosition = pos;

		// Real time is used, so the 3 s timeout holds even when the time scale changes.
		float mytimer = Time.realtimeSinceStartup + 3.0f;

		// Polls every 0.2 s until the loaded level differs from lev. After 3 s, lev is set to 9999
		// so the loop ends even if the level never changes.
		while (Application.loadedLevel == lev) {
			yield return new WaitForSeconds (0.2f);
			if (Time.realtimeSinceStartup > mytimer) lev = 9999;
		}

		// Slides the panel to y -1000 over 2 s, waits past the end of the tween, then parks the
		// panel at -5000.
		iTween.MoveTo(obj, iTween.Hash("y", -1000, "time", 2.0f, "islocal", true, "easetype", "easeoutcubic"));

		yield return new WaitForSeconds (2.5f);

		Vector3 pos2 = GameObject.Find ("Panel-loading").transform.localPosition;
		pos2.y = -5000;
		GameObject.Find ("Panel-loading").transform.localPosition = pos2;
	}

	public void disableBanner() {
		canShowBanner = false;
	}

	public int getNumHints() {
		return ObscuredPrefs.GetInt ("h");
	}

	public void setNumHints(int num) {
		ObscuredPrefs.SetInt ("h", num);
		// Each change is saved right away.
		ObscuredPrefs.Save ();
	}

	public void hintsClose() {
		showHidePurchase (false);
		closeHintsRequester ();
	}

	/// <summary>
	/// Finds the object by name and sets the text of its UILabel.
	/// </summary>
	public void setLabelText(string objectName, string myText) {
		UILabel textLabel = null;
		GameObject text = null;
		text = GameObject.Find(objectName);
		textLabel = text.GetComponent("UILabel") as UILabel;
		textLabel.text = myText;
	}
}
