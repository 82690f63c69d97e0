/// <summary>
/// Connection states: Disconnected, Scanning, Connecting, Connected, and a separate Error state.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Scanning,
    Connecting,
    Connected,
    Error
}
