using UnityEngine;

/// <summary>
/// The on-screen stick. With no touch device the arrow keys and WASD stand in for a drag: they
/// are read each frame and their direction goes to InputCore, as a drag would send it; the stick
/// releases when none is down. The direction images are lit by InputCore.
/// </summary>
public class Joystick : MonoBehaviour
{
    public GameObject directionImage_0;
    public GameObject directionImage_1;
    public GameObject directionImage_2;
    public GameObject directionImage_3;

    private bool _isDragging;

    private void Update()
    {
        Vector2 dir = Vector2.zero;
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            dir.x += 1;
        }
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            dir.x -= 1;
        }
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            dir.y += 1;
        }
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            dir.y -= 1;
        }

        if (dir.sqrMagnitude > 0)
        {
            _isDragging = true;
            Singleton<InputCore>.Instance.SetInputDir(dir);
        }
        else if (_isDragging)
        {
            Release();
        }
    }

    /// <summary>
    /// Lets go of the stick. The direction already given stays in InputCore until its next Pack
    /// takes it, so a key that was down for a single frame still moves the player.
    /// </summary>
    public void Release()
    {
        _isDragging = false;
        directionImage_0.SetActive(false);
        directionImage_1.SetActive(false);
        directionImage_2.SetActive(false);
        directionImage_3.SetActive(false);
    }
}
