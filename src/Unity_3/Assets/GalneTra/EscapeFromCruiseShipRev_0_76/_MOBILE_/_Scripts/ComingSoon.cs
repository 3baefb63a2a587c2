/*
 * Opens the info requester panel with a translated coming-soon header and message. It passes a 700
 * by 400 size and the translated more-games label, in quotes, through a Hashtable.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ComingSoon : MonoBehaviour {
	public void Cliked() {
		Hashtable ht = new Hashtable();
		ht.Add("Header", I2.Loc.LocalizationManager.GetTermTranslation("MM_COMING_SOON") );
		ht.Add("Width", 700 );
		ht.Add("Height", 400 );
		ht.Add("Info", I2.Loc.LocalizationManager.GetTermTranslation("MM_COMING_SOON_INFO") + " '" + I2.Loc.LocalizationManager.GetTermTranslation("MM_MOREGAMES") + "'" );
		GameObject.Find("Panel-RequesterInfoOK").SendMessage ("open", ht);
	}
}
