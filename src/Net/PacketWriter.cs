using System.IO;
using System.Text;

/// <summary>
/// Builds the body of one request (NetworkManager.PacketEx makes it) and sends it on the server
/// connection that its SendPacket call names: Ex for the game server, Ax for the versus (match)
/// server, Cx for the club server. Values go out in the order they are serialized, in the layout
/// that PacketRead reads.
/// </summary>
public class PacketWriter
{
    private readonly NetworkManager netMgr;
    private readonly ushort protocol;
    private readonly string name;
    private readonly PACKET_ENCRYPT_TYPE encrypt;
    private readonly MemoryStream body = new MemoryStream();
    private readonly BinaryWriter writer;

    public PacketWriter(NetworkManager netMgr, ushort protocol, string name, PACKET_ENCRYPT_TYPE encrypt)
    {
        this.netMgr = netMgr;
        this.protocol = protocol;
        this.name = name;
        this.encrypt = encrypt;
        writer = new BinaryWriter(body);
    }

    public void Serialize(byte value) { writer.Write(value); }
    public void Serialize(sbyte value) { writer.Write(value); }
    public void Serialize(bool value) { writer.Write((byte)(value ? 1 : 0)); }
    public void Serialize(short value) { writer.Write(value); }
    public void Serialize(ushort value) { writer.Write(value); }
    public void Serialize(int value) { writer.Write(value); }
    public void Serialize(uint value) { writer.Write(value); }
    public void Serialize(long value) { writer.Write(value); }
    public void Serialize(ulong value) { writer.Write(value); }
    public void Serialize(float value) { writer.Write(value); }
    public void Serialize(double value) { writer.Write(value); }

    /// <summary>
    /// A UTF-16 string, read back by PacketRead.ReadString. A null string goes out empty.
    /// </summary>
    public void Serialize(string value) { WriteText(value, Encoding.Unicode); }

    /// <summary>
    /// A single-byte (UTF-8) string, read back by PacketRead.ReadStringA.
    /// </summary>
    public void SerializeA(string value) { WriteText(value, Encoding.UTF8); }

    private void WriteText(string value, Encoding encoding)
    {
        byte[] bytes = encoding.GetBytes(value ?? string.Empty);
        writer.Write((ushort)bytes.Length);
        writer.Write(bytes);
    }

    /// <summary>
    /// Sends on the game server. With isRetry (bQueue of the other servers), a packet written while
    /// the connection is not up waits in the send queue and goes out once it connects (ResetSendQ
    /// drops it); without, it fails.
    /// </summary>
    public bool SendPacketEx(bool isRetry = true) { return Send(SERVER_TYPE.GSERVER, isRetry); }
    public bool SendPacketAx(bool bQueue = true) { return Send(SERVER_TYPE.ASERVER, bQueue); }
    public bool SendPacketCx(bool bQueue = true) { return Send(SERVER_TYPE.CSERVER, bQueue); }

    private bool Send(SERVER_TYPE server, bool bQueue)
    {
        writer.Flush();
        return netMgr.Send(server, protocol, encrypt, body.ToArray(), bQueue);
    }

    public override string ToString()
    {
        return string.Format("{0}({1}) {2} bytes {3}", name, protocol, body.Length, encrypt);
    }
}
