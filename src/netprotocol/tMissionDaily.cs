/*
 * Carries the daily missions: tMissionDaily wraps a list of tMission. AccountBook.MissionDaily
 * fills that list in ascending id order from the account's sorted map, after resetting the
 * missions on a new day.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// The account's daily missions, one entry per mission id.
  /// </summary>
  [Serializable, ProtoContract(Name = @"tMissionDaily")]
  public class tMissionDaily : IExtensible
  {
    /// <summary>
    /// When filled by AccountBook, the list holds references to the account's own tMission objects.
    /// Changing an entry before sending therefore changes the account too.
    /// </summary>
    private readonly List<netprotocol.tMission> _mission = new List<netprotocol.tMission>();
    private IExtension extensionObject;
    
    [ProtoMember(1, Name=@"mission", DataFormat = DataFormat.Default)]
    public List<netprotocol.tMission> mission
    {
      get { return _mission; }
    }
      
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One daily mission: status 0 unfinished, 1 finished and claimable, 2 claimed.
  /// </summary>
  [Serializable, ProtoContract(Name = @"tMission")]
  public class tMission : IExtensible
  {
    private int _id;
    private int _status;
    private int _progress;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; _hasid = true; }
    }

    private bool _hasid = false;
    public bool Hasid
    {
      get { return _hasid; }
      set { _hasid = value; }
    }
    /// <summary>
    /// Status only moves forward. AccountBook.SetMissionProgress sets 1 once progress reaches the
    /// mission's condition, and ClaimAward sets 2 and pays the award; a new day replaces every
    /// mission with status 0.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; _hasstatus = true; }
    }

    private bool _hasstatus = false;
    public bool Hasstatus
    {
      get { return _hasstatus; }
      set { _hasstatus = value; }
    }
    /// <summary>
    /// Kept as the highest total reported that day. With a condition of 3, reports of 2, then 1,
    /// then 3 leave 2, 2 and 3, and the last turns status to 1. Reports after that are ignored.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"progress", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; _hasprogress = true; }
    }

    private bool _hasprogress = false;
    public bool Hasprogress
    {
      get { return _hasprogress; }
      set { _hasprogress = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
