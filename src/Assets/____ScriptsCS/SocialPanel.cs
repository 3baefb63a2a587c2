/*
 * Forwards share button presses by method name to the object called "tsFacebook", and slides this
 * panel in or out with iTween. The rate button shows only when two saved preference checks pass.
 */
using UnityEngine;
using System.Collections;

[System.SerializableAttribute]
public class SocialPanel : MonoBehaviour
{
	public GameObject rateBtn;
	public UISprite rateSprite;

    public virtual void Start()  {

    }

    public virtual void share() 
    {
        doAction("openNativeShare");
    }

    public virtual void fbButton() 
    {
        doAction("fbButton");
    }

    public virtual void twButton() 
    {
        doAction("twButton");
    }

    public virtual void smsButton() 
    {
        doAction("smsButton");
    }

    public virtual void doAction(string action) 
    {
        Debug.Log("Action=" + action);
        GameObject tsFacebook = GameObject.Find("tsFacebook");
        // If "tsFacebook" is missing, the share buttons do nothing instead of throwing.
        if (tsFacebook != null)
            tsFacebook.SendMessage(action);
    }

    public virtual void rateButton() 
    {
        GameObject.Find("GameFunctions").SendMessage("rateButtonPressed");
    }

    public virtual void showHideSocial(bool show) 
    {
		
		bool hasGotTheCardBefore = false;
		// Both "Item_FSAccessCardUsed" equal to 1 and "boot" of at least 1 are required, and a
		// missing key counts as not met.
		if (PlayerPrefs.HasKey("Item_FSAccessCardUsed") && PlayerPrefs.HasKey("boot")) {
			if (PlayerPrefs.GetInt("Item_FSAccessCardUsed") == 1 && PlayerPrefs.GetInt("boot") >= 1)
				hasGotTheCardBefore = true;
		}
		
        GameObject socialPanel = gameObject;
		if (hasGotTheCardBefore)
			rateBtn.SetActive(true);
		else
			rateBtn.SetActive(false);
		
        if (show) {
            // Showing first snaps the panel to local x -220 and then eases it to 0 over 0.8 s.
            // Hiding eases it from wherever it is back to -220.
            Vector3 v = socialPanel.transform.localPosition;
            v.x = -220;
            socialPanel.transform.localPosition = v;
            Hashtable moveArgs = new Hashtable() {
                { "x", 0 },
                { "time", 0.8f },
                { "islocal", true },
                { "easetype", "easeOutQuad" }
            };
            iTween.MoveTo(socialPanel, moveArgs);
        } else {
            Hashtable moveArgs = new Hashtable() {
                { "x", -220 },
                { "time", 0.8f },
                { "islocal", true },
                { "easetype", "easeInQuad" }
            };
            iTween.MoveTo(socialPanel, moveArgs);
        }
    }
}
