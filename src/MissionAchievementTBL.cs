/*
 * Loads achievement mission rows into a dictionary keyed by UID and hands out either one row or
 * the whole dictionary. Each row carries fixed-size arrays: three mission group values, plus five
 * per-level conditions, reward items and reward counts sized by MissionAchievementData.maxLevel.
 * Initialize fills the dictionary through LoadData, Destroy clears it, and the static getters read
 * the shared instance Inst.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 업적 미션 데이터
//-----------------------------------------------------
public class MissionAchievementData
{
    /// <summary>
    /// Sets both the length of the condition and reward arrays and the number of column groups
    /// LoadData reads for them, so changing it changes the expected row width.
    /// </summary>
    public static readonly int maxLevel = 5;

    public int UID;
    public int[] nMission_Group;
    public int szMission_Small_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_TypeValue;
    public int[] nMission_Condition;
    public int[] nReward_Item;
    public int[] nReward_Count;
    public string szLarge_Image;
    public int szLarge_String;
    public string szNormal_Image;
    public int szNormal_String;
}

//-----------------------------------------------------
// 업적 미션 테이블
//-----------------------------------------------------
public class MissionAchievementTBL : Singleton<MissionAchievementTBL>, ITable
{
	/// <summary>
	/// A repeated UID in the file makes Dictionary.Add throw, and calling Initialize again without
	/// Destroy throws on the first row.
	/// </summary>
	Dictionary<int, MissionAchievementData> dicData = null;
	
	public MissionAchievementTBL()
	{
		dicData = new Dictionary<int, MissionAchievementData>();
	}

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MissionAchievementTBL).Name, dicData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionAchievementTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    public static Dictionary<int, MissionAchievementData> GetDataList()
    {
        // Returns the table's own dictionary, so changes made by the caller change the table for
        // every other user.
        return Inst.dicData;
    }

    public static MissionAchievementData GetData(int uID)
    {
        MissionAchievementData data = null;
        if(!Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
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
        // A row has 27 columns: UID, three groups, small name, text, type, type value, five
        // conditions, five item and count pairs, then large image, large string, normal image and
        // normal string.
        while (cReader.ReadLine(out buf))
        {
			MissionAchievementData data = new MissionAchievementData();

            int nMaxLevel = MissionAchievementData.maxLevel;
			int i = 0;
			data.UID = int.Parse(buf[i++]);
            data.nMission_Group = new int[3];
            for (byte j = 0; j < 3; ++j)
            {
                data.nMission_Group[j] = int.Parse(buf[i++]);
            }
			data.szMission_Small_Name = int.Parse(buf[i++]);
			data.szMission_Text = int.Parse(buf[i++]);
			data.nMission_Type = int.Parse(buf[i++]);
			data.nMission_TypeValue = int.Parse(buf[i++]);
            data.nMission_Condition = new int[nMaxLevel];
            for (byte j = 0; j < nMaxLevel; ++j)
            {
                data.nMission_Condition[j] = int.Parse(buf[i++]);
            }
            data.nReward_Item = new int[nMaxLevel];
            data.nReward_Count = new int[nMaxLevel];
            // Item and count alternate in the file, so level 0 reads its item and then its count
            // before level 1 starts.
            for (byte j = 0; j < nMaxLevel; ++j)
            {
                data.nReward_Item[j] = int.Parse(buf[i++]);
                data.nReward_Count[j] = int.Parse(buf[i++]);
            }
			data.szLarge_Image = buf[i++];
			data.szLarge_String = int.Parse(buf[i++]);
			data.szNormal_Image = buf[i++];
			data.szNormal_String = int.Parse(buf[i++]);			

			dicData.Add(data.UID, data);
        }

        cReader.Close();

		return true;
	}
}
