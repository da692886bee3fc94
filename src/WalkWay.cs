/*
 * Map cell that two camps can claim along two directions, horizontal and vertical. AddCamp and
 * RemoveCamp set the owner for the direction implied by an offset, recompute the cell's overall
 * camp at once and start a timed process. UpdateLogic counts that process up tick by tick; when it
 * ends, the camp mark sprite is refreshed and the queued callbacks run. HasAnimProcess reports
 * whether either process is still pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WalkWay : MapGrid
{
    public enum OccupyDir
    {
        Horizontal,
        Vertical,
    }

    AnimInfo _curAddCampAnimProcess;
    AnimInfo _curRemoveCampAnimProcess;
    Action<object> _addCampCallback;
    object _addCampCallbackUserData;
    Action<object> _removeCampCallback;
    object _removeCampCallbackUserData;
    /// <summary>
    /// Owner per direction, read and written through the OccupyDir indexer; Awake fills it before
    /// any use.
    /// </summary>
    List<EGameCamp> _owners = new List<EGameCamp>();
    /// <summary>
    /// Created when first needed and destroyed when the cell's camp returns to None.
    /// </summary>
    SpriteRenderer _campMark;

    public WalkWay() {}

    public override void Awake()
    {
        for (OccupyDir i = OccupyDir.Horizontal; i <= OccupyDir.Vertical; i++)
        {
            _owners.Add(EGameCamp.None);
            _owners.Add(EGameCamp.None);
        }
    }

    public EGameCamp this[OccupyDir dir]
    {
        set
        {
            _owners[(int)dir] = value;
        }
        get
        {
            return _owners[(int)dir];
        }
    }

    public override void ChangeCamp(EGameCamp camp)
    {
        base.ChangeCamp(camp);
    }

    public bool HasAnimProcess()
    {
        return _curAddCampAnimProcess != null || _curRemoveCampAnimProcess != null;
    }

    /// <summary>
    /// Callbacks pile up across calls until the process ends, but only the latest userData is kept,
    /// and it is passed to all of them.
    /// </summary>
    public void AddCamp(EGameCamp camp, Vector2 occupyOffset, Action<object> callback, object userData = null)
    {
        OccupyDir dir = getDir(occupyOffset);
        // The overall camp changes right here; the mark sprite changes only when the process ends.
        this[dir] = camp;
        changeCampStatus();

        _addCampCallback += callback;
        _addCampCallbackUserData = userData;
        {
            string swfAnimName = string.Empty;
            AnimInfo animInfo = new AnimInfo();
            // The effect depends on the recomputed camp, not on the camp argument, so a cell left
            // in None plays nothing and finishes at once.
            switch (_gameCamp)
            {
                case EGameCamp.A:
                    {
                        swfAnimName = "zhuanmian_1";
                        break;
                    }
                case EGameCamp.B:
                    {
                        swfAnimName = "zhuanmian_2";
                        break;
                    }
                case EGameCamp.AB:
                    {
                        // For AB, the effect variant depends on which camp holds the vertical
                        // direction.
                        if (this[OccupyDir.Vertical] == EGameCamp.A)
                        {
                            swfAnimName = "zhuanmian_3";
                        }
                        else
                        {
                            swfAnimName = "zhuanmian_4";
                        }
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(swfAnimName))
            {
                Singleton<ParticleManager>.Instance.PlaySpriteFx(swfAnimName, 0.767f, new Vector3(0f, 0f, 0f), this.transform, true);
                animInfo.CurTick = FrameTime.Tick;
                // The target is 0.15 seconds' worth of logic ticks ahead, and UpdateLogic counts
                // up to it.
                animInfo.TargetTick = FrameTime.NextTick(0.15f);
                _curAddCampAnimProcess = animInfo;
            }
            else
            {
                // With no animation, the callbacks run synchronously inside AddCamp.
                addCampEnd();
            }
        }
    }

    public void RemoveCamp(EGameCamp camp, Vector2 occupyOffset, Action<object> callback, object userData = null)
    {
        OccupyDir dir = getDir(occupyOffset);
        // Clears only the direction implied by the offset, whichever camp held it.
        this[dir] = EGameCamp.None;
        changeCampStatus();

        _removeCampCallback += callback;
        _removeCampCallbackUserData = userData;

        {
            AnimInfo animInfo = new AnimInfo();

            animInfo.CurTick = FrameTime.Tick;
            // Removal waits 0.5 seconds' worth of ticks and plays no effect.
            animInfo.TargetTick = FrameTime.NextTick(0.5f);

            _curRemoveCampAnimProcess = animInfo;
        }
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        if (_curAddCampAnimProcess != null)
        {
            // Each logic update advances the tick by one, and completion fires on the first update
            // where CurTick has reached TargetTick.
            if (_curAddCampAnimProcess.CurTick < _curAddCampAnimProcess.TargetTick)
            {
                _curAddCampAnimProcess.CurTick++;
            }
            else
            {
                addCampEnd();
            }
        }

        if (_curRemoveCampAnimProcess != null)
        {
            if (_curRemoveCampAnimProcess.CurTick < _curRemoveCampAnimProcess.TargetTick)
            {
                _curRemoveCampAnimProcess.CurTick++;
            }
            else
            {
                removeCampEnd();
            }
        }
    }

    public override void UpdateRender()
    {
        base.UpdateRender();
    }

    private void changeCampStatus()
    {
        // If both directions are owned, matching owners give that camp and mixed owners give AB
        // (for example, horizontal A and vertical B). If only one is owned, that owner's camp is
        // used; if neither is owned, the camp becomes None.
        if (this[OccupyDir.Horizontal] != EGameCamp.None && this[OccupyDir.Vertical] != EGameCamp.None)
        {
            if (this[OccupyDir.Horizontal] == EGameCamp.A && this[OccupyDir.Vertical] == EGameCamp.A)
            {
                this.ChangeCamp(EGameCamp.A);
            }
            else if (this[OccupyDir.Horizontal] == EGameCamp.B && this[OccupyDir.Vertical] == EGameCamp.B)
            {
                this.ChangeCamp(EGameCamp.B);
            }
            else
            {
                this.ChangeCamp(EGameCamp.AB);
            }
        }
        else
        {
            if (this[OccupyDir.Horizontal] == EGameCamp.A || this[OccupyDir.Vertical] == EGameCamp.A)
            {
                this.ChangeCamp(EGameCamp.A);
            }
            else if (this[OccupyDir.Horizontal] == EGameCamp.B || this[OccupyDir.Vertical] == EGameCamp.B)
            {
                this.ChangeCamp(EGameCamp.B);
            }
            else
            {
                this.ChangeCamp(EGameCamp.None);
            }
        }
        // The sound plays on every call, even when the overall camp did not change.
        SingletonUnity<SoundManager>.Instance.PlaySound("Landchange", transform.position);
    }

    private OccupyDir getDir(Vector2 offset)
    {
        // Only exact left or right vectors count as horizontal; any other offset, including zero
        // or a diagonal, is treated as vertical.
        if (offset == Vector2.left || offset == Vector2.right)
        {
            return OccupyDir.Horizontal;
        }
        else
        {
            return OccupyDir.Vertical;
        }
    }

    private void addCampEnd()
    {
        // Cleared first, so HasAnimProcess no longer reports this process while the callbacks run.
        _curAddCampAnimProcess = null;
        changeCampEnd();
        // Cleared before invoking too, so a callback added during the invocation waits for its
        // own animation.
        Action<object> callback = _addCampCallback;
        _addCampCallback = null;
        if (callback != null)
        {
            callback(_addCampCallbackUserData);
        }
    }

    private void removeCampEnd()
    {
        _curRemoveCampAnimProcess = null;
        changeCampEnd();
        // Every callback queued since the last removal receives the userData from the latest
        // RemoveCamp call.
        if (_removeCampCallback != null)
        {
            _removeCampCallback(_removeCampCallbackUserData);
        }
        _removeCampCallback = null;
    }

    private void changeCampEnd()
    {
        string spriteName = string.Empty;
        switch (_gameCamp)
        {
            case EGameCamp.A:
                spriteName = "A";
                break;
            case EGameCamp.B:
                spriteName = "B";
                break;
            case EGameCamp.AB:
                // The mixed-camp sprite name encodes which camp holds the vertical direction.
                if (this[OccupyDir.Vertical] == EGameCamp.A)
                {
                    spriteName = "BA";
                }
                else
                {
                    spriteName = "AB";
                }
                break;
            case EGameCamp.None:
                break;
        }

        if (!string.IsNullOrEmpty(spriteName))
        {
            if (_campMark == null)
            {
                _campMark = LoaderBase.CreateObj<SpriteRenderer>(PathManager.ScenePath + "WalkWayCampMark");
                // Parented at the cell's origin, so the mark moves with the cell.
                _campMark.transform.SetParent(this.transform);
                _campMark.transform.localPosition = Vector3.zero;
            }
            _campMark.sprite = SpriteLoader.LoadSceneSprite("WalkWay", string.Format("cut_scene_zhuanmian_{0}", spriteName));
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
}
