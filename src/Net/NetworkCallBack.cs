/// <summary>
/// The callbacks that NetworkManager calls on the main loop: a received packet of the game, match
/// or club server, and the outcome of a connect.
/// </summary>
public static class NetworkCallBack
{
    public delegate void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader);
    public delegate void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader);
    public delegate void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader);
    public delegate void OnConnectResult(NetworkResult result);
}
