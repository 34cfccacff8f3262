/*
 * Loads equipment-set definitions, one row per set, and builds exactly two EquipSetUnit tiers for
 * each. They are served by uID. GetSetUnit uses GetData to pick the highest tier whose setCount
 * the given count reaches. GetSetDatas returns a fresh list of every set. All static lookups read
 * Singleton<EquipSetTBL>.Inst, so Initialize must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tier of a set bonus. setCount is the threshold that GetSetUnit compares against, and
/// addStats is this tier's own bonus.
/// </summary>
public class EquipSetUnit
{
    public int setCount;
    public AddStatData addStats;
    /// <summary>
    /// For the second tier, this list holds the first tier's AddStatData object followed by its
    /// own.
    /// </summary>
    public List<AddStatData> accAddStats;       // 단계별 누적 스텟
    public bool isEffect;
}

public class EquipSetData
{
    public int uID;
    public int equipType;
    public int equupGrade;
    public int nameNO;
    public int descNO;
    public List<EquipSetUnit> setDatas;
}

public class EquipSetTBL : Singleton<EquipSetTBL>, ITable
{
    private Dictionary<int, EquipSetData> dicData;

    public EquipSetTBL()
    {
        this.dicData = new Dictionary<int, EquipSetData>();
    }

    public string ToString()
    {
        return string.Format("EquipSetTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "EquipSetTBL");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (true == reader.ReadLine(out split))
        {
            int sIndex = 0;

            EquipSetData setData = new EquipSetData();
            // Thirteen columns in order: uID, equipType, equupGrade, nameNO, two groups of
            // setCount/stat type/stat value/effect flag, then descNO.
            setData.uID = int.Parse(split[sIndex++]);
            setData.equipType = int.Parse(split[sIndex++]);
            setData.equupGrade = int.Parse(split[sIndex++]);
            setData.nameNO = int.Parse(split[sIndex++]);
            setData.setDatas = new List<EquipSetUnit>() { };

            EquipSetUnit setUnit = new EquipSetUnit();
            setUnit.setCount = int.Parse(split[sIndex++]);
            int addstatType = int.Parse(split[sIndex++]);
            int addstatValue = int.Parse(split[sIndex++]);
            int isEffect = int.Parse(split[sIndex++]);
            // Any nonzero flag counts as true, so 2 or -1 also turn the effect on.
            setUnit.isEffect = (0 != isEffect) ? true : false;
            setUnit.addStats = new AddStatData((AddStatType)addstatType, addstatValue);
            setUnit.accAddStats = new List<AddStatData>() { };
            setUnit.accAddStats.Add(setUnit.addStats);
            setData.setDatas.Add(setUnit);


            EquipSetUnit setUnit1 = new EquipSetUnit();
            setUnit1.setCount = int.Parse(split[sIndex++]);
            int addstatType1 = int.Parse(split[sIndex++]);
            int addstatValue1 = int.Parse(split[sIndex++]);
            int isEffect1 = int.Parse(split[sIndex++]);
            setUnit1.isEffect = (0 != isEffect1) ? true : false;
            setUnit1.addStats = new AddStatData((AddStatType)addstatType1, addstatValue1);
            setUnit1.accAddStats = new List<AddStatData>() { };
            // This adds the same AddStatData object as the first tier, not a copy.
            setUnit1.accAddStats.Add(setUnit.addStats);
            setUnit1.accAddStats.Add(setUnit1.addStats);


            setData.descNO = int.Parse(split[sIndex++]);
            setData.setDatas.Add(setUnit1);

            // A duplicate uID throws ArgumentException.
            this.dicData.Add(setData.uID, setData);
        }

        reader.Close();

        return true;
    }

    public static EquipSetData GetData(int uID)
    {
        EquipSetData retData = null;
        if (false == Singleton<EquipSetTBL>.Inst.dicData.TryGetValue(uID, out retData))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<EquipSetTBL>.Inst.ToString(), uID);
        }

        return retData;
    }

    public static EquipSetUnit GetSetUnit(int _uID, int _count)
    {
        EquipSetData data = GetData(_uID);

        if(data != null)
        {
            // Scans from the last tier back and returns the first whose setCount is at most
            // _count. With tiers of 2 and 4, a count of 3 gives the first tier, 5 gives the
            // second, and 1 gives null. This relies on tiers being stored in ascending setCount.
            for (int i = data.setDatas.Count - 1; i >= 0; i--)
            {
                if(data.setDatas[i].setCount <= _count)
                {
                    return data.setDatas[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The list is new, but the EquipSetData objects in it are shared with the table. Order follows
    /// dictionary enumeration.
    /// </summary>
    public static List<EquipSetData> GetSetDatas()
    {
        List<EquipSetData> returnList = new List<EquipSetData>();

        if (null != Singleton<EquipSetTBL>.Inst.dicData && 0 < Singleton<EquipSetTBL>.Inst.dicData.Count)
        {
            foreach (KeyValuePair<int, EquipSetData> item in Singleton<EquipSetTBL>.Inst.dicData)
            {
                returnList.Add(item.Value);
            }
        }

        return returnList;
    }
}
