/// <summary>
/// CRC-32 (the IEEE polynomial, as zip uses it) of downloaded patch files, compared with the
/// value in the patch list. InitCrcTable builds the lookup table once before the checks.
/// </summary>
public static class CRC32
{
    private static uint[] table;

    public static void InitCrcTable()
    {
        if (table != null)
            return;
        uint[] t = new uint[256];
        for (uint i = 0; i < 256; i++)
        {
            uint c = i;
            for (int k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            t[i] = c;
        }
        table = t;
    }

    public static uint GetCRC(byte[] data, int length)
    {
        InitCrcTable();
        uint crc = 0xFFFFFFFFu;
        for (int i = 0; i < length; i++)
            crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
        return crc ^ 0xFFFFFFFFu;
    }
}
