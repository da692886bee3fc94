/*
 * Base class for panels held by UIManager. Init caches the RectTransform and activates the object,
 * and Start shows the panel and records its sibling index. OnClose hides or destroys the object
 * according to CloseState. SetIndex keeps the stored index and the transform's real sibling
 * position together.
 */
using UnityEngine;

using System;
/// <summary>
/// UIBase
/// </summary>

public class UIBase : MonoBehaviour 
{
    /// <summary>
    /// UI 关闭 类型
    /// </summary>
    public UICloseType CloseState;

    /// <summary>
    /// UI 显示 类型
    /// </summary>
    public UIOpenType Open_type;

    /// <summary>
    /// UIManager sorts open panels by this value in ascending order and assigns sibling indices in
    /// that order, so panels with a larger value come later and draw on top.
    /// </summary>
    public int Z_deep;

	private int _uiId;
    public int UIID
    {
        get { return _uiId; }
        set { _uiId = value; }
    }

	private int _siblingIndex;
	public int Sliblingindex {
		get {
			return _siblingIndex;
		}
	}

    /// <summary>
    /// UI 矩形
    /// </summary>
    private RectTransform _rectTrans;
    public RectTransform rectTrans
    {
        get { return _rectTrans; }
    }

    /// <summary>
    /// UI Type
    /// </summary>
    private EUIType _type;
    public EUIType Type
    {
        get { return _type; }
        set { _type = value; }
    }


    public virtual void Init()
    {
        _rectTrans = GetComponent<RectTransform>();
        this.gameObject.SetActive(true);
    }

    public virtual void Start()
    {
        OnShow();
		// Needs _rectTrans to be set, either by Init or by the base OnShow that runs just above.
		_siblingIndex = _rectTrans.GetSiblingIndex ();
    }

    /// <summary>
    /// 显示
    /// </summary>                   
    public virtual void OnShow()
    {
        if (_rectTrans == null)
        {
            _rectTrans = GetComponent<RectTransform>();
        }
	}

    /// <summary>
    /// 关闭
    /// </summary>
    public virtual void OnClose()
    {
        if (CloseState == UICloseType.Hidden)
        {
            this.gameObject.SetActive(false);
        }
        else if (CloseState == UICloseType.Destroy)
        {
            Remove();
        }
    }

    public virtual void Remove()
    {
        LoaderBase.DestoryObj(this.gameObject);
    }
	public void SetIndex(int index) {
		_siblingIndex = index;
		// Uses the cached _rectTrans, so this must run only after Init or OnShow has filled it.
		this._rectTrans.SetSiblingIndex (index);
	}
}
