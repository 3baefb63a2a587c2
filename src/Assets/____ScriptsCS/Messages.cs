using UnityEngine;

[System.SerializableAttribute]
public class Messages : MonoBehaviour
{

    public virtual void showMessage(string message) 
    {
        int num = 0;
        Vector3 v = gameObject.transform.localPosition;
        float x;
        v.y = x = num;
        Vector3 v2;
        gameObject.transform.localPosition = v2 = v;
        GameObject popupMsg = GameObject.Find( "PopupMessage/Label");
        UILabel lbl = popupMsg.GetComponent<UILabel>();
        lbl.text = message;
        Invoke("messageButtonPressed", 3.5f);
    }

    public virtual void messageButtonPressed() 
    {
        int num = -5000;
        Vector3 v = gameObject.transform.localPosition;
        float x;
        v.y = x = num;
        Vector3 v2;
        gameObject.transform.localPosition = v2 = v;
    }

}
