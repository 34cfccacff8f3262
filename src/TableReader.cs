/*
 * TableReader loads a text asset, from AssetLoader or from Resources when res is true, into a
 * memory stream read as UTF-8, then hands out lines either whole or split on commas. Open must
 * succeed before ReadVersion or the ReadLine methods are used, and Close disposes both streams.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class TableReader
{
    public MemoryStream ms { get; private set; }
    public StreamReader sr { get; private set; }

    //------------------------
    public bool Open(string path, bool res = false)
    {
        TextAsset asset = res == false ? AssetLoader.LoadAsset<TextAsset>(path) : Resources.Load<TextAsset>( path );
        if (asset == null)
        {
            Debug.LogErrorFormat("Table open falied! >> file : {0}", path);
            return false;
        }

        ms = new MemoryStream(asset.bytes);
        sr = new StreamReader(ms, Encoding.UTF8);
        return true;
    }

    public bool Open(string path, string file, bool res = false)
    {
        TextAsset asset = res == false ? AssetLoader.LoadAsset<TextAsset>(path, file) : Resources.Load<TextAsset>(string.Format( "{0}/{1}", path, file ));
        if (asset == null)
        {
            Debug.LogErrorFormat("Table open falied! >> file : {0}/{1}", path, file);
            return false;
        }

        ms = new MemoryStream(asset.bytes);
        sr = new StreamReader(ms, Encoding.UTF8);
        return true;
    }

    public void Close()
    {
        if (null != sr)
        {
            sr.Dispose();
            sr.Close();
            sr = null;
        }

        if (null != ms)
        {
            ms.Dispose();
            ms.Close();
            ms = null;
        }
    }

    public bool ReadVersion(out int version)
    {
        string line = sr.ReadLine();
        // The first four characters are compared with "Ver.", so a header such as "Ver.3" gives
        // version 3 and consumes that line.
        if (0 == string.Compare(line, 0, "Ver.", 0, 4))
        {
            version = int.Parse(line.Substring(4));
            return true;
        }

        // 역시 레거시에선 버전 정보가 없다.
        ms.Seek(0, SeekOrigin.Begin);
        // Without a header, the stream is rewound and a new reader is built, because the old
        // StreamReader has already buffered ahead and the first line must be read again as data.
        sr = new StreamReader(ms, Encoding.UTF8);

        // 그래서 버전이 0인 거다.
        version = 0;
        return false;
    }

    public bool ReadLine(out string outText)
    {
        outText = null;

        if (null == sr)
            return false;

        if (sr.EndOfStream)
            return false;

        outText = sr.ReadLine();
        // An empty line also returns false, so a caller looping on ReadLine stops at the first
        // blank line, not only at the end of the stream.
        if (string.IsNullOrEmpty(outText))
            return false;

        return true;
    }

    public bool ReadLine(out string[] aryText)
    {
        aryText = null;

        string temp;
        if (!this.ReadLine(out temp))
            return false;

        // Split keeps empty fields, so "a,,b" gives three entries, the middle one empty.
        aryText = temp.Split(",".ToCharArray());
        if (0 >= aryText.Length)
            return false;

        return true;
    }
}
