/*
 * Capturable map point that tracks capture progress, camp visuals and level, and builds or removes
 * walkway links to other points. A capture runs StartOccupying, then repeated Occupying calls that
 * add ticks to a signed HUD bar, then EndOccupying, and Occupyed switches camp and raises the
 * level. LinkWays queues walkways per target pair and adds them one at a time through linkWay.
 * Each endpoint records every walkway in its own _curLinkedWay entry, keyed by the shared
 * LinkedPair. DisLinkWays reads those records back and removes walkways and score in reverse
 * order. Sub points take their capture progress from their master point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OccupyPoint : MapGrid
{
    public enum PointType
    {
        MainPoint,
        SubPoint
    }

    public enum Status
    {
        None,
        Occupying,
        Occupyed
    }

    /// <summary>
    /// One point's record of a link: the walkways in the order they were added, the offset taken
    /// from the first walkway, and whether the link has finished building.
    /// </summary>
    public class LinkedData
    {
        public List<WalkWay> LinkWays = new List<WalkWay>();
        public Vector2 Offset;
        public bool PersistentLink;
    }

    /// <summary>
    /// LinkedPair does not override Equals, so dictionary lookups match by reference. A new pair
    /// made from the same two points is a different key.
    /// </summary>
    public class LinkedPair
    {
        public OccupyPoint PointA;
        public OccupyPoint PointB;

        public LinkedPair(OccupyPoint pointA, OccupyPoint pointB)
        {
            PointA = pointA;
            PointB = pointB;
        }
    }

    public class LinkingWayData
    {
        public EGameCamp Camp;
        public Queue<WalkWay> LinkWays = new Queue<WalkWay>();
        public LinkedPair Pair;
        public Vector2 Offset;
    }

    /// <summary>
    /// Unlink job whose walkways are queued newest first.
    /// </summary>
    public class DisLinkingWayData
    {
        public EGameCamp Camp;
        public Queue<WalkWay> DisLinkWays = new Queue<WalkWay>();
        public LinkedPair Pair;
        public Vector2 Offset;
    }

    [SerializeField]
    private string _occupyName = "据点";
    [SerializeField]
    private float _boundRadius;
    [SerializeField]
    private PointType _type;
    [SerializeField]
    private OccupyPoint _masterPoint;
    [SerializeField]
    private List<OccupyPoint> _subPointLst = new List<OccupyPoint>();
    [SerializeField]
    private List<string> _pool;
    [SerializeField]
    private List<float> _weight;
    [SerializeField]
    private GameObject _occupyloop_A;
    [SerializeField]
    private GameObject _occupyloop_B;
    /// <summary>
    /// Capture time per level, indexed by _curLevel. It needs at least _maxLevel entries, since the
    /// level is capped at _maxLevel - 1.
    /// </summary>
    [SerializeField]
    private int[] _occupyTimeOfLevels;
    [SerializeField]
    private int _maxLevel;

    private SpriteRenderer _campMark;
    private Animate _fx_occupyRange;
    private Animate _haloCampA;
    private Animate _haloCampB;
    private GameObject _occupyTrail;
    private HUDOccupy _occupyBar;
    private HUDChart _chartBar;
    private Action _dislinkCmpltCallback;
    private Action _linkCmpltCallback;
    private List<LinkingWayData> _needLinkWays = new List<LinkingWayData>();
    private List<DisLinkingWayData> _needDisLinkWays = new List<DisLinkingWayData>();
    /// <summary>
    /// Links this point takes part in, as either PointA or PointB, each holding this point's own
    /// walkway list.
    /// </summary>
    private Dictionary<LinkedPair, LinkedData> _curLinkedWay = new Dictionary<LinkedPair, LinkedData>();
    private Status _curStatus;
    private int _occupyElapsedTick;
    /// <summary>
    /// Accumulated capture ticks, always added as a positive amount. Only the bar display is
    /// negated for camp B.
    /// </summary>
    private int _occupyCurTick;
    private int _curLevel;
    private List<DisLinkingWayData> _curDisLinkDatas = new List<DisLinkingWayData>();



    public float BoundRadius
    {
        get { return _boundRadius; }
    }
    public PointType Type
    {
        get { return _type; }
    }
    public string OccupyName
    {
        get { return _occupyName; }
    }
    public Status CurStatus
    {
        get { return _curStatus; }
    }
    public int CurLevel
    {
        get { return _curLevel; }
    }
    public int MaxLevel
    {
        get { return _maxLevel; }
    }
    public List<OccupyPoint> SubPointLst
    {
        get { return _subPointLst; }
    }
    public int OccupyElapsedTick
    {
        get { return _occupyElapsedTick; }
    }
    public int OccupyCurTick
    {
        get
        {
            // Sub points delegate to their master, so every sub point needs _masterPoint set.
            if (_type == PointType.MainPoint)
                return _occupyCurTick;
            return _masterPoint.OccupyCurTick;
        }
    }
    public HUDChart ChartBar
    {
        get { return _chartBar; }
    }


    public override void Awake()
    {
        base.Awake();
        // Replaces the renderer that MapGrid.Awake cached with the one on child index 1, so the
        // prefab needs at least two children. ChangeCamp swaps sprites on this child.
        _sprRender = transform.GetChild(1).GetComponent<SpriteRenderer>();

        _chartBar = GameObject.Instantiate<HUDChart>(Resources.Load<HUDChart>(PathManager.HUDPath + "HUDChart"));
        _chartBar.Target = this.transform;
        SingletonUnity<HUDCore>.Instance.AddHUD(_chartBar);

        _haloCampA = Singleton<ParticleManager>.Instance.LoadSpineFx("fx_haloCampA");
        _haloCampB = Singleton<ParticleManager>.Instance.LoadSpineFx("fx_haloCampB");
        _haloCampA.transform.SetParent(this.transform, false);
        _haloCampB.transform.SetParent(this.transform, false);
        _haloCampA.transform.localPosition = new Vector3(0f, -0.183f, 0f);
        _haloCampB.transform.localPosition = new Vector3(0f, -0.183f, 0f);

        _curLevel = 0;
    }


    public override void ChangeCamp(EGameCamp camp)
    {
        base.ChangeCamp(camp);

        // Stays empty for any camp other than A or B, and an empty name later removes the camp
        // mark.
        string flameSprName = string.Empty;
        // Each camp change hides both halos and both loops first, so only the new camp's visuals
        // end up on.
        _haloCampB.SetVisible(false);
        _haloCampA.SetVisible(false);
        _occupyloop_A.SetActive(false);
        _occupyloop_B.SetActive(false);



        if (camp == EGameCamp.A)
        {

            // The level is zero-based but sprite names start at 1, so level 0 loads
            // cut_scene_occupation_A_1.
            string icon = string.Format("cut_scene_occupation_A_{0}", _curLevel + 1);
            _sprRender.sprite = SpriteLoader.LoadSceneSprite("OccupyPoint", icon);

            flameSprName = "A";
            if (_type != PointType.SubPoint)
            {
                _haloCampA.SetVisible(true);
                // Main points play the capture animation once and hide the halo after one second.
                // Sub points skip the halo and only turn on the loop.
                _haloCampA.Play("zhanling", false);

                LeanTween.delayedCall(1f, () =>
                {
                    _haloCampA.SetVisible(false);
                });
                _haloCampA.SetTimeScale(1f);
            }
            _occupyloop_A.SetActive(true);


        }
        else if (camp == EGameCamp.B)
        {

            string icon = string.Format("cut_scene_occupation_B_{0}", _curLevel + 1);
            _sprRender.sprite = SpriteLoader.LoadSceneSprite("OccupyPoint", icon);

            flameSprName = "B";
            if (_type != PointType.SubPoint)
            {
                _haloCampB.SetVisible(true);
                _haloCampB.Play("zhanling", false);

                LeanTween.delayedCall(1f, () =>
                {
                    _haloCampB.SetVisible(false);
                });
                _haloCampB.SetTimeScale(1f);
            }

            _occupyloop_B.SetActive(true);
        }
        Singleton<ParticleManager>.Instance.PlayParticleFx("fx_stars", 0.5f, Vector2.zero, transform);


        // For each sub point, a trail starts one unit above this point, moves to the sub point
        // over 0.45 seconds and is destroyed on arrival. Any camp other than A gets the blue tint.
        for (int i = 0; i < SubPointLst.Count; i++)
        {
            GameObject tailoParent = LoaderBase.CreateObj(PathManager.ParticleFxPath + "fx_occupytrail");
            tailoParent.GetComponent<TrailRenderer>().startColor = camp == EGameCamp.A ? Color.red : Color.blue;
            tailoParent.transform.position = _trans.position + new Vector3(0f, 1f, 0f);
            LeanTween.move(tailoParent, SubPointLst[i].transform.position, 0.45f).setOnComplete(() =>
            {
                LoaderBase.DestoryObj(tailoParent, -1f);
            });
        }


        if (!string.IsNullOrEmpty(flameSprName))
        {
            // The camp mark is created on first need and reused on later changes.
            if (_campMark == null)
            {
                _campMark = LoaderBase.CreateObj<SpriteRenderer>(PathManager.ScenePath + "WalkWayCampMark");
                _campMark.transform.SetParent(this.transform, false);
            }
            _campMark.sprite = SpriteLoader.LoadSceneSprite("WalkWay", string.Format("cut_scene_zhuanmian_{0}", flameSprName));
        }
        else
        {
            if (_campMark != null)
            {
                LoaderBase.DestoryObj(_campMark.gameObject, -1f);
                _campMark = null;
            }
        }


    }


    public void SetHidden(GameObject obj)
    {
        obj.SetActive(false);
    }

    public override void Destory()
    {
        base.Destory();
        if (_fx_occupyRange != null)
            _fx_occupyRange.Destroy();
        _haloCampA.Destroy();
        _haloCampB.Destroy();
    }

    /// <summary>
    /// 是否是小据点
    /// </summary>
    /// <returns></returns>
    public bool isSubPoint()
    {
        return _type == PointType.SubPoint;
    }

    public void StartOccupying()
    {
        _curStatus = Status.Occupying;
        // Reads the duration for the current level, so _curLevel must be a valid index into
        // _occupyTimeOfLevels.
        _occupyElapsedTick = FrameTime.ToTick(_occupyTimeOfLevels[_curLevel]);

        // A new HUDOccupy is created for each attempt, and EndOccupying removes it from HUDCore.
        _occupyBar = GameObject.Instantiate<HUDOccupy>(Resources.Load<HUDOccupy>(PathManager.HUDPath + "HUDOccupy"));
        _occupyBar.Target = this.transform;
        SingletonUnity<HUDCore>.Instance.AddHUD(_occupyBar);
        _occupyBar.Init(_occupyElapsedTick);
        // The bar spans the full duration and starts at the midpoint. For example, 301 ticks gives
        // a starting value of 150 through integer division.
        _occupyBar.SetCurValue(_occupyElapsedTick / 2);

        _occupyCurTick = 0;

        if (_type != PointType.SubPoint)
        {
            // The sign of the duration picks which halo plays its looping pre-capture animation.
            if (_occupyElapsedTick < 0)
            {
                _haloCampA.SetVisible(true);
                _haloCampA.Play("zhanling_before", true);
            }
            else
            {
                _haloCampB.SetVisible(true);
                _haloCampB.Play("zhanling_before", true);
            }
        }
        else
        {
            _occupyBar.gameObject.SetActive(false);
        }

    }

    public void Enquire(bool active)
    {
        if (active)
        {
            // Turning this on twice keeps a single effect, because playFxOccupyRange checks for an
            // existing one.
            playFxOccupyRange();
        }
        else
        {
            endFxOccupyRange();
        }
    }

    public void Occupying(EGameCamp camp, int palyerCount)
    {

        // Ticks per logic frame. If ToTick(1f) returned 1000 and LFPS were 20, a call with 3
        // players would add (int)(50 * 3) = 150 ticks.
        float ticksPerFrame = (float)FrameTime.ToTick(1f) / FrameTime.LFPS;

        _occupyCurTick += (int)(ticksPerFrame * palyerCount);
        // Camp B shows the value as negative and camp A as positive. Any other camp still adds
        // ticks but leaves the bar as it was.
        if (camp == EGameCamp.B)
        {
            _occupyBar.SetCurValue(-_occupyCurTick);
        }
        else if (camp == EGameCamp.A)
        {
            _occupyBar.SetCurValue(_occupyCurTick);
        }
    }

    public void EndOccupying()
    {
        _curStatus = Status.None;
        SingletonUnity<HUDCore>.Instance.RemoveHUD(_occupyBar);
        _haloCampA.SetVisible(false);
        _haloCampB.SetVisible(false);
    }

    public void Occupyed(EGameCamp camp)
    {
        _curStatus = Status.Occupyed;
        ChangeCamp(camp);
        // The level rises after ChangeCamp, so the new sprite still shows the previous level. The
        // level stops at _maxLevel - 1; with _maxLevel 3, level 2 stays 2.
        _curLevel = Mathf.Min(_curLevel + 1, _maxLevel - 1);
    }

    public void LinkWays(OccupyPoint[] toPoints, List<WalkWay>[] linkWays, EGameCamp camp, Vector2[] occupyoffsets, Action cmpltCallback = null)
    {
        // Each call replaces the previous completion callback and drops any jobs left from an
        // earlier call.
        _linkCmpltCallback = cmpltCallback;

        _needLinkWays.Clear();

        // toPoints, linkWays and occupyoffsets are parallel arrays read by the same index. For a
        // null target, the matching walkways and offset are ignored.
        for (int i = 0; i < toPoints.Length; i++)
        {

            if (toPoints[i] != null)
            {
                LinkingWayData linkingData = new LinkingWayData();
                linkingData.Pair = new LinkedPair(this, toPoints[i]);
                linkingData.Offset = occupyoffsets[i];
                linkingData.Camp = camp;

                for (int index = 0; index < linkWays[i].Count; index++)
                {
                    WalkWay way = linkWays[i][index];
                    linkingData.LinkWays.Enqueue(way);
                }
                _needLinkWays.Add(linkingData);
            }

        }

        // With no valid target the callback fires at once. Otherwise every job starts here, and
        // the callback waits until the last job leaves _needLinkWays.
        if (_needLinkWays.Count > 0)
        {
            for (int i = 0; i < _needLinkWays.Count; i++)
            {
                linkWay(_needLinkWays[i]);
            }
        }
        else
        {
            linkWaysEnd();
        }
    }

    public bool IsLinking()
    {
        return _needLinkWays.Count > 0;
    }

    /// <summary>
    /// Links one walkway per call and passes itself to AddCamp with the same job. If the target has
    /// changed camp, the job ends and the pair is unlinked instead. An empty queue marks the pair
    /// persistent and finishes the job.
    /// </summary>
    void linkWay(object rawData)
    {
        LinkingWayData linkingData = (LinkingWayData)rawData;

        // The pull-back goes through DisLinkWays for this pair only and runs with no completion
        // callback.
        if (linkingData.Pair.PointB.GameCamp != linkingData.Camp)
        {
            _needLinkWays.Remove(linkingData);
            DisLinkWays(linkingData.Camp, linkingData.Pair);
            linkWaysEnd();
            return;
        }

        if (linkingData.LinkWays.Count > 0)
        {
            WalkWay way = linkingData.LinkWays.Dequeue();
            // Both endpoints record the walkway before AddCamp, so an unlink from either side can
            // find it. Each linked walkway adds one score for the camp.
            linkingData.Pair.PointA.AddPairedWalkWay(linkingData.Pair, linkingData.Offset, way);
            linkingData.Pair.PointB.AddPairedWalkWay(linkingData.Pair, linkingData.Offset, way);
            SingletonUnity<GameRuleCore>.Instance.AddScore(linkingData.Camp);
            way.AddCamp(linkingData.Camp, linkingData.Offset, linkWay, linkingData);
        }
        else
        {
            _needLinkWays.Remove(linkingData);
            // Marking both sides persistent lets a DisLinkWays call with no pair given remove this
            // link.
            linkingData.Pair.PointA.SetPersistentLink(linkingData.Pair);
            linkingData.Pair.PointB.SetPersistentLink(linkingData.Pair);

            if (_needLinkWays.Count == 0)
            {
                linkWaysEnd();
            }
        }
    }

    void linkWaysEnd()
    {
        // Fires only when no link job remains, so with several targets it runs after the last one
        // finishes.
        if (_needLinkWays.Count == 0)
        {
            if (_linkCmpltCallback != null)
                _linkCmpltCallback();
        }
    }

    /// <summary>
    /// 断开路径
    /// </summary>
    /// <param name="camp">Camp.</param>
    /// <param name="disLinkPair">Dis link pair, if null then dis all pair.</param>
    /// <param name="cmpltCallback">Cmplt callback.</param>
    public void DisLinkWays(EGameCamp camp, LinkedPair disLinkPair = null, Action cmpltCallback = null)
    {
        _dislinkCmpltCallback = cmpltCallback;
        _needDisLinkWays.Clear();


        // Keys and values are copied in the dictionary's shared enumeration order, so index i
        // pairs each key with its value. Pairs are removed from the dictionary later, in
        // disLinkWay.
        List<LinkedPair> pairKeys = new List<LinkedPair>(_curLinkedWay.Keys);
        List<LinkedData> linkDatas = new List<LinkedData>(_curLinkedWay.Values);
        for (int i = 0; i < pairKeys.Count; i++)
        {
            var pair = pairKeys[i];
            var linkData = linkDatas[i];

            // With no pair given, only links that finished building are removed. With a pair
            // given, that pair is removed even if it is still building.
            if ((disLinkPair == null && linkData.PersistentLink) || (disLinkPair != null && disLinkPair == pair))
            {
                DisLinkingWayData disLinkData = new DisLinkingWayData();
                // Walkways are queued newest first, so removal runs in the reverse of the linking
                // order.
                for (int index = linkData.LinkWays.Count - 1; index >= 0; index--)
                {
                    disLinkData.DisLinkWays.Enqueue(linkData.LinkWays[index]);
                }
                disLinkData.Pair = pair;
                disLinkData.Camp = camp;
                disLinkData.Offset = linkData.Offset;
                _needDisLinkWays.Add(disLinkData);
            }
        }

        if (_needDisLinkWays.Count > 0)
        {
            for (int i = 0; i < _needDisLinkWays.Count; i++)
            {
                // Each job is emptied completely inside this call, so the callback below runs
                // right after all removals, in both branches.
                disLinkWay(_needDisLinkWays[i]);
            }
            disLinkWayEnd();
        }
        else
        {
            disLinkWayEnd();
        }
    }

    void disLinkWay(object rawData)
    {
        DisLinkingWayData disLinkData = (DisLinkingWayData)rawData;

        while (disLinkData.DisLinkWays.Count > 0)
        {
            WalkWay way = disLinkData.DisLinkWays.Dequeue();

            // Subtracts one score per walkway, matching the one score added per walkway when it
            // was linked.
            SingletonUnity<GameRuleCore>.Instance.SubtractScore(disLinkData.Camp);
            way.RemoveCamp(disLinkData.Camp, disLinkData.Offset, null, disLinkData);
            disLinkData.Pair.PointA.RemovePairedWalkWay(disLinkData.Pair, way);
            disLinkData.Pair.PointB.RemovePairedWalkWay(disLinkData.Pair, way);
        }
        // RemovePairedWalkWay above reads the map directly, so the pair has to stay on both
        // endpoints until it is dropped here.
        disLinkData.Pair.PointA.RemovePair(disLinkData.Pair);
        disLinkData.Pair.PointB.RemovePair(disLinkData.Pair);


    }

    private void disLinkWayEnd()
    {
        if (_dislinkCmpltCallback != null)
            _dislinkCmpltCallback();
    }

    public Item DropItem()
    {
        return ItemSpawner.Drop(_pool, _weight);
    }

    public void AddPairedWalkWay(LinkedPair pair, Vector2 offset, WalkWay walkWay)
    {
        // The offset comes from the first walkway added for a pair, and later offsets for that
        // pair are ignored.
        if (!_curLinkedWay.ContainsKey(pair))
        {
            LinkedData linkedData = new LinkedData();
            linkedData.Offset = offset;
			linkedData.LinkWays = new List<WalkWay>();
            _curLinkedWay.Add(pair, linkedData);
        }
        _curLinkedWay[pair].LinkWays.Add(walkWay);
    }

    public void RemovePairedWalkWay(LinkedPair pair, WalkWay walkWay)
    {
        // Reads the map directly, so an unknown pair throws KeyNotFoundException.
        _curLinkedWay[pair].LinkWays.Remove(walkWay);
    }

    public void RemovePair(LinkedPair pair)
    {
        _curLinkedWay.Remove(pair);
    }

    void stopLink()
    {

    }

    public void SetPersistentLink(LinkedPair pair)
    {
        // Needs the pair to have been added here by AddPairedWalkWay first, or the lookup throws.
        _curLinkedWay[pair].PersistentLink = true;
    }


    void playFxOccupyRange()
    {
        if (_fx_occupyRange == null)
        {
            _fx_occupyRange = Singleton<ParticleManager>.Instance.PlaySpineFx("fx_occupyRange", "fanwei", -1f, Vector2.zero, _trans, true);
        }
    }

    void endFxOccupyRange()
    {
        if (_fx_occupyRange != null)
        {
            LoaderBase.DestoryObj(_fx_occupyRange.gameObject, -1f);
        }
        // Cleared either way, so the next playFxOccupyRange creates a new effect.
        _fx_occupyRange = null;
    }
}
