using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A speech bubble over a player or a capture point; hidden until it is given a content.
/// </summary>
public class HUDChart : HUDBase
{
    [SerializeField] private Text _content;

    public void SetContent(string content)
    {
        _content.text = content;
        _content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the bubble; the same bar may be given a new content later.
    /// </summary>
    public void Close()
    {
        _content.gameObject.SetActive(false);
    }
}
