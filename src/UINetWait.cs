/*
 * Shows a waiting overlay with the given text and a looping animation; Close hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UINetWait : MonoBehaviour
{
    public Text content;
    public SkeletonGraphic spine;

    public void Show(string content)
    {
        this.gameObject.SetActive(true);
        this.content.text = content;
        // Track 0 with looping on, so the animation repeats until Close is called.
        spine.AnimationState.SetAnimation(0, "loading", true);
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
