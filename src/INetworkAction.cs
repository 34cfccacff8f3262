/// <summary>
/// Callbacks for network outcomes: scene changes, broken play, reconnect with a retry action,
/// packet disorder and exceptions.
/// </summary>
public interface INetworkAction
{
    void GoToMenuScene();

    void GoToLoginScene(bool force);

    void OnBreakGamePlay();

    void OnReconnectMode(System.Action reconnent);

    void OnPacketDisorder();

    void OnException(string msg);
}
