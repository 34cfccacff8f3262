/*
 * Loads automatic defensive-formation rows from the TBL table "AutoDefenseFormation". Callers can
 * take the whole list, a row by its uID, or a row by its formation group. Every lookup scans the
 * list in file order and stops at the first match, so duplicate IDs or groups resolve to the
 * earliest row. Initialize fills the list through LoadData and Destroy clears it; loading appends,
 * so reloading without Destroy duplicates rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoFormationData
{
    /// <summary>
    /// The -1 start value is replaced by the table's uID when a row is loaded.
    /// </summary>
    public int uID = -1;
    public int scoreMin;
    public int scoreMax;

    public int inningMin;
    public int inningMax;

    public int outCountMin;
    public int outCountMax;

    public int strikeCountMin;
    public int strikeCountMax;

    public int ballCountMin;
    public int ballCountMax;

    public int runnerEmpty;
    public int runner1B;
    public int runner2B;
    public int runner3B;

    public int runner1B2B;
    public int runner1B3B;
    public int runner2B3B;

    public int runnerFull;

    public int runner1BSpeedMin;
    public int runner1BSpeedMax;

    public int runner2BSpeedMin;
    public int runner2BSpeedMax;

    public int runner3BSpeedMin;
    public int runner3BSpeedMax;

    public int HitType;

    public int hitterSpeedMin;
    public int hitterSpeedMax;

    public int hitterPowerMin;
    public int hitterPowerMax;

    /// <summary>
    /// Read second from the table, right after uID, even though it is declared near the end.
    /// </summary>
    public int formationGroupID;

    public bool isAutoIcon;
}

public class AutoDefenseFormationTBL : Singleton<AutoDefenseFormationTBL>, ITable
{
    private List<AutoFormationData> lstData;

    public AutoDefenseFormationTBL()
    {
        lstData = new List<AutoFormationData>();
    }

    public string ToString()
    {
        return string.Format("AutoDefenseFormationTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AutoDefenseFormation");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        while (reader.ReadLine(out items))
        {
            AutoFormationData data = new AutoFormationData();

            int index = 0;
            // Columns follow this read order, not the field declaration order. The order is uID
            // and group, then min and max pairs for score, inning, outs, strikes and balls, then
            // eight runner-state values, three runner speed ranges, hit type, hitter speed and
            // power ranges, and finally the icon flag, 32 columns in all.
            data.uID = int.Parse(items[index++]);
            data.formationGroupID = int.Parse(items[index++]);

            data.scoreMin = int.Parse(items[index++]);
            data.scoreMax = int.Parse(items[index++]);

            data.inningMin = int.Parse(items[index++]);
            data.inningMax = int.Parse(items[index++]);

            data.outCountMin = int.Parse(items[index++]);
            data.outCountMax = int.Parse(items[index++]);

            data.strikeCountMin = int.Parse(items[index++]);
            data.strikeCountMax = int.Parse(items[index++]);

            data.ballCountMin = int.Parse(items[index++]);
            data.ballCountMax = int.Parse(items[index++]);

            data.runnerEmpty = int.Parse(items[index++]);
            data.runner1B = int.Parse(items[index++]);
            data.runner2B = int.Parse(items[index++]);
            data.runner3B = int.Parse(items[index++]);

            data.runner1B2B = int.Parse(items[index++]);
            data.runner1B3B = int.Parse(items[index++]);
            data.runner2B3B = int.Parse(items[index++]);

            data.runnerFull = int.Parse(items[index++]);

            data.runner1BSpeedMin = int.Parse(items[index++]);
            data.runner1BSpeedMax = int.Parse(items[index++]);

            data.runner2BSpeedMin = int.Parse(items[index++]);
            data.runner2BSpeedMax = int.Parse(items[index++]);

            data.runner3BSpeedMin = int.Parse(items[index++]);
            data.runner3BSpeedMax = int.Parse(items[index++]);

            data.HitType = int.Parse(items[index++]);

            data.hitterSpeedMin = int.Parse(items[index++]);
            data.hitterSpeedMax = int.Parse(items[index++]);

            data.hitterPowerMin = int.Parse(items[index++]);
            data.hitterPowerMax = int.Parse(items[index++]);

            // Any non-zero value gives true here, so 2 or -1 also set the flag, unlike the tests
            // for exactly 1 in other tables.
            data.isAutoIcon = (int.Parse(items[index++]) != 0);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear search by uID; data is null whenever false is returned.
    /// </summary>
    bool TryGetData(int uID, out AutoFormationData data)
    {
        for(int i=0; i < lstData.Count; ++i)
        {
            if(uID == lstData[i].uID)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static List<AutoFormationData> GetDataList()
    {
        // The returned list is the table's own, so sorting or editing it changes later lookups.
        return Singleton<AutoDefenseFormationTBL>.Inst.lstData;
    }

    public static AutoFormationData GetFormationData(int uID)
    {
        AutoFormationData data = null;

        // A missing uID logs an error and still returns null, so callers need a null check.
        if (!Singleton<AutoDefenseFormationTBL>.Inst.TryGetData(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : Formation({1}) is not exists!", Singleton<AutoDefenseFormationTBL>.Inst.ToString(), uID);
        }

        return data;
    }

    /// <summary>
    /// Several rows may share a group ID; only the first in file order is returned, or null when
    /// none matches.
    /// </summary>
    public static AutoFormationData GetDataFromGroupID(int formGroupID)
    {
        if (Singleton<AutoDefenseFormationTBL>.Inst.lstData == null)
        {
            return null;
        }

        for (int i = 0; i < Singleton<AutoDefenseFormationTBL>.Inst.lstData.Count; i++)
        {
            if (Singleton<AutoDefenseFormationTBL>.Inst.lstData[i].formationGroupID == formGroupID)
            {
                return Singleton<AutoDefenseFormationTBL>.Inst.lstData[i];
            }
        }

        return null;
    }
}
