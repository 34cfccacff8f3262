/// <summary>
/// A packet handler that is initialized with an IScene, receives messages by type and reader, then
/// is destroyed.
/// </summary>
public interface IProtocol
{
    bool Initialize(IScene obj);
    void Destroy();
    void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader);
}
