/*
 * Loads versus-mode emoticon definitions into a list in file order: ID, display name, sprite name
 * and an in-use flag. Lookups by ID go through TryGetData, which scans the list and takes the
 * first match. GetData logs an error and returns null on a miss. GetDataList exposes the live
 * list, including entries whose isUse is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmoticonData {
    public int ID;
    /// <summary>
    /// The empty-string defaults keep both strings non-null on an EmoticonData built outside the
    /// loader.
    /// </summary>
    public string name = string.Empty;
    public string spriteName = string.Empty;
    public bool isUse;
}

public class VersusEmoticonTBL : Singleton<VersusEmoticonTBL>, ITable
{
    List<EmoticonData> lstData;

    public VersusEmoticonTBL()
    {
        lstData = new List<EmoticonData>();
    }

    public override string ToString()
    {
        return string.Format("VersusEmoticonTBL({0})", lstData.Count);
    }

    //-----------------------------------------------------
    // Public Functions
    //-----------------------------------------------------
    public bool Initialize()
    {
        return this.LoadData("TBL", "VersusEmoticonTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    //-----------------------------------------------------
    // Private Functions
    //-----------------------------------------------------
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            EmoticonData data = new EmoticonData();
            int index = 0;

            data.ID = int.Parse(tokens[index++]); // int
            // The two-character sequence backslash-n in the file becomes a platform newline, so a
            // cell written as Good\nGame displays on two lines. The same conversion is applied to
            // the sprite name.
            data.name = tokens[index++].Replace("\\n", System.Environment.NewLine); // string
            data.spriteName = tokens[index++].Replace("\\n", System.Environment.NewLine); // string
            // Zero means false and any other value, including negatives, means true.
            data.isUse = int.Parse(tokens[index++])==0 ? false : true; // bool

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// The scan is linear in the list size. A missing ID yields false with a null out value, and
    /// duplicate IDs resolve to the earliest row.
    /// </summary>
    bool TryGetData(int Id, out EmoticonData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].ID == Id)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    //-----------------------------------------------------
    // Static Functions
    //-----------------------------------------------------

    public static List<EmoticonData> GetDataList()
    {
        return Inst.lstData;
    }

    public static EmoticonData GetData(int Id)
    {
        EmoticonData data = null;
        if (!Inst.TryGetData(Id, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), Id);
        }
        return data;
    }
}
