using UnityEngine;

/// <summary>
/// Component singleton: the object of its type already in the scene, or a new object that is
/// kept across scene loads.
/// </summary>
public class SingletonUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Destroys the instance's object; the next use finds or makes a new one.
    /// </summary>
    public static void ClearSingleton()
    {
        if (_instance != null)
        {
            Destroy(_instance.gameObject);
        }
        _instance = null;
    }
}
