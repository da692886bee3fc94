using UnityEngine;

/// <summary>
/// The main menu's received-message area.
/// </summary>
public class UIRecieveMsg : MonoBehaviour
{
}
