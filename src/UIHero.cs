/*
 * Runs the hero gallery. Start subscribes to "UpdateHeroInfo" and "UpdateHeroSkinInfo", loads the
 * row and skin prefabs and shows the account's money. It then adds one UIHeroInfo card per open
 * hero, every 0.05 s. A selected card broadcasts "UpdateHeroInfo", and the card for hero 1 does so
 * during its own Init. That message puts the first avatar of the hero's block under heroShowTran.
 * ShowDetail copies this avatar into the detail window and builds skin buttons, whose
 * "UpdateHeroSkinInfo" messages replace the detail avatar. The tab buttons filter cards by
 * ownership, and ClosePanel removes both listeners and returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using netprotocol;
using Spine.Unity;

public class UIHero : UIBase
{
    [Header("角色列表容器")]
    public Button pageButton_all;
    public Button pageButton_all_selected;
    public Button pageButton_have;
    public Button pageButton_have_selected;
    public Button pageButton_notHave;
    public Button pageButton_notHave_selected;

    public GameObject heroScrollViewContent;

    /// <summary>
    /// Shows owned heroes against every heroTabel row, including rows with Open 0 that the list
    /// skips.
    /// </summary>
    public Text heroNumber;

    [Header("列表角色")]
    GameObject baseViewHeroInfo;
    public Transform scrollViewRoot;

    [Header("角色基本信息容器")]
    public Text box_heroName;
    public Text box_heroLevel;
    public Transform heroShowTran;
    public Text box_progressValue;
    public Slider box_progressSlider;

    [Header("详情窗口")]
    public GameObject detailWindow;
    public Transform detailHeroShowTran;
    public Text detailStory;
    public Text detailAttribute;
    public Text detailSpecial;
    public Transform scrollViewSkinRoot;

    [Header("钱")]
    public Text myMoney;
    public Text myRMB;

    public GameObject sayWord;          //角色喊话对话
    public Text sayWordText;
    private float sayWordTime = 2.5f;
    private float _sayWordTime;

    /// <summary>
    /// Set by ClickPageButton, which then shows the cards of that tab through UpdateHeroList.
    /// </summary>
    private int pageButtonType = 0;     //0:全部 1:已拥有 2:未拥有

    private float randomAvatarRate = 0.0f;
    private float randomAvatarTime = 0.0f;
    /// <summary>
    /// spine holds the main avatar shown by UpdateHeroInfo. ShowDetail clones it into detailSpine.
    /// </summary>
    GameObject spine;
    GameObject detailSpine;
    SkeletonGraphic box_avatar;
    SkeletonGraphic detail_box_avatar;
    /// <summary>
    /// These are set only in UpdateHeroInfo and UpdateHeroSkinInfo. Until then the mirroring in
    /// RandomPlayCharacter skips them.
    /// </summary>
    Transform box_avatar_tran;
    Transform detail_box_avatar_tran;

    

    #region 皮肤
    GameObject baseSkinViewHeroInfo;

    #endregion 皮肤

    /// <summary>
    /// Keyed by hero id and handed to every card, so a card can deselect all the others when it is
    /// clicked.
    /// </summary>
    private Dictionary<int, UIHeroInfo> viewHerosList = new Dictionary<int, UIHeroInfo>();  //当前状态下的按钮列表

    /// <summary>
    /// Starts at 1 to match the card for hero 1, which selects itself during Init.
    /// </summary>
    int currentHeroId = 1;                                                                  //当前选择的角色ID

    #region 皮肤页

    /// <summary>
    /// Keyed by avatar id. ShowDetail clears and refills it, and hands it to each skin button.
    /// </summary>
    private Dictionary<int, UIHeroSkinInfo> viewHeroSkinsList = new Dictionary<int, UIHeroSkinInfo>();  //六个皮肤按钮

    #endregion 皮肤页


    #region 重构之后
    public override void Start()
    {
        base.Start();
        // Must be subscribed before ShowHeroList, because the card for hero 1 broadcasts
        // "UpdateHeroInfo" from inside Init.
        Messenger<int>.AddListener("UpdateHeroInfo", UpdateHeroInfo);
        Messenger<int>.AddListener("UpdateHeroSkinInfo", UpdateHeroSkinInfo);

        baseViewHeroInfo = (GameObject)Resources.Load("UI/UIHero_viewHero");
        // The first random animation change therefore comes 5 seconds after Start.
        randomAvatarRate = 5.0f;
        randomAvatarTime = Time.time;
        myMoney.text = Singleton<Account>.Instance.Money.ToString();
        myRMB.text = Singleton<Account>.Instance.RMB.ToString();
        baseSkinViewHeroInfo = (GameObject)Resources.Load("UI/UISkinView");
        ShowHeroList();
    }

    private void Update()
    {
        RandomPlayCharacter();
        SayWordDispear();
    }

    /// <summary>
    /// 展现
    /// </summary>
    public void ShowHeroList()
    {
        heroNumber.text = $"已有：<color=\"yellow\">{ Singleton<Account>.Instance.GetAllRoles().Count}</color>/{heroTabel._tabel.Count }";

        StartCoroutine(ShowHeroListIE());
    }

    IEnumerator ShowHeroListIE()
    {
        var roles = Singleton<Account>.Instance.GetAllRoles();
        foreach (var row in heroTabel._tabel.Values)
        {
            if(row.Open == 0)
            {
                continue;
            }

            GameObject hero = Instantiate(baseViewHeroInfo, scrollViewRoot, false);

            hero.SetActive(true);
            var info = hero.GetComponent<UIHeroInfo>();
            // Init runs before the card is added to viewHerosList. For hero 1, Init already
            // triggers UpdateHeroInfo on this panel.
            info.Init(row, viewHerosList);
            viewHerosList.Add(row.id, info);
            // Owned heroes lose the dark overlay, and their name turns white.
            if (roles.TryGetValue(row.id, out tRole _))
            {
                info.InitHave();
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    private void RandomPlayCharacter()
    {
        if (Time.time - randomAvatarTime > randomAvatarRate)
        {
            // The int range gives 5, 6 or 7 seconds until the next change.
            randomAvatarRate = Random.Range(5, 8);
            randomAvatarTime = Time.time;
            if (box_avatar != null)
            {
                box_avatar.AnimationState.SetAnimation(0, Singleton<UICore>.Instance.randomAvatar[Random.Range(0, Singleton<UICore>.Instance.randomAvatar.Length)], true);
            }

            if(detail_box_avatar != null)
            {
                detail_box_avatar.AnimationState.SetAnimation(0, Singleton<UICore>.Instance.randomAvatar[Random.Range(0, Singleton<UICore>.Instance.randomAvatar.Length)], true);
            }

            // One coin flip mirrors the main avatar and the detail avatar together.
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                if (box_avatar_tran != null)
                {
                    box_avatar_tran.localScale = new Vector3
                        (
                        -box_avatar_tran.localScale.x,
                        box_avatar_tran.localScale.y,
                        box_avatar_tran.localScale.z
                        );
                }

                if (detail_box_avatar_tran != null)
                {
                    detail_box_avatar_tran.localScale = new Vector3
                    (
                    -detail_box_avatar_tran.localScale.x,
                    detail_box_avatar_tran.localScale.y,
                    detail_box_avatar_tran.localScale.z
                    );
                }
            }
        }
    }

    public void ChangeSpineAction()
    {
        if(box_avatar != null)
        {
            // Resetting the timer keeps the automatic change from following right after a tap.
            randomAvatarTime = Time.time;
            box_avatar.AnimationState.SetAnimation(0, Singleton<UICore>.Instance.randomAvatar[Random.Range(0, Singleton<UICore>.Instance.randomAvatar.Length)], true);

            if (box_avatar_tran != null)
            {
                box_avatar_tran.localScale = new Vector3
                    (
                    -box_avatar_tran.localScale.x,
                    box_avatar_tran.localScale.y,
                    box_avatar_tran.localScale.z
                    );
            }

            SayWordByHero();
            // Random.Range(1, 6) yields 1 to 5, which is combined with the hero's Sound value to
            // pick which clip plays.
            SingletonUnity<SoundManager>.Instance.PlaySound(heroTabel._tabel[currentHeroId].Sound + Random.Range(1, 6));
        }
    }

    public void SayWordByHero()
    {
        string words = heroTabel._tabel[currentHeroId].SayWords;
        // One random '|'-separated line from SayWords goes into the bubble.
        string[] wordList = words.Split('|');

        Debug.Log("words_" + wordList.Length);

        sayWordText.text = wordList[Random.Range(0, wordList.Length)];
        _sayWordTime = Time.time;
        sayWord.SetActive(true);
    }

    public void SayWordDispear()
    {
        // Runs every frame, and hides the bubble once more than 2.5 seconds have passed since
        // SayWordByHero.
        if(Time.time - _sayWordTime > sayWordTime)
            sayWord.SetActive(false);
    }

    #endregion

    #region 详情
    /// <summary>
    /// 展示详情
    /// </summary>
    public void ShowDetail()
    {
        detailWindow.SetActive(true);
        // Only the first child is removed. The detail root is expected to hold a single avatar.
        if(detailHeroShowTran.childCount > 0)
        {
            Destroy(detailHeroShowTran.GetChild(0).gameObject);
        }

        // Clones the current main avatar, so UpdateHeroInfo must have run first to set spine.
        detailSpine = Instantiate(spine);
        detail_box_avatar = detailSpine.GetComponent<SkeletonGraphic>();
        detail_box_avatar.AnimationState.SetAnimation(0, "idle", true);

        // Scale and position are reset after reparenting, so the clone is doubled and centred like
        // the main avatar.
        detailSpine.transform.SetParent(detailHeroShowTran);
        detailSpine.transform.localScale = Vector3.one * 2;
        detailSpine.transform.localPosition = Vector3.zero;

        var heroTabelProp = heroTabel._tabel[currentHeroId];
        detailStory.text = heroTabelProp.Story;
        detailAttribute.text = heroTabelProp.AttributeInfo;
        detailSpecial.text =$"{heroTabelProp.SuperName}:{heroTabelProp.SuperInfo}\n{heroTabelProp.PassiveName}:{heroTabelProp.PassiveInfo}";
            
        // Both the dictionary and the old buttons are cleared before rebuilding, so opening the
        // window again does not stack buttons.
        viewHeroSkinsList.Clear();
        GameUtility.ClearAllChildren(scrollViewSkinRoot);
        // Each hero owns a block of MaxSkinEachRole avatar ids. With a block size N, hero 3 covers
        // ids 2N+1 to 3N.
        int startId = (currentHeroId - 1) * (int)SkinConf.MaxSkinEachRole + 1;
        for (int i = 0; i < (int)SkinConf.MaxSkinEachRole; i++)
        {
            // Ids missing from avatarTabel are skipped, so a hero gets one button per existing
            // skin in its block.
            if(avatarTabel._tabel.TryGetValue(startId + i, out avatarTabelProp tabelProp))
            {
                var skin = GameObject.Instantiate(baseSkinViewHeroInfo);
                var info = skin.GetComponent<UIHeroSkinInfo>();
                // If the block's first id exists, its button broadcasts "UpdateHeroSkinInfo" here,
                // replacing the avatar cloned just above.
                info.Init(tabelProp, viewHeroSkinsList, i);
                skin.transform.SetParent(scrollViewSkinRoot);
                skin.transform.localScale = Vector3.one;
                viewHeroSkinsList.Add(tabelProp.id, info);
            }
        }
    }

    public void CloseDetail()
    {
        detailWindow.SetActive(false);
    }
    #endregion

    private void UpdateHeroSkinInfo(int id)
    {
        // Also sets detail_box_avatar_tran, which ShowDetail leaves alone, so the detail avatar is
        // mirrored only after a skin message.
        detailSpine = ShowAvatar(id, detailHeroShowTran);
        detail_box_avatar = detailSpine.GetComponent<SkeletonGraphic>();
        detail_box_avatar_tran = detail_box_avatar.gameObject.transform;
    }

    /// <summary>
    /// Replaces the avatar under parent with the idle avatar of that avatarTabel id.
    /// </summary>
    GameObject ShowAvatar(int avatarId, Transform parent)
    {
        // Everything under parent is removed before the new avatar is added.
        GameUtility.ClearAllChildren(parent);
        var prefab = (GameObject)Resources.Load("Avatar/UIAvatar/" + avatarTabel._tabel[avatarId].res);
        var avatar = Instantiate(prefab);
        avatar.GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "idle", true);

        avatar.transform.SetParent(parent);
        avatar.transform.localScale = Vector3.one * 2;
        avatar.transform.localPosition = Vector3.zero;
        return avatar;
    }

    /// <summary>
    /// 展示角色信息
    /// </summary>
    /// <param name="id"></param>
    public void UpdateHeroInfo(int id)
    {
        currentHeroId = id;

        // Shows the first avatar id of the hero's block, so hero 1 shows avatar 1.
        int avatarId = (id -1) * (int)SkinConf.MaxSkinEachRole + 1;
        spine = ShowAvatar(avatarId, heroShowTran);
        box_avatar = spine.GetComponent<SkeletonGraphic>();
        box_avatar_tran = box_avatar.gameObject.transform;
    }

    /// <summary>
    /// 点击上部按钮
    /// </summary>
    /// <param name="buttonType"></param>
    public void ClickPageButton(int buttonType)
    {
        // Clicking the tab that is already active does nothing.
        if (buttonType == pageButtonType)
        {
            return;
        }

        pageButtonType = buttonType;
        switch (buttonType)
        {
            case 0:
                pageButton_all.gameObject.SetActive(false);
                pageButton_all_selected.gameObject.SetActive(true);

                pageButton_have.gameObject.SetActive(true);
                pageButton_have_selected.gameObject.SetActive(false);

                pageButton_notHave.gameObject.SetActive(true);
                pageButton_notHave_selected.gameObject.SetActive(false);
                break;
            case 1:
                pageButton_all.gameObject.SetActive(true);
                pageButton_all_selected.gameObject.SetActive(false);

                pageButton_have.gameObject.SetActive(false);
                pageButton_have_selected.gameObject.SetActive(true);

                pageButton_notHave.gameObject.SetActive(true);
                pageButton_notHave_selected.gameObject.SetActive(false);
                break;
            case 2:
                pageButton_all.gameObject.SetActive(true);
                pageButton_all_selected.gameObject.SetActive(false);

                pageButton_have.gameObject.SetActive(true);
                pageButton_have_selected.gameObject.SetActive(false);

                pageButton_notHave.gameObject.SetActive(false);
                pageButton_notHave_selected.gameObject.SetActive(true);
                break;
            default:
                break;
        }

        UpdateHeroList(buttonType);
    }

    void UpdateHeroList(int type)
    {
        var roles = Singleton<Account>.Instance.GetAllRoles();
        foreach (var info in viewHerosList.Values)
        {
            bool have = roles.ContainsKey(info.id);
            // Type 0 shows every card, and type 1 shows only owned heroes. Type 2, or any other
            // nonzero value, shows only heroes the account lacks.
            info.gameObject.SetActive(type == 0 || (type == 1) == have);
        }
    }


    public void ClosePanel()
    {
        // Both listeners are removed before closing so later messages do not reach a closed panel.
        Messenger<int>.RemoveListener("UpdateHeroInfo", UpdateHeroInfo);
        Messenger<int>.RemoveListener("UpdateHeroSkinInfo", UpdateHeroSkinInfo);
        SingletonUnity<UIManager>.Instance.Close(EUIType.UICharacter);
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMainMenu);
    }

}
