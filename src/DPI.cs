using UnityEngine;
using UnityEngine.UI;

public class DPI : MonoBehaviour {

	public Text text;
	// Use this for initialization
	void Start () {
		// Screen size in pixels, read only once, so later resizes or rotations are not shown.
		text.text = string.Format ("{0} x {1}", Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
