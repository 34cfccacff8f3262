using System.Collections.Generic;

/// <summary>
/// One move target of AppMove.Action: a screen code and sub code, the scene it opens and the
/// scene's sub screen.
/// </summary>
public class AppMoveData
{
    public int code;
    public int subCode;
    public string sceneName;
    public int subScene;
}

public class AppMoveTBL : Singleton<AppMoveTBL>, ITable
{
    Dictionary<int, AppMoveData> dicData = new Dictionary<int, AppMoveData>();

    public override string ToString()
    {
        return string.Format("AppMoveTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AppMoveTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    static int MakeKey(int code, int subCode)
    {
        return (code << 16) | (subCode & 0xFFFF);
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            AppMoveData data = new AppMoveData();
            int index = 0;

            data.code       = int.Parse(tokens[index++]);
            data.subCode    = int.Parse(tokens[index++]);
            data.sceneName  = tokens[index++];
            data.subScene   = int.Parse(tokens[index++]);

            dicData.Add(MakeKey(data.code, data.subCode), data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when the code pair has no row.
    /// </summary>
    public static AppMoveData GetData(int code, int subCode)
    {
        AppMoveData data = null;
        Inst.dicData.TryGetValue(MakeKey(code, subCode), out data);
        return data;
    }
}
