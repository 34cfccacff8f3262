/*
 * Loads equipment part definitions keyed by nPartsID, each with one PartsItemOption per
 * GameSetting.GrapicQuality level. A row holds five fixed columns followed by thirteen columns for
 * each quality level in turn. GetData looks a part up by ID, and GetDicData exposes the whole
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartsItemOption
{
    /// <summary>
    /// This is read from the file for each option, so it need not match the option's array index.
    /// </summary>
    public GameSetting.GrapicQuality eOption = 0;

    public int nMaterialCount = 0;

    public string szMaterial1 = null;
    public string szNormal1 = null;
    public string szCube1 = null;

    public string szTexture1Path = null;
    public string szTexture1 = null;

    public int nColor1 = 0;

    public string szMaterial2 = null;
    public string szNormal2 = null;
    public string szCube2 = null;

    public string szTexture2Path = null;
    public string szTexture2 = null;

    public int nColor2 = 0;
}

public class PartsItemData
{
    public int nPartsID = 0;

    public string szName = null;
    public PlayerEquipParts eType;

    public int nSex = 0;
    public string szMesh;
    public PartsItemOption[] option;
}

public class PlayerDefinePartsItemTBL : Singleton<PlayerDefinePartsItemTBL>, ITable
{
    private Dictionary<int, PartsItemData> dicData;

    public PlayerDefinePartsItemTBL()
    {
        this.dicData = new Dictionary<int, PartsItemData>();
    }

    public string ToString()
    {
        return string.Format("PlayerDefinePartsItemTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePartsItemTBL");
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
            PartsItemData data = new PartsItemData();

            int index = 0;
            data.nPartsID = int.Parse(split[index++]);

            data.szName = split[index++];

            // The type is read as a number and cast, so a value outside PlayerEquipParts is kept
            // without error.
            data.eType = (PlayerEquipParts)int.Parse(split[index++]);

            data.nSex = int.Parse(split[index++]);
            data.szMesh = split[index++];

            // The array length is GrapicQuality.MAX, so a row needs 5 + 13 × MAX columns; if MAX
            // were 3, that would be 44. A shorter row throws.
            data.option = new PartsItemOption[(int)(GameSetting.GrapicQuality.MAX)];
            for (int i = 0; i < data.option.Length; ++i)
            {
                PartsItemOption tempOption = new PartsItemOption();

                // Within each option the order is quality, material count, then two blocks of
                // material, normal, cube, texture path, texture and color.
                tempOption.eOption = (GameSetting.GrapicQuality)int.Parse(split[index++]);
                tempOption.nMaterialCount = int.Parse(split[index++]);

                tempOption.szMaterial1 = split[index++];
                tempOption.szNormal1 = split[index++];
                tempOption.szCube1 = split[index++];

                tempOption.szTexture1Path = split[index++];
                tempOption.szTexture1 = split[index++];

                tempOption.nColor1 = int.Parse(split[index++]);

                tempOption.szMaterial2 = split[index++];
                tempOption.szNormal2 = split[index++];
                tempOption.szCube2 = split[index++];

                tempOption.szTexture2Path = split[index++];
                tempOption.szTexture2 = split[index++];

                tempOption.nColor2 = int.Parse(split[index++]);

                data.option[i] = tempOption;
            }

            // A repeated nPartsID throws ArgumentException.
            this.dicData.Add(data.nPartsID, data);
        }

        reader.Close();

        return true;
    }

    public static Dictionary<int, PartsItemData> GetDicData()
    {
        // Returns the internal dictionary itself, so callers share it with the table.
        return Singleton<PlayerDefinePartsItemTBL>.Inst.dicData;
    }

    public static PartsItemData GetData(int nPartsID)
    {
        PartsItemData retData = null;
        if (false == Singleton<PlayerDefinePartsItemTBL>.Inst.dicData.TryGetValue(nPartsID, out retData))
        {
            Debug.LogErrorFormat("[TBL] {0} : PartsID({1}) is not exists!", Singleton<PlayerDefinePartsItemTBL>.Inst.ToString(), nPartsID);
        }

        return retData;
    }
}
