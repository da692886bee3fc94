/// <summary>
/// Three lifecycle hooks a status implements: entering, updating and exiting.
/// </summary>
public interface IStatus
{
    void OnEnter();

    void OnUpdate();

    void OnExit();
}
