/*
 * Fills one seat on the matching screen. ShowPlayer swaps the empty-seat visuals for the filled
 * ones, and SetPlayerName shows the name and loads a head sprite from the "Match" set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchingPlayer_Unit : MonoBehaviour {
	public GameObject shade;
	public Image headicon;
	public Image head;
	public Text playerName;
	public GameObject bg;
	public GameObject bg_null;

	private float timeMax = 0.05f;
	private float rateTime = 0.01f;
	private float speed = 0.005f;

	public void SetPlayerName(string playerName,int tid,bool isA)
	{
		this.playerName.gameObject.SetActive (true);
		this.playerName.text = playerName;
		// The icon name gets an "_A" or "_B" suffix depending on the camp flag.
		string spriteName = heroTabel._tabel[tid].icon + "_" + (isA ? "A" : "B");
		head.sprite = SpriteLoader.LoadUISprite ("Match", spriteName);
	}


	public void ShowPlayer()
	{
		shade.SetActive (false);
		bg.SetActive (true);
		bg_null.SetActive(false);
	}
}
