using UnityEngine;

public class DontDestory : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object alive across scene loads; a copy in a reloaded scene adds a duplicate.
		DontDestroyOnLoad (this.gameObject);
	}
}
