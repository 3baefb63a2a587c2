/*
 * A pop-up panel that is shown by moving it to local y 0 and hidden by moving it to y -5000.
 * open(Hashtable) fills the header, the info, an optional size and the menu item labels, and it
 * remembers an object and a method name. Each button hides the panel first and then answers that
 * object through SendMessage with true, false or the chosen item's text.
 */
using UnityEngine;
using System.Collections;

[System.SerializableAttribute]
public class Requester : MonoBehaviour
{
    public UILabel header;
    public UILabel info;
    public UILabel[] items;
    public string fanPage = string.Empty;

    private GameObject go;
    private string func;

    public virtual void open(Hashtable param)
    {
        go = (GameObject)param["Go"];
        func = (string)param["Func"];
        header.text = (string)param["Header"];
        info.text = (string)param["Info"];

        UISprite panel = gameObject.GetComponent<UISprite>();
        if (param.ContainsKey("Width"))
            panel.width = (int)param["Width"];
        if (param.ContainsKey("Height"))
            panel.height = (int)param["Height"];

        // Menu is one comma-separated string. "A,B" shows the first two item labels and hides the
        // others, and names past items.Length are dropped.
        string[] menu = param.ContainsKey("Menu") ? ((string)param["Menu"]).Split(',') : new string[0];
        for (int i = 0; i < items.Length; i++) {
            items[i].gameObject.SetActive(i < menu.Length);
            if (i < menu.Length)
                items[i].text = menu[i];
        }
        show(0);
    }

    /// <summary>
    /// This overload keeps the texts of the last open and clears the target, so yesButton then
    /// opens fanPage and noButton only hides.
    /// </summary>
    public virtual void open()
    {
        go = null;
        show(0);
    }

    public virtual void yesButton()
    {
        show(-5000);
        if (go != null)
            go.SendMessage(func, true);
        else
            Application.OpenURL(fanPage);
    }

    public virtual void noButton()
    {
        show(-5000);
        if (go != null)
            go.SendMessage(func, false);
    }

    public virtual void okButton()
    {
        show(-5000);
    }

    /// <summary>
    /// item counts from 1, so itemButton(3) sends the text of items[2].
    /// </summary>
    public virtual void itemButton(int item)
    {
        show(-5000);
        go.SendMessage(func, items[item - 1].text);
    }

    private void show(int y)
    {
        Vector3 v = gameObject.transform.localPosition;
        v.y = y;
        gameObject.transform.localPosition = v;
    }
}
