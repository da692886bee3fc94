using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Asks the look-up (touchdog) server where the game server is. username is the pid kept on
  /// this device (PlayerPrefs "AccountPid"), empty on a first start.
  /// </summary>
  [Serializable, ProtoContract(Name = @"TouchDogHeadToS")]
  public class TouchDogHeadToS : IExtensible
  {
    private string _username = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"username", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; _hasusername = true; }
    }

    private bool _hasusername = false;
    public bool Hasusername
    {
      get { return _hasusername; }
      set { _hasusername = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
