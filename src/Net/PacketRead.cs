using System.IO;
using System.Text;

/// <summary>
/// Reads the body of one received packet in wire order: little-endian numbers, and strings as a
/// UInt16 byte count followed by the bytes (UTF-16 for ReadString, UTF-8 for ReadStringA), the
/// same layout that PacketWriter writes. Reading past the end of the body throws.
/// </summary>
public class PacketRead
{
    private readonly BinaryReader reader;

    public PacketRead(byte[] body)
    {
        reader = new BinaryReader(new MemoryStream(body, false));
    }

    public byte ReadByte() { return reader.ReadByte(); }
    public bool ReadBoolean() { return reader.ReadByte() != 0; }
    public short ReadInt16() { return reader.ReadInt16(); }
    public ushort ReadUInt16() { return reader.ReadUInt16(); }
    public int ReadInt32() { return reader.ReadInt32(); }
    public uint ReadUInt32() { return reader.ReadUInt32(); }
    public long ReadInt64() { return reader.ReadInt64(); }
    public float ReadFloat() { return reader.ReadSingle(); }
    public double ReadDouble() { return reader.ReadDouble(); }

    public string ReadString() { return ReadText(Encoding.Unicode); }
    public string ReadStringA() { return ReadText(Encoding.UTF8); }

    private string ReadText(Encoding encoding)
    {
        int size = reader.ReadUInt16();
        byte[] bytes = reader.ReadBytes(size);
        if (bytes.Length != size)
            throw new EndOfStreamException();
        return encoding.GetString(bytes);
    }
}
