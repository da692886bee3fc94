using System.Collections;

/// <summary>
/// A game state: the scene it runs in and what it does on entering and leaving.
/// </summary>
public class Status
{
    protected string _scemeName;

    public string SceneName
    {
        get { return _scemeName; }
    }

    public virtual void DecideSceneName()
    {
        _scemeName = string.Empty;
    }

    public virtual IEnumerator Init()
    {
        yield return null;
    }

    public virtual void OnExit()
    {
    }
}
