/*
 * Keeps one persistent object per name. The first instance renames itself to renameTo and survives
 * scene loads; any later instance finds that name and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class KeepMe : MonoBehaviour {
	public string renameTo = string.Empty;

	void Awake () {
		if (renameTo == string.Empty) Debug.LogError("RenameTo is NOT set in gameObject: " + gameObject.name);
		else if (GameObject.Find (renameTo) == null) {
			gameObject.name = renameTo;
			DontDestroyOnLoad (gameObject);
		} else Destroy (gameObject);
	}
}
