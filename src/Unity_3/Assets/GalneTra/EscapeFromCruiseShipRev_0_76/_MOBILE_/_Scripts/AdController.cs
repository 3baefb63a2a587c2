using UnityEngine;
using ChartboostSDK;

[System.Serializable]
public class showAdOnNextSceneLoad : MonoBehaviour {
	void Start () {
		GameObject.Find ("AdController").SendMessage ("checkShowAdOnNextSceneLoad");
	}
}
