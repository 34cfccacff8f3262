using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public enum PACKET_ENCRYPT_TYPE : byte
{
    pET_NONE = 0,
    /// <summary>
    /// The body goes out as AES-256-CBC with a fresh IV in front of it. The key is the SHA-256 of
    /// the packet key from the settings, so both ends must read the same settings.
    /// </summary>
    pET_AES = 1,
}

/// <summary>
/// One message on the wire, as the client and the stand-in server (stubs/GameServer) both write it:
/// Int32 size of the rest, UInt16 protocol code, byte PACKET_ENCRYPT_TYPE, Int32 ticket, body.
/// All numbers are little-endian.
/// </summary>
public static class PacketFrame
{
    public const int HeaderSize = 2 + 1 + 4;

    public static byte[] Build(ushort protocol, PACKET_ENCRYPT_TYPE encrypt, int ticket, byte[] body, string key)
    {
        if (encrypt == PACKET_ENCRYPT_TYPE.pET_AES)
            body = Encrypt(body, key);
        using (MemoryStream ms = new MemoryStream(4 + HeaderSize + body.Length))
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            bw.Write(HeaderSize + body.Length);
            bw.Write(protocol);
            bw.Write((byte)encrypt);
            bw.Write(ticket);
            bw.Write(body);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Reads one whole message from the stream, decrypting its body when the header asks for it.
    /// Returns false when the stream ends before a message begins.
    /// </summary>
    public static bool Read(Stream stream, string key, out ushort protocol, out int ticket, out byte[] body)
    {
        protocol = 0;
        ticket = 0;
        body = null;
        byte[] size = new byte[4];
        if (!Fill(stream, size, true))
            return false;
        int length = BitConverter.ToInt32(size, 0);
        if (length < HeaderSize)
            throw new InvalidDataException("packet size " + length);
        byte[] rest = new byte[length];
        Fill(stream, rest, false);
        protocol = BitConverter.ToUInt16(rest, 0);
        PACKET_ENCRYPT_TYPE encrypt = (PACKET_ENCRYPT_TYPE)rest[2];
        ticket = BitConverter.ToInt32(rest, 3);
        body = new byte[length - HeaderSize];
        Buffer.BlockCopy(rest, HeaderSize, body, 0, body.Length);
        if (encrypt == PACKET_ENCRYPT_TYPE.pET_AES)
            body = Decrypt(body, key);
        return true;
    }

    private static bool Fill(Stream stream, byte[] buffer, bool endAllowed)
    {
        int done = 0;
        while (done < buffer.Length)
        {
            int n = stream.Read(buffer, done, buffer.Length - done);
            if (n <= 0)
            {
                if (endAllowed && done == 0)
                    return false;
                throw new EndOfStreamException();
            }
            done += n;
        }
        return true;
    }

    private static Aes CreateAes(string key)
    {
        if (string.IsNullOrEmpty(key))
            throw new InvalidOperationException("no packet key in the settings");
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        return aes;
    }

    private static byte[] Encrypt(byte[] body, string key)
    {
        using (Aes aes = CreateAes(key))
        {
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(body, aes.IV);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
            return result;
        }
    }

    private static byte[] Decrypt(byte[] body, string key)
    {
        using (Aes aes = CreateAes(key))
        {
            byte[] iv = new byte[16];
            Buffer.BlockCopy(body, 0, iv, 0, iv.Length);
            return aes.DecryptCbc(new ReadOnlySpan<byte>(body, iv.Length, body.Length - iv.Length), iv);
        }
    }
}
