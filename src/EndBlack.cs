/*
 * Scene singleton that shows or hides its black GameObject through OnShow and OnClose.
 */
using UnityEngine;

public class EndBlack : SingletonUnity<EndBlack>
{
    public GameObject black;



    public void OnShow()
    {
        black.SetActive(true);
    }

    public void OnClose()
    {
        black.SetActive(false);
    }


}
