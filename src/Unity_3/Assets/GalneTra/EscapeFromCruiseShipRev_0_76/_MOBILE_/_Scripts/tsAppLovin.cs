/*
 * Empty component with no fields or methods, so it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class tsAppLovin : MonoBehaviour {
}
