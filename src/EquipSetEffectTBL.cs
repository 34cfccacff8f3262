/*
 * Loads one set-effect row per line into a dictionary keyed by UID. Rows with a positive setUID
 * are also appended to a list for their set, and both collections hold the same EquipSetEffectData
 * objects. Initialize must run before the static lookups, which all read
 * Singleton<EquipSetEffectTBL>.Inst. GetData looks rows up by UID and logs a miss. The two
 * GetData_ItemUID overloads search only the per-set lists, matching on partsUID.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EquipSetEffectTBL : Singleton<EquipSetEffectTBL>, ITable
{
    private Dictionary<int, EquipSetEffectData> dicData;
    /// <summary>
    /// Each list keeps its rows in file order. A row with a setUID of zero or below never enters
    /// any list.
    /// </summary>
    private Dictionary<int, List<EquipSetEffectData>> dicSetData;   // key : setUID

    public EquipSetEffectTBL()
    {
        this.dicData = new Dictionary<int, EquipSetEffectData>();
        this.dicSetData = new Dictionary<int, List<EquipSetEffectData>>();
    }

    public string ToString()
    {
        return string.Format("EquipSetEffectTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "EquipSetEffectTBL");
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

            EquipSetEffectData effectData = new EquipSetEffectData();
            // Columns are fixed by position, fifteen per row: UID, a skipped column, setUID,
            // partsUID, four rim color values, rim power, texture, four tint color values, and
            // size. A short row throws IndexOutOfRangeException.
            effectData.UID = int.Parse(split[sIndex++]);
            ++sIndex;       // 실제아이템UID
            effectData.setUID = int.Parse(split[sIndex++]);
            effectData.partsUID = int.Parse(split[sIndex++]);

            effectData.partsEffectRimColor = new Color();
            // The file gives each channel on a 0–255 scale, and dividing by 255 maps it to Unity's
            // 0–1 range, so 255 becomes 1.0 and 51 becomes 0.2.
            effectData.partsEffectRimColor.r = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.partsEffectRimColor.g = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.partsEffectRimColor.b = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.partsEffectRimColor.a = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.partsEffectRimPower = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);

            effectData.itemEffectTexture = split[sIndex++];
            effectData.itemEffectTintColor = new Color();
            effectData.itemEffectTintColor.r = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.itemEffectTintColor.g = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.itemEffectTintColor.b = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.itemEffectTintColor.a = float.Parse(split[sIndex++], CultureInfo.InvariantCulture) / 255.0f;
            effectData.itemEffectSize = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);

            // A repeated UID makes Dictionary.Add throw ArgumentException, which ends loading.
            this.dicData.Add(effectData.UID, effectData);

            // 세트 이펙트 리스트
            if (0 < effectData.setUID)
            {
                if (false == this.dicSetData.ContainsKey(effectData.setUID))
                {
                    this.dicSetData.Add(effectData.setUID, new List<EquipSetEffectData>() { });
                }

                this.dicSetData[effectData.setUID].Add(effectData);
            }
        }

        reader.Close();

        return true;
    }

    public static EquipSetEffectData GetData(int uID)
    {
        EquipSetEffectData retData = null;
        if (false == Singleton<EquipSetEffectTBL>.Inst.dicData.TryGetValue(uID, out retData))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<EquipSetEffectTBL>.Inst.ToString(), uID);
        }

        return retData;
    }

    /// <summary>
    /// Only the entry whose key equals setUID is searched. Within it, the first row in file order
    /// with a matching partsUID wins, and a miss returns null without logging.
    /// </summary>
    public static EquipSetEffectData GetData_ItemUID(int setUID, int partsUID)
    {
        foreach (KeyValuePair<int, List<EquipSetEffectData>> data in Singleton<EquipSetEffectTBL>.Inst.dicSetData)
        {
            if (setUID == data.Key)
            {
                for (int i = 0; i < data.Value.Count; i++)
                {
                    if (partsUID == data.Value[i].partsUID)
                    {
                        return data.Value[i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first row with this partsUID across all sets, taking the sets in dictionary
    /// enumeration order. If two sets share a partsUID, this code does not fix which one comes
    /// back.
    /// </summary>
    public static EquipSetEffectData GetData_ItemUID(int partsUID)
    {
        foreach (KeyValuePair<int, List<EquipSetEffectData>> data in Singleton<EquipSetEffectTBL>.Inst.dicSetData)
        {
            for (int i = 0; i < data.Value.Count; i++)
            {
                if (partsUID == data.Value[i].partsUID)
                {
                    return data.Value[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the internal dictionary rather than a copy, so a caller that edits it changes the
    /// table.
    /// </summary>
    public static Dictionary<int, List<EquipSetEffectData>> GetDicData()
    {
        return Singleton<EquipSetEffectTBL>.Inst.dicSetData;
    }
}
