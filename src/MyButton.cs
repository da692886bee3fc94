/*
 * Button that plays a click sound on each press but forwards presses only after a cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MyButton : Button {

	float _rateTime = 0;
	float rateTime = .5f;

	void Update () {
		_rateTime -= Time.deltaTime;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		SingletonUnity<SoundManager>.Instance.PlaySound ("Landchange");
		// Presses within half a second of the last accepted one stop here, after the sound.
		if (_rateTime > 0) {
			return;
		}
		base.OnPointerClick (eventData);
		OnClick ();
		_rateTime = rateTime;

		//クリックされた種類が左じゃなかったら弾く
		if(eventData.button != PointerEventData.InputButton.Left) return;
	}

	public void OnClick()
	{
		if (!IsInteractable ())
			return;
	}
}
