/*
 * One hero card in the gallery list. Init stores the table row and the shared card dictionary,
 * sets the name, and sets both images from the skin the account uses for that hero. InitHave marks
 * the hero as owned. Select deselects every card in the shared dictionary, selects this one,
 * broadcasts "UpdateHeroInfo" and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using netprotocol;
using System.Collections.Generic;

public class UIHeroInfo : MonoBehaviour
{
    public int id;
    public int level;            //等级  
    public int nextLevel;        //升到级别
    public int contantLevel;     //突破到级别
    public string story;
    public float speed;
    public string attributeInfo;
    public int avatarId;

    public Image image;
    public Image image2;

    public bool isSelected;

    public GameObject selectedState;
    public GameObject normalState;

    public GameObject black;
    public Text heroNameText;

    /// <summary>
    /// This dictionary is owned by UIHero and shared by all cards in the list.
    /// </summary>
    Dictionary<int, UIHeroInfo> buttonList;

    heroTabelProp _hero;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="val"></param>
    internal void Init(heroTabelProp val, Dictionary<int,UIHeroInfo> list)
    {
        _hero = val;
        id = val.id;
        heroNameText.text = val.Name;
        buttonList = list;
        // Hero 1 starts selected and tells UIHero to show it, so the gallery opens with an avatar
        // and no click.
        if (id == 1)
        {
            selectedState.SetActive(true);
            normalState.SetActive(false);
            Messenger<int>.Invoke("UpdateHeroInfo", id);
        }
        // The sprite comes from the skin SkinIdOfRole reports for this hero, not from the hero
        // table row.
        image.sprite = SpriteLoader.LoadUISprite("Common", avatarTabel._tabel[Singleton<Account>.Instance.SkinIdOfRole(id, 1)].image);
        image2.sprite = SpriteLoader.LoadUISprite("Common", avatarTabel._tabel[Singleton<Account>.Instance.SkinIdOfRole(id, 1)].image);
    }

    public void InitHave()
    {
        heroNameText.text = heroTabel._tabel[id].Name;
        black.SetActive(false);
        heroNameText.color = Color.white;
    }

    public void Select()
    {
        // Resets every card, this one included, before selecting this card again.
        foreach (var u in buttonList.Values)
        {
            u.selectedState.SetActive(false);
            u.normalState.SetActive(true);
        }
        selectedState.SetActive(true);
        normalState.SetActive(false);
        Messenger<int>.Invoke("UpdateHeroInfo", id);

        // Random.Range(1, 4) adds 1, 2 or 3 to the hero's Sound value.
        SingletonUnity<SoundManager>.Instance.PlaySound(_hero.Sound + Random.Range(1, 4));
    }
}
