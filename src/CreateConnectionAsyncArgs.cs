/// <summary>
/// Carries whether a connection attempt succeeded, fixed when the struct is constructed.
/// </summary>
public struct CreateConnectionAsyncArgs
{
    public CreateConnectionAsyncArgs(bool connnectionOk)
    {
        this.ConnectionOk = connnectionOk;
    }
    public bool ConnectionOk { get; private set; }
}
