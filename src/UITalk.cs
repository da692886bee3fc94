using UnityEngine;
using UnityEngine.UI;

public class UITalk : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SendMessage()
    {

    }

    /// <summary>
    /// Deactivating only hides the window; the object stays in the scene for reuse.
    /// </summary>
    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }
}
