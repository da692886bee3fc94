/*
 * Shrinks a UI element toward scaleMin while a pointer is held on it and grows it back toward
 * scaleMax once released. The pointer handlers only flip isDown, and Update moves the scale by a
 * fixed step each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonDown : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
	bool isDown;
	public RectTransform thisT;
	public Vector2 scaleMin = new Vector2(0.9f, 0.9f);
	public Vector2 scaleMax = new Vector2(1f, 1f);
	public float speed = 0.008f;

	void Start () {
		thisT = GetComponent<RectTransform> ();
	}

	void Update () {
		if (isDown) {
			// Only x is compared, and y moves by the same step. With the defaults, going from 1 to
			// 0.9 in steps of 0.008 takes about 13 frames.
			if (thisT.localScale.x > scaleMin.x) {
				thisT.localScale = new Vector2(thisT.localScale.x - speed, thisT.localScale.y - speed);
			} else {
				thisT.localScale = scaleMin;
			}
		} else {
			if (thisT.localScale.x < scaleMax.x) {
				thisT.localScale = new Vector2(thisT.localScale.x + speed, thisT.localScale.y + speed);
			} else {
				thisT.localScale = scaleMax;
			}
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		isDown = true;
	}
	public void OnPointerUp(PointerEventData data)
	{
		isDown = false;
	}
}
