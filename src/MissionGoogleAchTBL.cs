/*
 * Loads achievement rows, each an id, a name and three code and count pairs, into a dictionary
 * keyed by id. Initialize fills it through LoadData, Destroy clears it, and the static GetData
 * reads the shared instance Inst, logging and returning null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 구글 업적 리스트
//-----------------------------------------------------
public class MissionGoogleAchData
{
    public int id;
    public string name = string.Empty;
    /// <summary>
    /// Both arrays are created with length 3 here, which LoadData relies on when it fills three
    /// pairs per row.
    /// </summary>
    public string[] code = new string[3];
    public int[] count = new int[3];
}

public class MissionGoogleAchTBL : Singleton<MissionGoogleAchTBL>, ITable
{
	Dictionary<int, MissionGoogleAchData> dicData = null;
	
	public MissionGoogleAchTBL()
	{
		dicData = new Dictionary<int, MissionGoogleAchData>();
	}

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MissionGoogleAchTBL).Name, dicData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionGoogleAchTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    public static MissionGoogleAchData GetData(int id)
    {
        MissionGoogleAchData data = null;
        if(!Inst.dicData.TryGetValue(id, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), id);
        }
        return data;
    }
    #endregion

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    bool LoadData(string path, string file)
	{
		TableReader cReader = new TableReader();
		
		if (!cReader.Open(path, file, false))
		{
			return false;
		}

        string[] buf;
        while (cReader.ReadLine(out buf))
        {
            MissionGoogleAchData data = new MissionGoogleAchData();

            int i = 0;
            data.id = int.Parse(buf[i++]);
			data.name = buf[i++];
			// Code and count alternate, so a row has eight columns: id, name, code0, count0,
			// code1, count1, code2, count2.
			for(int j = 0; j < 3; ++j)
			{
				data.code[j] = buf[i++];
				data.count[j] = int.Parse(buf[i++]);
			}
			// Dictionary.Add throws on a repeated id.
			dicData.Add(data.id, data);
        }

        cReader.Close();

		return true;
	}
}
