/*
 * Share button handler that forwards to the tsFacebook object's openNativeShare method. Start is
 * empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonShare : MonoBehaviour {
	void Start () {
	
	}
	
	public void share () {
		Debug.Log ("Button Share from Reception");
		GameObject.Find ("tsFacebook").SendMessage("openNativeShare"); 
	}
}
