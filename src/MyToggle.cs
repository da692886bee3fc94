/*
 * Toggle that runs the base click handling first, then calls OnToggle only for left-button clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MyToggle : Toggle {

	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick (eventData);

		//クリックされた種類が左じゃなかったら弾く
		if(eventData.button != PointerEventData.InputButton.Left) return;
		OnToggle();
	}

	private void OnToggle()
	{
		if (!IsInteractable ())
			return;
	}
}
