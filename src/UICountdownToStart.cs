/*
 * Follows GameCore's PreludeDuration each frame. Above 3 the countdown object is hidden, from 1 to
 * 3 it shows infoList at that index, and at 0 it shows a final call once, hides the "Prelude"
 * object and closes this panel after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UICountdownToStart : UIBase
{
    public Text info;
    public GameObject obj;
    public List<string> infoList = new List<string>();
    /// <summary>
    /// Makes the 0 branch run only once while the one-second close is pending.
    /// </summary>
    bool isClose = false;

    private void Update()
    {
        int count = SingletonUnity<GameCore>.Instance.PreludeDuration;
        if(count > 3)
        {
            obj.SetActive(false);
            return;
        }

        if (count > 0)
        {
            obj.SetActive(true);
            // Indexed directly by count, so infoList needs entries at indices 1 to 3.
            info.text = infoList[count];
            return;
        }

        if (count == 0 && !isClose)
        {
            isClose = true;
            info.fontSize = 100;
            info.text = "抢夺<color=\"" + UIGame.YELLOW_RGB + "\">水晶吧！</color>";
            StartCoroutine(CloseMe());
            GameObject.Find("Prelude").SetActive(false);
        }
    }

    IEnumerator CloseMe()
    {
        yield return new WaitForSeconds(1.0f);
        isClose = false;
        SingletonUnity<UIManager>.Instance.Close(EUIType.UICountdownToStart);
    }
}
