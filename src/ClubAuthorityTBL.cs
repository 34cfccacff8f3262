using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One club rank: its name, icon, how many members may hold it (0 for no limit) and its rights.
/// </summary>
public class ClubAuthData
{
    public int authLevel;
    public int nameID;
    public string iconName;
    public int limitCount;
    public bool[] authority = new bool[(int)ClubAuthority.Max];
}

/// <summary>
/// Club ranks keyed by level, kept in file order for GetKey. Each row is level, name id, icon,
/// limit, then one 0/1 column per ClubAuthority.
/// </summary>
public class ClubAuthorityTBL : Singleton<ClubAuthorityTBL>, ITable
{
    Dictionary<int, ClubAuthData> dicData = new Dictionary<int, ClubAuthData>();
    List<int> lstKey = new List<int>();

    public int length { get { return lstKey.Count; } }

    public override string ToString()
    {
        return string.Format("ClubAuthorityTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "ClubAuthorityTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        lstKey.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false)) return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            ClubAuthData data = new ClubAuthData();
            int index = 0;

            data.authLevel  = int.Parse(tokens[index++]);
            data.nameID     = int.Parse(tokens[index++]);
            data.iconName   = tokens[index++];
            data.limitCount = int.Parse(tokens[index++]);
            for (int i = 0; i < data.authority.Length; i++)
                data.authority[i] = 0 < int.Parse(tokens[index++]);

            // A repeated level makes Dictionary.Add throw.
            dicData.Add(data.authLevel, data);
            lstKey.Add(data.authLevel);
        }
        reader.Close();
        return true;
    }

    public static ClubAuthData GetData(int authLevel)
    {
        ClubAuthData data = null;
        if (!Inst.dicData.TryGetValue(authLevel, out data))
            Debug.LogErrorFormat("[TBL] {0} : auth({1}) is not exists!", Inst.ToString(), authLevel);

        return data;
    }

    /// <summary>
    /// The level of the index-th row in file order.
    /// </summary>
    public static int GetKey(int index)
    {
        return Inst.lstKey[index];
    }

    /// <summary>
    /// False for a level with no row.
    /// </summary>
    public static bool IsAuthority(int authLevel, ClubAuthority type)
    {
        ClubAuthData data = null;
        if (!Inst.dicData.TryGetValue(authLevel, out data))
            return false;

        return data.authority[(int)type];
    }
}
