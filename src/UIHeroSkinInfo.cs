/*
 * One skin button in the hero detail window. Init sets the name, the image, the avatar id and the
 * shared button dictionary. Select deselects every button in that dictionary, selects this one and
 * broadcasts "UpdateHeroSkinInfo" with the avatar id. UIHero uses that message to swap the detail
 * avatar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIHeroSkinInfo : MonoBehaviour
{
    public int id;
    public GameObject normalState;
    public GameObject selectState;
    public Image skinImage;
    public Text skinName;
    public GameObject black;

    /// <summary>
    /// Shared with UIHero, which clears and refills it each time ShowDetail runs.
    /// </summary>
    Dictionary<int, UIHeroSkinInfo> buttonList;
    internal void Init(avatarTabelProp val, Dictionary<int, UIHeroSkinInfo> list, int skinIndex)
    {
        skinName.text = val.name;
        id = val.id;
        buttonList = list;
        skinImage.sprite = SpriteLoader.LoadUISprite("Common", val.image);
        // skinIndex is the index within the hero's 20-skin block; only index 0 starts selected,
        // with its dark overlay removed.
        if ( skinIndex == 0)
        {
            selectState.SetActive(true);
            normalState.SetActive(false);
            Messenger<int>.Invoke("UpdateHeroSkinInfo", val.id);
            black.SetActive(false);
        }
    }

    public void Select()
    {
        foreach (var u in buttonList.Values)
        {
            u.selectState.SetActive(false);
            u.normalState.SetActive(true);
        }
        selectState.SetActive(true);
        normalState.SetActive(false);
        // The dark overlay is left untouched here. Only Init removes it, and only for index 0.
        Messenger<int>.Invoke("UpdateHeroSkinInfo", id);
    }
}
