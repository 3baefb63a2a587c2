/*
 * Shows a popup by moving this object to local y 0 and setting the text of "PopupMessage/Label".
 * After 3.5 s, or sooner if messageButtonPressed is called, it moves the object to y -5000.
 */
using UnityEngine;

[System.SerializableAttribute]
public class Messages : MonoBehaviour
{

    public virtual void showMessage(string message) 
    {
        Vector3 v = gameObject.transform.localPosition;
        v.y = 0;
        gameObject.transform.localPosition = v;
        GameObject popupMsg = GameObject.Find( "PopupMessage/Label");
        UILabel lbl = popupMsg.GetComponent<UILabel>();
        lbl.text = message;
        Invoke("messageButtonPressed", 3.5f);
    }

    public virtual void messageButtonPressed() 
    {
        Vector3 v = gameObject.transform.localPosition;
        v.y = -5000;
        gameObject.transform.localPosition = v;
    }

}
