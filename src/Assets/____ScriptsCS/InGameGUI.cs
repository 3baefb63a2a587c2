/*
 * The GUI's hint and map buttons both send showHint to Panel-Map. The hint button sends the
 * level's first item whose Item_<name>Used pref is not 1, and sends nothing once all are used. The
 * map button resends the stored lastHint, or acts as the hint button when there is none.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.SerializableAttribute]
public class InGameGUI : MonoBehaviour
{
    public string[] hintItems;

    public virtual void NGUI_HintButtonPressed()
    {
        foreach (string item in hintItems) {
            if (PlayerPrefs.GetInt("Item_" + item + "Used") != 1) {
                GameObject.Find("Panel-Map").SendMessage("showHint", item);
                return;
            }
        }
    }

    public virtual void NGUI_MapButtonPressed()
    {
        if (ObscuredPrefs.HasKey("lastHint"))
            GameObject.Find("Panel-Map").SendMessage("showHint", ObscuredPrefs.GetString("lastHint"));
        else
            NGUI_HintButtonPressed();
    }
}
