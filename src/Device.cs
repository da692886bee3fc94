/*
 * Shows the device model name in the assigned text field at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Device : MonoBehaviour {

	public Text text_device;
	void Start () {
		text_device.text = SystemInfo.deviceModel;
	}
}
