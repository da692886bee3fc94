using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI login.
/// </summary>
public class UILogin : UIBase
{   
    /// <summary>
    /// The input.
    /// </summary>
    [SerializeField]
    private InputField _input;

    /// <summary>
    /// The name of the user.
    /// </summary>
    string userName;

    public InputField _input_role_speed;
	public InputField _input_fps;
	public InputField _input_360;


	public string fpsSetting;
	public string speedSetting;
	public string split360;


    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start()
    {
        // OnShow is empty here, so _rectTrans comes only from Init. base.Start reads the sibling
        // index from it, so Init must run first, as UIManager does.
        base.Start();
		_input_fps.text = fpsSetting;
		_input_role_speed.text = speedSetting;
		_input_360.text = split360;
    }

	/// <summary>
	/// 显示
	/// </summary>
	public override void OnShow ()
	{
		
	}


    /// <summary>
    /// Raises the input value event.
    /// </summary>
    public void OnInputValue()
    {
        userName = _input.text;
    }

    /// <summary>
    /// Raises the button login click event.
    /// </summary>
    public void OnBtnLoginClick()
    {
        userName = _input.text;
		// A setting left empty or not a number keeps the prefab's value.
		int fps, split; float speed;
		// fpsSetting, speedSetting and split360 must hold valid numbers, since the fallback uses
		// Parse, which throws otherwise. The settings apply before the name check, so they take
		// effect even when login stops.
		GameRuleCore.SetFPSAndSpeed (int.TryParse(_input_fps.text, out fps) ? fps : int.Parse(fpsSetting),
			float.TryParse(_input_role_speed.text, out speed) ? speed : float.Parse(speedSetting),
			int.TryParse(_input_360.text, out split) ? split : int.Parse(split360));
        if (string.IsNullOrEmpty(userName))
        {
            SingletonUnity<PromptCore>.Instance.ShowTempTip("您还没有给自己取名字哦！");
            return;
        }

        SingletonUnity<LoginCore>.Instance.RequirNikeName(userName);
    }
}
