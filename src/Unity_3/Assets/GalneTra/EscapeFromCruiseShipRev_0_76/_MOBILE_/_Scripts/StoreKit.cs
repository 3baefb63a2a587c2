/*
 * Handles store callbacks. purchaseSuccess turns a product ID into hints added to the stored
 * count. setProductLabels copies store prices into GameFunctions and refreshes the labels.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class StoreKit : MonoBehaviour {
	
	public void purchaseSuccess(string item) {
		int num = 0;
		
		int x = item.LastIndexOf(".");
		// Keeps the text after the last dot, so an ID ending in .5hints gives 5hints. A dot at
		// index 0 or 1 leaves the item whole.
		if (x > 1) item = item.Substring(x+1);

		if (item == "2hints") num = 2;
		if (item == "5hints") num = 5;
		
		if (num > 0) {
			// Adds to the existing count, so 3 stored plus a 5-hint purchase stores 8, and
			// updateHints receives the total 8.
			if (ObscuredPrefs.HasKey ("h")) num += ObscuredPrefs.GetInt ("h");
			
			ObscuredPrefs.SetInt ("h", num);
			ObscuredPrefs.Save ();
			
			gameObject.SendMessage ("updateHints", num);
			// Any hint purchase also turns ads off.
			GameObject.Find ("AdController").SendMessage ("disableAds");
		}
	}
	
	public void setProductLabels(Hashtable ht) {
		// Each key must be present in the Hashtable with a string value.
		GameFunctions.price2Hints = (string)ht["2hints"];
		GameFunctions.price5Hints = (string)ht["5hints"];
		GameFunctions.removeads = (string)ht["removeads"];
		
		GameObject game = GameObject.Find ("GameFunctions");
		if (game != null) game.SendMessage("setPriceLabels");
	}
	
}
