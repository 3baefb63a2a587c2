/*
 * Creates the "AdC", "tsFacebook" and "GameFunctions" objects from their prefabs only when no
 * object of that name is found, so a scene that already has one gets no duplicate. When "AdC"
 * already exists, it instead asks "AdController" to show the "MainMenu" ad. Either way it then
 * tells "Panel-Social" to slide in.
 */
using UnityEngine;

[System.SerializableAttribute]
public class gameController : MonoBehaviour
{
    public GameObject prefab_AdC;
    public GameObject prefab_Facebook;
    public GameObject prefab_GameFunctions;

    public virtual void Start()  
    {
        GameObject go = null;
        if (GameObject.Find("AdC") == null) {
            if (prefab_AdC != null) {
                go = Object.Instantiate(prefab_AdC, Vector3.zero, Quaternion.identity);
                // Instantiate names clones with a "(Clone)" suffix, so each clone is renamed for
                // the name-based Find calls here and in the other scripts.
                go.name = "AdC";
            }
        } else {
            go = GameObject.Find("AdController");
            if (go != null)
                go.SendMessage("showAd", "MainMenu");
        }

        if (GameObject.Find("tsFacebook") == null) {
            if (prefab_Facebook != null) {
                go = Object.Instantiate(prefab_Facebook, Vector3.zero, Quaternion.identity);
                go.name = "tsFacebook";
            }
        }

        go = GameObject.Find("Panel-Social");
        if (go != null)
            go.SendMessage("showHideSocial", true);

        if (GameObject.Find("GameFunctions") == null) {
            go = Object.Instantiate(prefab_GameFunctions, Vector3.zero, Quaternion.identity);
            go.name = "GameFunctions";
        }
    }
}
