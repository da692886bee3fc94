/*
 * Keeps HUD elements parented under this object and tracked in a list, so CleanHUD can destroy
 * them all at once through LoaderBase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDCore : SingletonUnity<HUDCore>
{
    List<HUDBase> _hudLst = new List<HUDBase>();

    public void AddHUD(HUDBase hud)
    {
        GameUtility.SetParentAndRestTransform(hud.transform, transform);            
        _hudLst.Add(hud);
    }

    public void RemoveHUD(HUDBase hud)
    {
        _hudLst.Remove(hud);

        if (hud != null)
        {            
            LoaderBase.DestoryObj(hud.gameObject, -1f);
        }            
    }

    public void CleanHUD()
    {
        // HUDs already taken out by RemoveHUD are not touched again here.
        for (int i = 0; i < _hudLst.Count; ++i)
        {
            LoaderBase.DestoryObj(_hudLst[i].gameObject, -1f);
        }

        _hudLst.Clear();
    }    
}
