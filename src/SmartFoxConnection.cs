using Sfs2X;

/// <summary>
/// The client that the lobby connected, kept for the game scene.
/// </summary>
public static class SmartFoxConnection
{
    public static SmartFox Connection;

    public static bool IsInitialized
    {
        get { return Connection != null && Connection.IsConnected; }
    }
}
