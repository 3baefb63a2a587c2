/*
 * Keeps its GameObject alive across scene loads from Start onward.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
}
