/*
 * On start, puts one of four preset names into the input field and appends a random number from 0
 * to 999999. Type 0 then triggers the init login, type 1 the name login, and type 3 does nothing
 * further.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomToName : MonoBehaviour {
	public InputField inputField;
	public int type = 0;
	public UIInit init;
	public UILogin login;

	// Use this for initialization
	void Start () {
		if (type == 0) {
			RandAccount ();
			inputField.text = inputField.text + Random.Range (0, 1000000);
			init.OnBtnLoginClick ();
		} else if (type == 1) {
			RandName ();
			inputField.text = inputField.text + Random.Range (0, 1000000);
			login.OnBtnLoginClick ();
		} else if (type == 3) {
			RandAccount ();
			inputField.text = inputField.text + Random.Range (0, 1000000);
		}
	}

	void RandAccount() {
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 to 4 and
		// the default case is not reached.
		switch (Random.Range(1, 5)) {
		case 1:
			inputField.text = "Red_Fox";
			break;
		case 2:
			inputField.text = "Blue_Owl";
			break;
		case 3:
			inputField.text = "Green_Bear";
			break;
		case 4:
			inputField.text = "Gray_Wolf";
			break;
		default:

			break;
		}
	}



	void RandName() {
		switch (Random.Range(1, 5)) {
		case 1:
			inputField.text = "红狐狸";
			break;
		case 2:
			inputField.text = "蓝猫头鹰";
			break;
		case 3:
			inputField.text = "绿熊熊";
			break;
		case 4:
			inputField.text = "灰狼狼";
			break;
		default:

			break;
		}
	}
}
