using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps at most one panel for each EUIType and loads its prefab under this object the first time
/// it is requested. Show closes and destroys every open panel before opening the requested one,
/// while AddShow opens it alongside the others. Both then reorder all panels' sibling positions by
/// Z_deep. Close hides or destroys a panel according to its CloseState.
/// </summary>
public class UIManager : SingletonUnity<UIManager>
{
    private Dictionary<EUIType, UIBase> _uiDic = new Dictionary<EUIType, UIBase>();

	public void CloseAll() {
		// The keys are copied first because Close removes entries from _uiDic, which would break
		// enumeration over the live key collection.
		List<EUIType> tList = new List<EUIType>(_uiDic.Keys);
		for (int i = 0; i < tList.Count; i++) {
			// Forcing Destroy makes sure every panel is removed from the dictionary rather than
			// only hidden.
			_uiDic [tList [i]].CloseState = UICloseType.Destroy;
			Close (tList [i]);
		}
	}

    public void Close(EUIType uiType)
    {
        if (_uiDic.ContainsKey(uiType))
        {
            UIBase ui = _uiDic[uiType];
            ui.OnClose();

            if (ui.CloseState == UICloseType.Hidden)
            {
                ui.gameObject.SetActive(false);
            }
            else if (ui.CloseState == UICloseType.Destroy)
            {
                // The entry is removed so that a later request loads a fresh instance from the
                // prefab.
                _uiDic.Remove(uiType);
				LoaderBase.DestoryObj(ui.gameObject);
            }
            
        }
    }

    public UIBase GetUI(EUIType type)
    {
        if (_uiDic.ContainsKey(type))
        {
            return _uiDic[type];
        }
        return null;
    }

	public void Show(EUIType type)
	{
		CloseAll();
		getUIPanel (type).Init ();	
		Sort();
	}

	public void AddShow(EUIType type) {
		getUIPanel (type).Init ();
		Sort();
	}
	private void Sort() {
		List<UIBase> tSortList = new List<UIBase> (_uiDic.Values);
		tSortList.Sort (
			delegate(UIBase small, UIBase big) {
				// Sorts in ascending order of Z_deep. For example, panels with values 5 and 2 get
				// sibling indices 1 and 0.
				return small.Z_deep - big.Z_deep;
			}
		);
		for (int i = 0; i < tSortList.Count; i++) {
			if (tSortList [i] != null)
				tSortList [i].SetIndex (i);
		}
	}

    /// <summary>
    /// 获取UI面板
    /// </summary>
    private UIBase getUIPanel(EUIType type)
    {
        if (_uiDic.ContainsKey(type))
        {
            return _uiDic[type];
        }

        // The prefab path is the panel folder plus the enum name. On a load failure this logs an
        // error and returns null without caching anything.
        string path = PathManager.UIPanelPath + type.ToString();
        UIBase ui = LoaderBase.CreateObj<UIBase>(path);

        if (ui == null)
        {
            Debug.LogErrorFormat("无法加载UIPrefab : {0}!!!",path);
            return null;
        }

        ui.Type = type;
        ui.UIID = InstanceHelper.Get();
        ui.transform.SetParent(this.transform, false);
        _uiDic.Add(type, ui);

        return ui;
    }


}
