using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI init startup.
/// </summary>
public class UIInit : MonoBehaviour
{
    /// <summary>
    /// The text init.
    /// </summary>
    [SerializeField]
    private Text _textInit;

    /// <summary>
    /// The drop down.
    /// </summary>
    [SerializeField]
    private Dropdown _dropDown;

    /// <summary>
	/// The version.
	/// </summary>
	[SerializeField]
	private Text version;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Hidden until login starts; OnBtnLoginClick shows it.
        _textInit.gameObject.SetActive(false);
        version.text = "Version:" + Application.version;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // _dropDown.value becomes ServerLstID, so the order of these options must match the server
        // list order. AddOptions appends after any options already in the Dropdown.
        var options = new List<Dropdown.OptionData>();
        options.Add(new Dropdown.OptionData("外网"));
        options.Add(new Dropdown.OptionData("内网"));

        _dropDown.AddOptions(options);
    }

    /// <summary>
    /// Raises the drop down value event.
    /// </summary>
    public void OnDropDownValue()
    {
		SingletonUnity<VelranexCore>.Instance.ServerLstID = _dropDown.value;
    }

    /// <summary>
    /// Raises the button login click event.
    /// </summary>
    public void OnBtnLoginClick()
    {
		// PlayerPrefs returns an empty PID when no AccountPid is stored, and that is passed on as
		// is.
		string PID = PlayerPrefs.GetString ("AccountPid", string.Empty);
        _textInit.gameObject.SetActive(true);
		SingletonUnity<InitCore>.Instance.StartInit(PID);
    }

    public void ClearLocalData()
    {
        GameUtility.ClearLocalSaveData();
    }
}
