/*
 * Holds the active buffs of one entity, each a loaded object carrying a BuffBase component and
 * looked up by the name it reports. Adding a name that is already active only restarts its
 * duration; otherwise a prefab is created from the buff path, bound to the entity, given its
 * duration and entered. Each update ticks every buff and collects those that report completion,
 * then exits, unlists and destroys them after the loop, so the list is not changed while it is
 * being walked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Buff : ComponentBase
{
    List<BuffBase>    _buffList     = new List<BuffBase>();
    List<BuffBase>    _finishedList = new List<BuffBase>();

    /// <summary>
    /// Linear search by Name(); returns the first match, or null when none matches.
    /// </summary>
    BuffBase Find( string name )
    {
        for( int i = 0; i < _buffList.Count; ++ i )
        {
            var buff = _buffList[ i ];
            if( buff.Name() == name )
            {
                return buff;
            }
        }
        return null;
    }

    public void Add(string name, object param)
    {
        var buff = Find( name ) ;
        if( buff )
        {
            buff.Continue();
        }
        else
        {
            // For example, the name "Shield" loads BuffPath + "Buff_Shield".
            var path    = PathManager.BuffPath + string.Format("Buff_{0}", name);
            var obj     = LoaderBase.CreateObj(path);
            buff        = obj.GetComponent<BuffBase>();
            buff.SetInstance(Inst);
            // The frame count is filled from the buff's duration before OnEnter, so the buff
            // starts with its full time.
            buff.Continue();
            buff.OnEnter(param);
            _buffList.Add(buff);
        }
    }

    public bool Remove( string name )
    {
        var buff     = Find( name ) ;
        if( buff )
        {
            // The buff leaves the list before OnExit runs and before its object is destroyed.
            _buffList.Remove(buff);
            buff.OnExit();
            LoaderBase.DestoryObj( buff.gameObject );
            return true;
        }

        return false;
    }

    public void RemoveAll()
    {
        for( int i = 0; i < _buffList.Count; ++ i )
        {
            var buff    = _buffList[i];
            buff.OnExit();
            LoaderBase.DestoryObj( buff.gameObject );
        }

        // The list is cleared only after every buff has exited and been destroyed.
        _buffList.Clear();
    }

    public override void OnUpdate()
    {
        for( int i = 0; i < _buffList.Count; ++ i )
        {
            var buff    = _buffList[i];
            if( buff.OnUpdate() )
            {
                _finishedList.Add( buff );
            }
        }

        for( int i = 0; i < _finishedList.Count; ++ i )
        {
            var buff    = _finishedList[i];
            buff.OnExit();
            _buffList.Remove(buff);
            LoaderBase.DestoryObj( buff.gameObject );
        }

        // Emptied so that finished buffs are not exited and destroyed a second time on the next
        // update.
        _finishedList.Clear();
    }

    public override void OnRender()
    {
        for( int i = 0; i < _buffList.Count; ++ i )
        {
            _buffList[i].OnRender();
        }
    }

    public override string ToString()
    {
        string str    = "\t\tBuff\r\n";
        string buffs  = string.Empty;

        foreach (var buff in _buffList)
        {
            buffs += "\t\t\t" + buff.ToString() + "\r\n";
        }

        return str + buffs;
    }

}
