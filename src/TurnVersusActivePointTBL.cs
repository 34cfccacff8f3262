using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The points one turn-versus activity gives, and the string id of its name.
/// </summary>
public class TurnVersusActivePoint
{
    public int type;
    public int ActivePoint;
    public int nameID;
}

/// <summary>
/// Activity points by activity type, kept in file order (the order of the weekly record).
/// </summary>
public class TurnVersusActivePointTBL : Singleton<TurnVersusActivePointTBL>, ITable
{
    List<TurnVersusActivePoint> lstData = new List<TurnVersusActivePoint>();

    public override string ToString()
    {
        return string.Format("TurnVersusActivePointTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TurnVersusActivePointTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            TurnVersusActivePoint data = new TurnVersusActivePoint();
            int index = 0;

            data.type           = int.Parse(tokens[index++]);
            data.ActivePoint    = int.Parse(tokens[index++]);
            data.nameID         = int.Parse(tokens[index++]);

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    public static List<TurnVersusActivePoint> GetDataList()
    {
        return Inst.lstData;
    }

    /// <summary>
    /// The name of an activity type, or an empty string when the type has no row.
    /// </summary>
    public static string GetTypeString(int type)
    {
        foreach (TurnVersusActivePoint data in Inst.lstData)
        {
            if (data.type == type)
                return Manage.Utility.GetString(data.nameID);
        }

        Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Inst.ToString(), type);
        return string.Empty;
    }
}
