using UnityEngine;
using System.Collections;

/// <summary>
/// Pop-up panel: on open it grows then shrinks back to its stored scale; on close it shrinks and
/// moves to its start position.
/// </summary>
public class WindowPanel : MonoBehaviour {

	public float timeMax = .08f;
	public float rateTime = .01f;
	public float speed = .005f;
	Vector2 closePosition;
	public RectTransform thisT;
	public float delayTime;
	public bool apear;
	Vector3 basePosition;

	void Start () {
		thisT = GetComponent<RectTransform> ();
		closePosition = thisT.position;
		basePosition = thisT.position;
		if (apear) {
			// With apear set, the panel is pushed far off screen until the delay ends, so it stays
			// hidden while waiting.
			thisT.position = new Vector2 (100000, 100000);
		}
		Open ();
	}
	
	void Update () {
	
	}

	public void Open()
	{
		// Open resets the panel to its parent's centre, so closePosition is only restored by
		// Close; a panel with apear stays off screen until OpenCoroutine's delay ends.
		if (!apear) {
			thisT.localPosition = Vector2.zero;
		}
		StartCoroutine (OpenCoroutine());
	}

	IEnumerator OpenCoroutine()
	{
		yield return new WaitForSeconds (delayTime);
		if (apear) {
			thisT.position = basePosition;
		}
		Vector2 keepScale = thisT.localScale;
		float currentTime = 0;
		// Steps run timeMax / rateTime times: with .08 and .01, eight steps of .005 each, so the
		// scale changes by about .04.
		while (currentTime < timeMax) {
			thisT.localScale = new Vector2 (thisT.localScale.x + speed, thisT.localScale.y + speed);
			currentTime += rateTime;
			yield return new WaitForSeconds (rateTime);
		}
		currentTime = 0;
		while (currentTime < timeMax) {
			thisT.localScale = new Vector2 (thisT.localScale.x - speed, thisT.localScale.y - speed);
			currentTime += rateTime;
			yield return new WaitForSeconds (rateTime);
		}
		// Restores the exact starting scale so float drift from repeated steps cannot build up
		// across opens.
		thisT.localScale = keepScale;
	}

	public void Close()
	{
		StartCoroutine (CloseCoroutine ());
	}

	IEnumerator CloseCoroutine()
	{
		Vector2 keepScale = thisT.localScale;
		float currentTime = 0;
		while (currentTime < timeMax) {
			thisT.localScale = new Vector2 (thisT.localScale.x - speed, thisT.localScale.y - speed);
			currentTime += rateTime;
			yield return new WaitForSeconds (rateTime);
		}
		// The scale is restored once moved away, so the next Open starts from the stored scale.
		thisT.position = closePosition;
		thisT.localScale = keepScale;
	}
}
