/*
 * Carries the connection key kconn for the room; its setter also records that the key was set.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Tells the room that this seat's match is over.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_FinishToS")]
  public class Room_FinishToS : IExtensible
  {
    private int _kconn;
    private IExtension extensionObject;
    
    /// <summary>
    /// The field is optional with a default of 0, so a zero key is left off the wire. A reader then
    /// sees 0 both for a key that was never set and for a zero one.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int kconn
    {
      get { return _kconn; }
      set { _kconn = value; _haskconn = true; }
    }

    private bool _haskconn = false;
    public bool Haskconn
    {
      get { return _haskconn; }
      set { _haskconn = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
