/*
 * Drives one card in the hero selection list. Init fills the card's name and portrait from the
 * hero and avatar tables. It also either enables the button or shows the black overlay, depending
 * on isShow. Select broadcasts the card's id as "ChooseHero", switches to the selected look and
 * plays a sample sound. SetNormal restores the unselected look, presumably for the other cards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIChoeseHeroCard : MonoBehaviour
{
    public int id;
    public GameObject normalState;
    public GameObject normalnameState;
    public GameObject selectState;
    public GameObject selectnameState;
    public Image heroImage;
    public Text heroName;
    public Button button;
    public GameObject black;


    private heroTabelProp _hero;

    #region Public Method

    internal void Init(int tid, bool isShow)
    {
        _hero = heroTabel._tabel[tid];
        // The id comes from the table row rather than from tid, so the card's id is the row's own
        // id.
        this.id = _hero.id;
        selectState.SetActive(false);
        selectnameState.SetActive(false);
        normalState.SetActive(true);
        normalnameState.SetActive(true);
        heroName.text = _hero.Name;
        string imgUrl = avatarTabel._tabel[Singleton<Account>.Instance.SkinIdOfRole(this.id, 1)].image;
        heroImage.sprite = SpriteLoader.LoadUISprite("Common", imgUrl);
        // When isShow is false the button is disabled and the black overlay covers the card, so it
        // cannot be selected.
        button.enabled = isShow;
        black.SetActive(!isShow);
    }

    /// <summary>
    /// The id is broadcast before the visuals change. The sound played is the hero's Sound prefix
    /// followed by a number from 1 to 5, because the integer Random.Range excludes its upper bound
    /// of 6.
    /// </summary>
    public void Select()
    {
        Messenger<int>.Invoke("ChooseHero", id);
        selectState.SetActive(true);
        selectnameState.SetActive(true);
        normalState.SetActive(false);
        normalnameState.SetActive(false);
        //播放英雄音乐试听
        SingletonUnity<SoundManager>.Instance.PlaySound(_hero.Sound + UnityEngine.Random.Range(1, 6));
    }

    public void SetNormal()
    {
        selectState.SetActive(false);
        selectnameState.SetActive(false);
        normalState.SetActive(true);
        normalnameState.SetActive(true);
    }
    #endregion
}
