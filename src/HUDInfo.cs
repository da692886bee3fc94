using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name over a player's head, coloured by the player's camp.
/// </summary>
public class HUDInfo : HUDBase
{
    [SerializeField] private Text _name;

    /// <summary>
    /// The camp is given once, when the bar is made; later calls (buff countdowns, the nickname
    /// again) change the text and keep the colour.
    /// </summary>
    public void SetName(string name, EGameCamp camp = EGameCamp.None)
    {
        _name.text = name;
        if (camp == EGameCamp.A)
        {
            _name.color = SetColor(255, 72, 113);
        }
        else if (camp == EGameCamp.B)
        {
            _name.color = SetColor(72, 160, 255);
        }
    }

    /// <summary>
    /// A colour from 0-255 channels.
    /// </summary>
    public static Color SetColor(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}
