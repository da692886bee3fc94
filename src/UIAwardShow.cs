/*
 * Plays the reveal sequence for a newly gained role. ShowNewRole resets the panel, plays the
 * root's Spine animation once, instantiates the role's avatar prefab from Resources and passes it
 * to the ShowHero coroutine. Two seconds later the coroutine places the avatar and starts the fade
 * that Update drives. After two more seconds it shows the button. Close hides the panel and clears
 * the avatar's parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAwardShow : MonoBehaviour
{
    public GameObject ShowNewRoleRoot;
    public Transform roleSpineTrans;
    public GameObject button;
    public CanvasGroup alpha;

    /// <summary>
    /// Set by ShowHero. While it is true, each frame adds 0.01 to the group alpha, so the fade-in
    /// takes about 100 frames and its length depends on frame rate.
    /// </summary>
    bool startAlpha = false;
    private void Update()
    {
        if (startAlpha)
        {
            alpha.alpha += 0.01f;
        }
    }
    public void ShowNewRole(int roleId)
    {
        gameObject.SetActive(true);
        // Resetting the flag and the alpha here matters when the panel is reused: a previous run's
        // fade would otherwise still be running or already at full alpha.
        startAlpha = false;
        alpha.alpha = 0;
        button.SetActive(false);
        ShowNewRoleRoot.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "huode", false);
        string url = avatarTabel._tabel[Singleton<Account>.Instance.SkinIdOfRole(roleId, 1)].res;
        UnityEngine.Object obj = Resources.Load("Avatar/UIAvatar/" + url);
        GameObject spine = (GameObject)GameObject.Instantiate(obj);

        StartCoroutine(ShowHero(spine));
    }

    IEnumerator ShowHero(GameObject spine)
    {
        yield return new WaitForSeconds(2f);
        spine.transform.SetParent(roleSpineTrans);
        spine.transform.localPosition = Vector3.zero;
        // The avatar goes under roleSpineTrans only after the two-second wait, so the root
        // animation plays alone first.
        spine.transform.localScale = Vector3.one * 1.76f;
        spine.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "run_jifang", true); 
        startAlpha = true;
        yield return new WaitForSeconds(2f);
        button.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameUtility.ClearAllChildren(roleSpineTrans);
    }

}
