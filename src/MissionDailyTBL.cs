/*
 * Loads daily mission rows into a list and serves them by UID or as the whole list. Each row also
 * exposes isFinishMission, derived from its mission type. Initialize fills the list through
 * LoadData, Destroy clears it, and the static getters use the shared instance Inst, with GetData
 * going through TryGetData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionDailyTBLData
{
    public int nUID;
    public int szMission_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_Condition;
    public int nReward_Item;
    public int nReward_Count;
    public string szIcon;
    public int nLink_Type;
    public int nLink_SubType;

    /// <summary>
    /// True only when nMission_Type equals the integer value of
    /// DelegateMission.eMissionType.EXP_BOX_MAX_COUNT; every other type gives false.
    /// </summary>
    public bool isFinishMission
    {
        get
        {
            return (nMission_Type == (int)DelegateMission.eMissionType.EXP_BOX_MAX_COUNT) ? true : false;
        }
    }
}

public class MissionDailyTBL : Singleton<MissionDailyTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MissionDailyTBLData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MissionDailyTBL()
    {
        lstData = new List<MissionDailyTBLData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MissionDailyTBL).Name, lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionDailyTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public static List<MissionDailyTBLData> GetDataList()
    {
        // Returns the table's own list, not a copy, so a caller that sorts or edits it changes
        // what GetData later finds.
        return Inst.lstData;
    }

    public static MissionDailyTBLData GetData(int uID)
    {
        MissionDailyTBLData data = null;
        // An unknown uID is logged and null is returned.
        if(!Inst.TryGetData(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
        }
        return data;
    }
    #endregion

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    /// <summary>
    /// 테이블 데이터 파일을 읽는다.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="file"></param>
    /// <returns></returns>
    bool LoadData(string path, string file)
    {
        TableReader cReader = new TableReader();

        if (!cReader.Open(path, file, false))
        {
            return false;
        }

        string[] buf;
        // Ten columns: UID, name, text, type, condition, reward item, reward count, icon name,
        // link type, link sub type; only the icon is kept as a string.
        while (cReader.ReadLine(out buf))
        {
            MissionDailyTBLData data = new MissionDailyTBLData();

            int i = 0;
            data.nUID = int.Parse(buf[i++]);
            data.szMission_Name = int.Parse(buf[i++]);
            data.szMission_Text = int.Parse(buf[i++]);
            data.nMission_Type = int.Parse(buf[i++]);
            data.nMission_Condition = int.Parse(buf[i++]);
            data.nReward_Item = int.Parse(buf[i++]);
            data.nReward_Count = int.Parse(buf[i++]);
            data.szIcon = buf[i++];
            data.nLink_Type = int.Parse(buf[i++]);
            data.nLink_SubType = int.Parse(buf[i++]);

            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }

    bool TryGetData(int uID, out MissionDailyTBLData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            // The first matching nUID wins when the file repeats one.
            if (lstData[i].nUID == uID)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }
}
