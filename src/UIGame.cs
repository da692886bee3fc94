/*
 * In-battle HUD panel. Start hides the panel off screen, registers the item-result and kill
 * listeners and starts OnShowUI. After three seconds that coroutine shows the start countdown, and
 * after three more it puts the panel back, enables the joystick that OnShow created and loads the
 * hero's skill icons. Once GameCore reports the game started, Update refreshes the timer, score
 * bars, item slots, cooldowns, battle feed, super-skill bar and disabled overlay each frame, and
 * polls the keyboard. Button and key handlers only pass the requested ability to InputCore. Item
 * results return through "item_use_succeed" to restart cooldowns, and OnClose removes both
 * listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame : UIBase
{
    [SerializeField]
    private Button _attackButton;
    [SerializeField]
    private Button _itemButton_01;
    [SerializeField]
    private Button _itemButton_02;
    [SerializeField]
    private Button _itemButton_03;
    [SerializeField]
    private GameObject _superSkillRoot;

    [SerializeField]
    private Image _item_01;
    [SerializeField]
    private Image _item_02;
    [SerializeField]
    private Image _item_03;
    [SerializeField]
    private Text _itemNum_01;
    [SerializeField]
    private Text _itemNum_02;
    [SerializeField]
    private Text _itemNum_03;

    [SerializeField]
    private GameObject _itemNum_01_bg;
    [SerializeField]
    private GameObject _itemNum_02_bg;
    [SerializeField]
    private GameObject _itemNum_03_bg;

    [SerializeField]
    private RectTransform tail_01;
    [SerializeField]
    private RectTransform tail_02;

    public Image attack_cd;


    /// <summary>
    /// Remaining cooldown per slot in seconds. A slot can be used once this is down to zero or
    /// below, so a slot whose cooldown is zero is always usable.
    /// </summary>
    private float item_button_01_cooldown_now = 0;
    private float item_button_02_cooldown_now = 0;
    private float item_button_03_cooldown_now = 0;
    /// <summary>
    /// Inspector values in seconds. Start copies each one into the matching remaining-cooldown
    /// field, and a successful use copies it again.
    /// </summary>
    [Header("1号栏位冷却时间（右）")]
    [SerializeField]
    private float item_button_01_cooldown = 0;
    [Header("2号栏位冷却时间（中）")]
    [SerializeField]
    private float item_button_02_cooldown = 0;
    [Header("3号栏位冷却时间（左）")]
    [SerializeField]
    private float item_button_03_cooldown = 0;

    public Image item_1_cd;
    public Image item_2_cd;
    public Image item_3_cd;

    [SerializeField]
    private Text _txtTm;
    [SerializeField]
    private Text _txtCampAScore;
    [SerializeField]
    private Text _txtCampBScore;
    [SerializeField]
    private Image _imgCampAProcess;
    [SerializeField]
    private Image _imgCampBProcess;
    [Header("结束倒计时显示")]
    [SerializeField]
    private GameObject countdownObj;
    [SerializeField]
    private Text countdownTime;
    /// <summary>
    /// The whole second at which the end countdown next fires its shake trigger. It counts down
    /// from 10, so the trigger fires once per second from 10 down to 0.
    /// </summary>
    int countdownCount = 10;

    [SerializeField]
    private MipMap _mipMap;
    public Image saveImage;
    public GameObject AttackButtonTrail;
    public GameObject superSkillButton;
    public Image superSkillImage;
    public Text superSkillText;
    /// <summary>
    /// 战场信息显示屏
    /// </summary>
    public Image battleInfoBg;
    public Text battleInfoText;
    /// <summary>
    /// Queue of rich-text battle lines. UpdateOccupyInfo and UpdateKillPlayerInfo append to it, and
    /// OnShowBattleList removes the front line at most once every battleInfoRate seconds.
    /// </summary>
    List<string> battleInfoList = new List<string>();
    public Animator countdownAnimator;

    /// <summary>
    ///战斗信息显示时间
    /// </summary>
    float battleInfoRate = 2.0f;
    /// <summary>
    /// Read by OnShowUI when its six-second delay ends. Changing it after that point no longer
    /// affects whether the joystick is shown.
    /// </summary>
    bool _autoShowJoyStick = true;

    public GameObject battleInfo;
    public GameObject skillOff_1;
    public GameObject skillOff_2;
    public GameObject skillOff_S;
    public GameObject skillOff_A;
    bool skillIsOff = false; 

    RectTransform _campAProcessTrans;
    RectTransform _campBProcessTrans;

    /// <summary>
    /// Inserted into Unity rich-text color tags. Camp A players get RED_RGB, the other camp
    /// BLUE_RGB, and occupied places YELLOW_RGB.
    /// </summary>
    public static string BLUE_RGB = "#218BF8FF";
    public static string RED_RGB = "#FF4871FF";
    public static string YELLOW_RGB = "#FFF800FF";

    /// <summary>
    /// Per-slot press guards. A press clears the flag and records the time. The flag comes back
    /// when UpdateItemCooldown receives a reply or after itemUseRateTime (0.1 s), so a held key
    /// sends at most one request per 0.1 s.
    /// </summary>
    bool item_01_can_use = true;
    bool item_02_can_use = true;
    bool item_03_can_use = true;
    float item_01_can_use_time = 0;
    float item_02_can_use_time = 0;
    float item_03_can_use_time = 0;
    float itemUseRateTime = 0.1f;

    CanvasGroup KillInfoCanvasGroup;
    /// <summary>
    /// Fade value for the battle line. It is set to 2.5 when a line appears and drops by 0.01 per
    /// frame, so about 250 frames pass before it falls below zero and the line is hidden.
    /// </summary>
    float _anvasGroupAlpha = 0;

    Vector3 baseVector3;

    /// <summary>
    /// State for ScoreShake. shakeTimes counts the steps left in the current phase, and isUpShake
    /// picks the direction.
    /// </summary>
    bool isShake = false;
    float shakeSpeedUp = 0.01f;
    int shakeTimes = 4;
    bool isUpShake = true;

    /// <summary>
    /// 0 until less than 62 seconds remain, then 1, so IntoP2 runs only once per match.
    /// </summary>
    private int battleP = 0;

    /// <summary>
    /// Displayed super-skill percentage. It climbs toward the player's real energy level one point
    /// at a time.
    /// </summary>
    int superSkillSliderValue = 0;

    /// <summary>
    /// Time the last battle line was shown; Start sets it to the start time.
    /// </summary>
    float battleInfoLastTime = 0;
    /// <summary>
    /// Time of the last super-skill slider step, used to space the steps 0.05 s apart.
    /// </summary>
    float curTime = 0;
    /*************************************属性区域**********************************************/
    public Button AttackButton
    {
        get { return _attackButton; }
    }
    public Button ItemButton_01
    {
        get { return _itemButton_01; }
    }
    public Button ItemButton_02
    {
        get { return _itemButton_02; }
    }
    public Button ItemButton_03
    {
        get { return _itemButton_03; }
    }
    public GameObject SuperSkillRoot
    {
        get { return _superSkillRoot; }
    }
    public MipMap MipMap
    {
        get { return _mipMap; }
    }
    Joystick _joystic;
    /*************************************属性区域**********************************************/

    public Joystick Joystic
    {
        get { return _joystic; }
    }
    public bool AutoShowJoyStick
    {
        get { return _autoShowJoyStick; }
        set { _autoShowJoyStick = value; }
    }

    public Image fixedIcon;

    /// <summary>
    /// 面板刚加载完成
    /// </summary>
    public override void Start()
    {
        base.Start();
        // The real position is saved before the panel is moved far off screen. OnShowUI restores
        // it after six seconds, which hides the HUD during the pre-match countdown.
        baseVector3 = transform.position;
        transform.position = new Vector3(9999, 9999, 0);

        // Each slot starts the match on its full cooldown. A slot whose inspector cooldown is 0 is
        // ready immediately.
        item_button_01_cooldown_now = item_button_01_cooldown;
        item_button_02_cooldown_now = item_button_02_cooldown;
        item_button_03_cooldown_now = item_button_03_cooldown;
        KillInfoCanvasGroup = battleInfo.GetComponent<CanvasGroup>();
        // OnClose removes these with the same handlers. A listener left registered would keep
        // calling into a closed panel.
        Messenger<Inventory.ESlot, bool>.AddListener("item_use_succeed", UpdateItemCooldown);
        Messenger<EGameCamp, string, string>.AddListener("killPlayer", UpdateKillPlayerInfo);
        battleInfoLastTime = Time.time;
        SingletonUnity<MusicManager>.Instance.Play("battlebgm_x01", 1, 1);
        StartCoroutine(OnShowUI());
        //初始化进度条资源
        _campAProcessTrans = _imgCampAProcess.rectTransform;
        _campBProcessTrans = _imgCampBProcess.rectTransform;
    }



    IEnumerator OnShowUI()
    {
        yield return new WaitForSeconds(3);
        // The start countdown is shown halfway through, and the panel appears three seconds after
        // it.
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UICountdownToStart);
        yield return new WaitForSeconds(3);
        transform.position = baseVector3;
        isShake = true;
        if (_autoShowJoyStick)
        {
            // _joystic must already exist here; OnShow creates it.
            _joystic.gameObject.SetActive(true);
        }
        // All three icons are looked up from the master player's hero row (PlayerInfo.tid) in the
        // hero table.
        fixedIcon.sprite = SpriteLoader.LoadUISprite("Battle",heroTabel._tabel[SingletonUnity<GameCore>.Instance.Master.PlayerInfo.tid].FixedIcon);
        superSkillImage.sprite = SpriteLoader.LoadUISprite("Battle",heroTabel._tabel[SingletonUnity<GameCore>.Instance.Master.PlayerInfo.tid].SuperIcon);
        superSkillImageBg.sprite = SpriteLoader.LoadUISprite("Battle", heroTabel._tabel[SingletonUnity<GameCore>.Instance.Master.PlayerInfo.tid].SuperIcon);
    }


    public override void OnShow()
    {
        base.OnShow();
        // Created hidden. OnShowUI reveals it, and OnClose releases and destroys it.
        _joystic = LoaderBase.CreateObj<Joystick>(PathManager.InputPath + "joystic");
        _joystic.gameObject.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
        Joystic.Release();
        LoaderBase.DestoryObj(Joystic.gameObject);
        Messenger<Inventory.ESlot, bool>.RemoveListener("item_use_succeed", UpdateItemCooldown);
        Messenger<EGameCamp, string, string>.RemoveListener("killPlayer", UpdateKillPlayerInfo);
    }

    public void SetAttackButtonActive(bool active)
    {
        AttackButtonTrail.SetActive(active);
    }

    public void OnAttackButtonpPress()
    {
        GamePlayer gp = SingletonUnity<GameCore>.Instance.Master;
        // The attack request is sent only while the fixed skill is ready; otherwise the press is
        // ignored.
        if (gp.isSkillReady(ESkillType.Fixed))
        {
            Singleton<InputCore>.Instance.SetInputSite(EInputAbiltySite.Attack);
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnReturnButtonPress()
    {
        SingletonUnity<GameCore>.Instance.OnFinishGame();
        Singleton<RoomCore>.Instance.OnFinishGame();
    }


    /// <summary>
    /// Reply to an item-use request. On success the slot's full cooldown restarts. Either way the
    /// press guard is cleared at once, so a failed use can be retried without waiting out the 0.1 s
    /// guard. Slots not listed are ignored.
    /// </summary>
    public void UpdateItemCooldown(Inventory.ESlot slot, bool isSucceed)
    {
        switch (slot)
        {
            case Inventory.ESlot.s1:
                if (isSucceed)
                    item_button_01_cooldown_now = item_button_01_cooldown;
                item_01_can_use = true;
                break;
            case Inventory.ESlot.s2:
                if (isSucceed)
                    item_button_02_cooldown_now = item_button_02_cooldown;
                item_02_can_use = true;
                break;
            case Inventory.ESlot.s3:
                if (isSucceed)
                    item_button_03_cooldown_now = item_button_03_cooldown;

                item_03_can_use = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 更新占领信息
    /// </summary>
    public void UpdateOccupyInfo(EGameCamp camp, string playerName, string occupyName, int level)
    {
        // Both branches format the place name the same way. Only the player's color depends on the
        // camp. The line is queued, not shown directly.
        string camp_name = null;
        string houseName = null;
        if (camp == EGameCamp.A)
        {
            camp_name = "<color=\"" + RED_RGB + "\">" + playerName + "</color>";
            houseName = "<color=\"" + YELLOW_RGB + "\">" + occupyName + "(等级" + level + ")</color>";
        }
        else
        {
            camp_name = "<color=\"" + BLUE_RGB + "\">" + playerName + "</color>";
            houseName = "<color=\"" + YELLOW_RGB + "\">" + occupyName + "(等级" + level + ")</color>";
        }
        string str = camp_name + " 占领了 " + houseName;
        battleInfoList.Add(str);
    }

    /// <summary>
    /// 更新击杀玩家显示
    /// </summary>
    void UpdateKillPlayerInfo(EGameCamp camp, string killerName, string deadName)
    {
        string killerColorName = null;
        string deadColorName = null;
        // The killer gets their camp's color and the victim the opposite one. Camp A killers are
        // red with blue victims, and otherwise the colors are swapped.
        if (camp == EGameCamp.A)
        {
            killerColorName = "<color=\"" + RED_RGB + "\">" + killerName + "</color>";
            deadColorName = "<color=\"" + BLUE_RGB + "\">" + deadName + "</color>";
        }
        else
        {
            killerColorName = "<color=\"" + BLUE_RGB + "\">" + killerName + "</color>";
            deadColorName = "<color=\"" + RED_RGB + "\">" + deadName + "</color>";

        }

        string str = killerColorName + " 干掉了 " + deadColorName;
        battleInfoList.Add(str);
    }

    void OnShowBattleList()
    {
        // A new line is shown only when more than battleInfoRate seconds have passed since the
        // last one and the queue is non-empty. Three queued lines therefore appear about 2 s
        // apart. An empty queue leaves the current line to fade out.
        if ((Time.time - battleInfoLastTime) > battleInfoRate && battleInfoList.Count > 0)
        {
            battleInfo.SetActive(true);
            _anvasGroupAlpha = 2.5f;
            battleInfoText.text = battleInfoList[0];
            battleInfoList.RemoveAt(0);
            battleInfoLastTime = Time.time;
        }
    }

    void ChangeAlphaKillPlayerInfo()
    {
        if (_anvasGroupAlpha >= 0)
        {
            // The value goes down by a fixed step each frame, so the fade time depends on frame
            // rate. It stops once the value is below zero.
            _anvasGroupAlpha -= 0.01f;
            KillInfoCanvasGroup.alpha = _anvasGroupAlpha;
        }
    }
   
    /// <summary>
    /// 销毁击杀玩家显示
    /// </summary>
    void DestroyKillPlayerInfo()
    {
        // Runs after the alpha update in the same frame, so the panel is hidden on the frame the
        // alpha reaches zero or below.
        if (KillInfoCanvasGroup.alpha <= 0)
        {
            battleInfo.SetActive(false);
        }
    }


    public void OnItemButtonPress_01()
    {
        // Presses are dropped while the master player cannot be controlled.
        if (!SingletonUnity<GameCore>.Instance.Master.isControllable())
        {
            return;
        }
        // Both the cooldown and the 0.1 s press guard must allow the use. The request goes to
        // InputCore, and the cooldown restarts only when "item_use_succeed" reports success.
        if (item_button_01_cooldown_now <= 0 && item_01_can_use)
        {
            Singleton<InputCore>.Instance.SetInputSite(EInputAbiltySite.Site1);
            item_01_can_use = false;
            item_01_can_use_time = Time.time;
        }
    }

    public void OnItemButtonPress_02()
    {
        if (!SingletonUnity<GameCore>.Instance.Master.isControllable())
        {
            return;
        }
        if (item_button_02_cooldown_now <= 0 && item_02_can_use)
        {
            Singleton<InputCore>.Instance.SetInputSite(EInputAbiltySite.Site2);
            item_02_can_use = false;
            item_02_can_use_time = Time.time;
        }
    }

    public void OnItemButtonPress_03()
    {
    }

    public void OnSuperSkillButtonPress()
    {
        // Requires energy of exactly 100. The button is hidden at once, but
        // UpdateSuperSkillProgress shows it again on any frame where energy is still 100 or more.
        if (SingletonUnity<GameCore>.Instance.Master.SuperSkillEnergyLevel == 100)
        {
            Singleton<InputCore>.Instance.SetInputSite(EInputAbiltySite.Super);
            superSkillButton.SetActive(false);
        }
    }

    /// <summary>
    /// 冷却物品
    /// </summary>
    void CooldownItems()
    {
        // Each slot counts down only while positive. The fill is the remaining time over the full
        // cooldown, with negatives clamped to 0. For example, 2 s left of a 5 s cooldown gives a
        // fill of 0.4.
        if (item_button_01_cooldown_now > 0 )
        {
            item_button_01_cooldown_now -= Time.deltaTime;
            float ratio = (item_button_01_cooldown_now < 0 ? 0 : item_button_01_cooldown_now) / item_button_01_cooldown;
            item_1_cd.fillAmount = ratio;
        }

        if (item_button_02_cooldown_now > 0 )
        {
            item_button_02_cooldown_now -= Time.deltaTime;
            float ratio = (item_button_02_cooldown_now < 0 ? 0 : item_button_02_cooldown_now) / item_button_02_cooldown;
            item_2_cd.fillAmount = ratio;
        }


        if (item_button_03_cooldown_now > 0)
        {
            item_button_03_cooldown_now -= Time.deltaTime;
            float ratio = (item_button_03_cooldown_now < 0 ? 0 : item_button_03_cooldown_now) / item_button_03_cooldown;
            item_3_cd.fillAmount = ratio;
        }
        
        // Press guards re-open once more than itemUseRateTime has passed since the last press,
        // even if no reply has arrived.
        if ((Time.time - item_01_can_use_time) > itemUseRateTime)
        {
            item_01_can_use = true;
            
        }
        if ((Time.time - item_02_can_use_time) > itemUseRateTime)
        {
            item_02_can_use = true;
            
        }
        if ((Time.time - item_03_can_use_time) > itemUseRateTime)
        {
            item_03_can_use = true;
        }

        GamePlayer master = SingletonUnity<GameCore>.Instance.Master;
        // The attack fill comes straight from the fixed skill's cooling ratio.
        attack_cd.fillAmount = master.GetSkill(ESkillType.Fixed).CoolingRatio;
    }
    


    /// <summary>
    /// 更新物品信息
    /// </summary>
    void UpdateItemInfo()
    {
        // Runs every frame. A slot present in the inventory shows its icon and count, and an
        // absent slot hides both the icon and the count background.
        GamePlayer gp = SingletonUnity<GameCore>.Instance.Master;
        Inventory inventory = gp.Component<Inventory>();
        var dic = inventory.ListItem();
        if (dic.ContainsKey(Inventory.ESlot.s1))
        {
            _item_01.gameObject.SetActive(true);
            _itemNum_01_bg.SetActive(true);
            Inventory.Entry entry = dic[Inventory.ESlot.s1];
            _item_01.sprite = SpriteLoader.LoadUISprite("Battle", entry.attribute.iconName);
            _itemNum_01.text = entry.count.ToString();
        }
        else
        {
            _item_01.gameObject.SetActive(false);
            _itemNum_01_bg.SetActive(false);
        }

        if (dic.ContainsKey(Inventory.ESlot.s2))
        {
            _item_02.gameObject.SetActive(true);
            _itemNum_02_bg.SetActive(true);
            Inventory.Entry entry = dic[Inventory.ESlot.s2];
            _item_02.sprite = SpriteLoader.LoadUISprite("Battle", entry.attribute.iconName);
            _itemNum_02.text = entry.count.ToString();
        }
        else
        {
            _item_02.gameObject.SetActive(false);
            _itemNum_02_bg.SetActive(false);
        }

        if (dic.ContainsKey(Inventory.ESlot.s3))
        {
            _item_03.gameObject.SetActive(true);
            _itemNum_03_bg.SetActive(true);
            Inventory.Entry entry = dic[Inventory.ESlot.s3];
            _item_03.sprite = SpriteLoader.LoadUISprite("Battle", entry.attribute.iconName);
            _itemNum_03.text = entry.count.ToString();
        }
        else
        {
            _item_03.gameObject.SetActive(false);
            _itemNum_03_bg.SetActive(false);
        }
    }

    /// <summary>
    /// Each step moves the two tails in opposite directions. Four outward steps of shakeSpeedUp are
    /// followed by eight return steps of half that size, so 4 × 0.01 out is matched by 8 × 0.005
    /// back and the tails return to their start.
    /// </summary>
    void ScoreShake()
    {
        if (isUpShake)
        {
            tail_01.position = new Vector2(tail_01.position.x + shakeSpeedUp, tail_01.position.y);
            tail_02.position = new Vector2(tail_02.position.x - shakeSpeedUp, tail_02.position.y);
            shakeTimes--;
            if (shakeTimes <= 0)
            {
                isUpShake = false;
                shakeTimes = 8;
            }
        }
        else
        {
            tail_01.position = new Vector2(tail_01.position.x - shakeSpeedUp / 2, tail_01.position.y);
            tail_02.position = new Vector2(tail_02.position.x + shakeSpeedUp / 2, tail_02.position.y);
            shakeTimes--;
            if (shakeTimes <= 0)
            {
                isUpShake = true;
                shakeTimes = 4;
            }
        }
    }

    void UpdateCountDown()
    {
        // Seconds left in the match, taken from the rule's game time minus the elapsed frame time.
        var restTime = SingletonUnity<GameRuleCore>.Instance.GameTime - FrameTime.Seconds;
        // In the last 60 seconds the whole seconds are shown. For example, restTime 10.4 gives
        // second 10, which is at or below countdownCount 10, so the shake fires and the count
        // drops to 9. The next trigger then waits for second 9.
        if (restTime <= 60 && restTime >= 0)
        {
            if (!countdownObj.activeSelf)
            {
                countdownObj.SetActive(true);
            }
            int second = (int)Mathf.Floor(restTime);
            if (second <= countdownCount)
            {
                countdownCount--;
                countdownAnimator.SetTrigger("shake");
            }
            countdownTime.text = "即将结束:" + second;
        }
        else if (restTime < 63 && restTime > 50)
        {
            countdownObj.SetActive(true);
            countdownTime.text = "最后1分钟！";
            countdownAnimator.SetTrigger("shake");
        }
        else
        {
            if (countdownObj.activeSelf)
            {
                countdownObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 进入P2环节
    /// </summary>
    void IntoP2()
    {
        SingletonUnity<MusicManager>.Instance.Play("battlebgm_x01_end", 1, 1);
    }
    /// <summary>
    /// 更新进度
    /// </summary>
    void UpdateProgress()
    {
        // The switch to the end-phase music happens once, the first frame less than 62 seconds
        // remain.
        var restTime = SingletonUnity<GameRuleCore>.Instance.GameTime - FrameTime.Seconds;
        if (restTime < 62 && battleP == 0)
        {  IntoP2();
            battleP = 1;
        }
        _txtTm.text  = TimeExtend.GetStringSecond(restTime);
        _txtCampAScore.text = SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.A].Score.ToString();
        _txtCampBScore.text = SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.B].Score.ToString();
        // Each bar's width is its camp's score divided by CheckScore, times 996. For example, 250
        // of 1000 gives 249. A score above CheckScore makes the bar wider than 996.
        float ratioA = (float)SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.A].Score / (float)SingletonUnity<GameRuleCore>.Instance.CheckScore;
        float ratioB = (float)SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.B].Score / (float)SingletonUnity<GameRuleCore>.Instance.CheckScore;
        Vector2 proSize = _campAProcessTrans.sizeDelta;
        proSize.x = ratioA * 996;
        _campAProcessTrans.sizeDelta = proSize;
        proSize = _campBProcessTrans.sizeDelta;
        proSize.x = ratioB * 996;
        _campBProcessTrans.sizeDelta = proSize;
    }

    public Image superSkillImageBg;

    public Animator superAnimator;

    /// <summary>
    /// 更新大招进度
    /// </summary>
    void UpdateSuperSkillProgress()
    {
        // The save icon fills as the rescue cooldown runs out.
        saveImage.fillAmount = 1 - SingletonUnity<GameCore>.Instance.Master.RescureCoolingRatio;

        // The displayed value rises one point at most every 0.05 s, so going from 0 to 100 takes
        // about 5 s, and each step fires the shake. The display only counts upward here. It is
        // lowered only by snapping to the energy level when that level is below 3.
        if (superSkillSliderValue < SingletonUnity<GameCore>.Instance.Master.SuperSkillEnergyLevel && Time.time - curTime > 0.05f)
        {
            superSkillSliderValue++;
            curTime = Time.time;
            superAnimator.SetTrigger("shake");
        }
        else if (SingletonUnity<GameCore>.Instance.Master.SuperSkillEnergyLevel < 3)
        {

            superSkillSliderValue = SingletonUnity<GameCore>.Instance.Master.SuperSkillEnergyLevel;

        }


        superSkillImage.fillAmount = superSkillSliderValue / 100.0f;

        // At 100 the label shows fixed text instead of a percentage and the shake fires every
        // frame.
        if (superSkillSliderValue >= 100)
        {
            superSkillText.text = "爆发";
            superAnimator.SetTrigger("shake");
        }
        else
        {
            superSkillText.text = superSkillSliderValue + "%";
        }

        // The button follows the real energy level, not the displayed value, so it can appear
        // before the slider finishes climbing.
        if (SingletonUnity<GameCore>.Instance.Master.SuperSkillEnergyLevel >= 100)
        {
            superSkillButton.SetActive(true);

        }
        else
        {
            superSkillButton.SetActive(false);
        }
    }
    /// <summary>
    /// 封禁层
    /// </summary>
    void CheckSkillOff()
    {
        // Being turned into a sheep or stunned shows all four disabled overlays at once, and any
        // other state hides them.
        skillIsOff = SingletonUnity<GameCore>.Instance.Master.CheckStatus(EEntityStatus.ChangeToSheep) || SingletonUnity<GameCore>.Instance.Master.CheckStatus(EEntityStatus.Stun);

        if (skillIsOff)
        {
            skillOff_1.SetActive(true);
            skillOff_2.SetActive(true);
            skillOff_S.SetActive(true);
            skillOff_A.SetActive(true);
        }
        else
        {
            skillOff_1.SetActive(false);
            skillOff_2.SetActive(false);
            skillOff_S.SetActive(false);
            skillOff_A.SetActive(false);
        }
    }


    void Update()
    {
        // None of the per-frame updates run before GameCore reports the game started.
        if (!SingletonUnity<GameCore>.Instance.GameStart)
        {
            return;
        }
        UpdateCountDown();
        UpdateProgress(); 
        UpdateItemInfo();
        CooldownItems();
        OnShowBattleList();
        ChangeAlphaKillPlayerInfo();
        DestroyKillPlayerInfo();
        UpdateSuperSkillProgress();
        CheckSkillOff();
        OnPresskeyboard();
    }


    /// <summary>
    /// 按键绑定
    /// </summary>
    void OnPresskeyboard()
    {
        // GetKey is true on every frame a key is held, so these calls repeat while held. Keys 1
        // and 2 use items, 3 the super skill and Space attacks, and the item press guards limit
        // the repeats.
        if (Input.GetKey(KeyCode.Alpha1))
        {
            OnItemButtonPress_01();
        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
            OnItemButtonPress_02();
        }
        if (Input.GetKey(KeyCode.Alpha3))
        {
            OnSuperSkillButtonPress();
        }
        if(Input.GetKey(KeyCode.Space))
        {
            OnAttackButtonpPress();
        }
    }


}
