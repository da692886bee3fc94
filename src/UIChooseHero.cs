/*
 * Runs the hero-selection screen before a match. Start subscribes Select to the "ChooseHero"
 * message and starts a coroutine that adds one card every 0.05 s: owned heroes first, then open
 * heroes the account lacks. Each frame, Update does three things: it counts down 30 seconds and
 * starts with hero 1 when time runs out, it swaps the avatar's animation every 5 to 7 seconds, and
 * it hides the speech bubble after 2.5 seconds. Select replaces the avatar and the skill text.
 * ReadyToStartGame sends the enter-game request, opens the matching panel and closes this one,
 * which also removes the listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using netprotocol;

public class UIChooseHero : UIBase
{
    [Header("我的名字和形象")]
    public Image myHeroIcon;
    public Text myName;
    public Animator fallAnimator;
    public Transform SpineTrans;

    [Header("队伍面板")]
    public Image ally_01_icon;
    public Text ally_01_name;
    public Image ally_02_icon;
    public Text ally_02_name;
    public Image ally_03_icon;
    public Text ally_03_name;
    public Text countdown;
    /// <summary>
    /// Set to 30 in Start and lowered by Time.deltaTime in every Countdown call.
    /// </summary>
    private float countdownTime;
    /// <summary>
    /// How many seconds a line from SayWordByHero stays visible before SayWordDispear hides it.
    /// </summary>
    private float sayWordTime = 2.5f;

    [Header("选角色面板")]
    public Transform herosRootTrans;
    public GameObject baseRole;

    [Header("选皮肤面板")]
    public Transform avatarsRootTrans;
    [Header("角色形象")]
    public SkeletonGraphic box_avatar;
    private Transform box_avatar_tran;

    public GameObject skillInfo;
    public Text passiveName;
    public Text passiveInfo;
    public Text superName;
    public Text superInfo;

    //待选角色
    Dictionary<int, UIChoeseHeroCard> roleList = new Dictionary<int, UIChoeseHeroCard>();

    public GameObject sayWordObj; //角色喊话对话
    public Text sayWords;
    /// <summary>
    /// Time.time when the bubble was last shown. At 0, the bubble is hidden on any frame after the
    /// first 2.5 seconds.
    /// </summary>
    private float _sayWordTime;

    /// <summary>
    /// Starting at 0 makes the first Update with Time.time above 0 trigger an animation change at
    /// once.
    /// </summary>
    private float randomAvatarRate = 0.0f;
    private float randomAvatarTime = 0.0f;

    /// <summary>
    /// 0 means nothing is chosen. ReadyToStartGame refuses to start with 0.
    /// </summary>
    int currentRoleId;

    GameObject spine;
    bool isStart;
    public override void Start()
    {
        base.Start();
        Messenger<int>.AddListener("ChooseHero", Select);

        // Loads the card prefab from Resources and replaces whatever was assigned in the
        // inspector.
        baseRole = (GameObject)Resources.Load("UI/UIChosse_hero");
        ShowMyHeros();
        countdownTime = 30;
    }

    private void Update()
    {
        Countdown();
        RandomPlayCharacter();
        SayWordDispear();
    }

    void Countdown()
    {
        countdownTime -= Time.deltaTime;
        // The cast truncates toward zero, so the label reads 00 from 0.99 down to -0.99 and seconds
        // only goes negative after a further second.
        int seconds = (int)countdownTime;
        // Pads single digits to two places, so 7 becomes "07" and 12 stays "12".
        string secondsText = seconds >= 10 ? seconds.ToString() : "0" + seconds.ToString();
        countdown.text = "倒计时  <color=\"white\">00:" + secondsText + "</color>";

        // isStart makes the auto-start fire once even though later frames keep seconds below zero.
        if (seconds < 0 && !isStart)
        {
            isStart = true;
            // Auto-start always uses hero 1 and overrides any hero the player picked.
            currentRoleId = 1;
            ReadyToStartGame();
        }
    }

    /// <summary>
    /// 显示你我拥有的角色
    /// </summary>
    void ShowMyHeros()
    {
        StartCoroutine(ShowMyHerosIE());
    }
    IEnumerator ShowMyHerosIE()
    {
        List<int> shownIds = new List<int>();
        foreach (var u in Singleton<Account>.Instance.GetAllRoles().Values)
        {
            GameObject obj = Instantiate(baseRole, herosRootTrans, false);
            UIChoeseHeroCard card = obj.GetComponent<UIChoeseHeroCard>();
            card.Init(u.tid, true);
            // shownIds records ids already shown so the second pass adds only heroes the account
            // lacks.
            shownIds.Add(u.tid);

            obj.transform.localScale = Vector3.one;
            roleList.Add(u.tid, card);
            // Spreads the cards out so they appear one after another rather than all in one frame.
            yield return new WaitForSeconds(0.05f);
        }
        foreach (var u in heroTabel._tabel.Values)
        {
            bool isShow = false;
            for (int i = 0; i < shownIds.Count; i++)
            {
                if (u.id == shownIds[i])
                {
                    isShow = true;
                }
            }

            // Owned heroes are shown whatever their Open flag. Unowned ones appear only if Open is
            // 1.
            if (!isShow && u.Open == 1)
            {
                GameObject obj = Instantiate(baseRole, herosRootTrans, false);
                UIChoeseHeroCard card = obj.GetComponent<UIChoeseHeroCard>();
                card.Init(u.id, false);
                shownIds.Add(u.id);

                obj.transform.localScale = Vector3.one;
                roleList.Add(u.id, card);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    private void RandomPlayCharacter()
    {
        if (Time.time - randomAvatarTime > randomAvatarRate)
        {
            // The int overload excludes the maximum, so the next change comes after 5, 6 or 7
            // seconds.
            randomAvatarRate = Random.Range(5, 8);
            randomAvatarTime = Time.time;
            // The avatar may not exist yet if Select has not run.
            if (box_avatar != null)
            {
                box_avatar.AnimationState.SetAnimation(0, Singleton<UICore>.Instance.randomAvatar[Random.Range(0, Singleton<UICore>.Instance.randomAvatar.Length)], true);
            }

            // On about half the changes the avatar is mirrored by negating its x scale.
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                if (box_avatar_tran)
                {
                    box_avatar_tran.localScale = new Vector3
                        (
                        -box_avatar_tran.localScale.x,
                        box_avatar_tran.localScale.y,
                        box_avatar_tran.localScale.z
                        );
                }
            }
        }
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="id"></param>
    public void Select(int id)
    {
        currentRoleId = id;

        // Only the other cards are reset here. The card for id is left as it is.
        foreach (var u in roleList.Values)
        {
            if (u.id != id)
            {
                u.SetNormal();
            }
        }

        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // while this loop runs.
        for(int i = 0; i < SpineTrans.childCount; i++)
        {
            Destroy(SpineTrans.GetChild(i).gameObject);
        }

        // Asks the account which skin this hero uses. That avatarTabel id then gives the prefab
        // name under Avatar/UIAvatar/.
        int avatarId = Singleton<Account>.Instance.SkinIdOfRole(currentRoleId, 1);
        fallAnimator.SetTrigger("select");
        var prefab = (GameObject)Resources.Load("Avatar/UIAvatar/" + avatarTabel._tabel[avatarId].res);
        spine = Instantiate(prefab, SpineTrans, false);
        box_avatar = spine.GetComponent<SkeletonGraphic>();
        box_avatar.AnimationState.SetAnimation(0, "idle", true);
        // Doubled in size and centred under SpineTrans.
        spine.transform.localScale = Vector3.one * 2;
        spine.transform.localPosition = Vector3.zero;
        box_avatar_tran = box_avatar.gameObject.transform;

        skillInfo.SetActive(true);
        passiveName.text = heroTabel._tabel[id].PassiveName;
        passiveInfo.text = heroTabel._tabel[id].PassiveInfo;
        superName.text = heroTabel._tabel[id].SuperName;
        superInfo.text = heroTabel._tabel[id].SuperInfo;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void ReadyToStartGame()
    {
        if (currentRoleId == 0)
        {
            // Shown when the player starts without choosing a hero.
            SingletonUnity<PromptCore>.Instance.ShowTempTip("请在左侧选择一个宝贝哦！");
            return;
        }
        SingletonUnity<RoomMatchCore>.Instance.RequirEnterGame(currentRoleId);
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMatching);
        // Closing removes the "ChooseHero" listener, so later messages no longer reach Select.
        ClosePanel();
        SingletonUnity<RoomMatchCore>.Instance.stage = "Game_5";
    }

    public void SayWordByHero()
    {
        if (currentRoleId == 0)
        {
            return;
        }

        // SayWords holds lines separated by '|'. For "a|b|c", one of the three is picked at
        // random.
        string words = heroTabel._tabel[currentRoleId].SayWords;
        string[] wordList = words.Split('|');
        sayWords.text = wordList[Random.Range(0, wordList.Length)];
        _sayWordTime = Time.time;
        sayWordObj.SetActive(true);
    }

    public void SayWordDispear()
    {
        if (Time.time - _sayWordTime > sayWordTime)
            sayWordObj.SetActive(false);
    }

    void ClosePanel()
    {
        // The listener is removed before the panel closes so the message does not call Select on a
        // closed panel.
        Messenger<int>.RemoveListener("ChooseHero", Select);
        SingletonUnity<UIManager>.Instance.Close(EUIType.UIChooseHero);
    }
}
