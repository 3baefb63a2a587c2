/*
 * Scans the hint map once to record every hint marker with its floor and room. It then shows a
 * chosen item's marker and room with a localized "floor - room" caption, and routes in-game menu
 * choices. showHintOnMap reads the parallel arrays that Start fills, and exitButton hides what it
 * showed.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

[System.SerializableAttribute]
public class MapLogic : MonoBehaviour
{
    /// <summary>
    /// These are parallel arrays indexed by hint number, holding the object, name, floor (1-3) and
    /// index into roomObj. They have room for 100 hints and 18 rooms, and unused slots stay null or
    /// 0.
    /// </summary>
    private GameObject[] hintObj;
    private string[] hintName;
    private int[] hintAtFloor;
    private int[] itemInRoom;
    private GameObject[] roomObj;

    private GameObject currentRoom;
    private GameObject currentHint;

    public UILabel mapInfoText;
    public GameObject hintMap;
    public GameObject inGameButtons;

    public virtual void Start()
    {
        hintObj = new GameObject[100];
        hintName = new string[100];
        hintAtFloor = new int[100];
        itemInRoom = new int[100];
        roomObj = new GameObject[18];

        // GameObject.Find only finds active objects, so the map is switched on for the scan and
        // off again after it.
        hintMap.SetActive(true);

        int floor;
        GameObject floorMap = null;
        int hintIndex = 0;
        int roomIndex = 0;
        // Each child of a floor is a room, and each child of a room is a hint. Room and hint
        // indexes keep counting across floors. Example: if Floor1 has two rooms with 2 and 3
        // hints, Floor2's first room gets index 2 and its first hint index 5.
        for (floor = 1; floor < 4; floor++) {
            floorMap = GameObject.Find("HintMap/Floor" + floor);
            foreach (Transform room in floorMap.transform) {
                roomObj[roomIndex] = room.gameObject;
                foreach (Transform hint in room) {
                    hintObj[hintIndex] = hint.gameObject;
                    hintName[hintIndex] = hint.name;
                    hintAtFloor[hintIndex] = floor;
                    itemInRoom[hintIndex] = roomIndex;

                    hintIndex++;
                }
                roomIndex++;
            }
        }
        hintMap.SetActive(false);

    }

    public virtual void exitButton() 
    {
        currentHint.SetActive(false);
        currentRoom.SetActive(false);
        hintMap.SetActive(false);
        inGameButtons.SetActive(true);
    }

    public virtual void showHint(string item) 
    {
        GameObject.Find("HintsPurchase").SendMessage("helperClicked", item);
    }

    public virtual void showHintOnMap(string item) 
    {
        inGameButtons.SetActive(false);
        // Map markers are named "Item_" plus the item key, so "Key" is looked up as "Item_Key".
        item = "Item_" + item;
        int i;
        int found = -1;
        // All 100 slots are checked and the last match wins. Unused slots are null and never
        // match.
        for (i = 0; i < hintName.Length; i++) {
            if (item == hintName[i])
                found = i;
        }
        if (found > -1) {
            hintMap.SetActive(true);

            currentRoom = roomObj[itemInRoom[found]];
            currentRoom.SetActive(true);
            currentHint = hintObj[found];
            currentHint.SetActive(true);

            string roomPrefix = currentRoom.name;
            // "Room12" becomes the translated "ROOM" term plus " 12". Other names are shown
            // unchanged.
            if (currentRoom.name.Length > 4 && currentRoom.name.Substring(0, 4) == "Room")
                roomPrefix = LocalizationManager.GetTermTranslation("ROOM") + " " + currentRoom.name.Substring(4);

            string str = LocalizationManager.GetTermTranslation("FLOOR") + " " + hintAtFloor[found] + " - " + roomPrefix;
            mapInfoText.text = str;
        }
    }

    public virtual void menuButtonPressed() 
    {
        Hashtable reqObj = new Hashtable() {
            { "Menu", LocalizationManager.GetTermTranslation("MAINMENU") + "," + LocalizationManager.GetTermTranslation("MAP") + "," + LocalizationManager.GetTermTranslation("INSTRUCTIONS") },
            { "Go", this.gameObject },
            { "Func", "menuItemSelected" }
        };
        GameObject.Find("Panel-RequesterMenu").SendMessage("open", reqObj);
    }

    public virtual void menuItemSelected(string menu) 
    {
        // The choice is compared with the same translated terms used to build the menu. It runs as
        // a coroutine so the instructions branch can wait 0.3 s.
        StartCoroutine("waitAndDoMenu", menu);
    }

    public virtual System.Collections.IEnumerator waitAndDoMenu(string menu) 
    {
        if (menu == LocalizationManager.GetTermTranslation("MAINMENU"))
            Application.LoadLevel("StartScene");

        if (menu == LocalizationManager.GetTermTranslation("MAP"))
            GameObject.Find("!_GUI").SendMessage("NGUI_MapButtonPressed");

        if (menu == LocalizationManager.GetTermTranslation("INSTRUCTIONS")) {
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Panel-Instructions").SendMessage("showInstructions", "Page1");
        }
    }

    public virtual void mapButtonPressed() 
    {
        GameObject.Find("!_GUI").SendMessage("NGUI_MapButtonPressed");
    }

    public virtual void hintButtonPressed() 
    {
        GameObject.Find("!_GUI").SendMessage("NGUI_HintButtonPressed");
    }
}
