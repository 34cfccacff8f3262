/*
 * Loads club daily mission rows of twelve integers into a list and returns the row whose uID
 * matches. MissionClubData is also the record held inside MissionClubWeeklyData. Initialize reads
 * the TBL file through LoadData, Destroy clears the list, and the static GetData scans the shared
 * instance Inst.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One mission row; every field is an integer read straight from its column, with name and text
/// stored as numbers rather than strings.
/// </summary>
public class MissionClubData
{
    public int group { get; set; }
    public int uID { get; set; }
    public int name { get; set; }
    public int text { get; set; }
    public int type { get; set; }
    public int condition { get; set; }
    public int expUID { get; set; }
    public int expCount { get; set; }
    public int rewardUID { get; set; }
    public int rewardCount { get; set; }
    public int scene { get; set; }
    public int subScene { get; set; }
}

//-----------------------------------------------------
// 클럽 일일 미션 테이블 리더 Class
//-----------------------------------------------------
public class MissionClubDailyTBL : Singleton<MissionClubDailyTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MissionClubData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MissionClubDailyTBL()
    {
        lstData = new List<MissionClubData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("MissionClubDailyTBL{0}", lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionClubDailyTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public static MissionClubData GetData(int uID)
    {
        // Linear scan, so lookup time grows with the row count; the first match wins.
        foreach (MissionClubData data in Inst.lstData)
        {
            if (uID == data.uID)
            {
                return data;
            }
        }

        // Reached on an empty table or an unknown uID; the error is logged and null is returned.
        Debug.LogErrorFormat("NOT Found Data : MissionClubDailyTBL (uID : {0})", uID);
        return null;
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
        // Twelve columns in the order group, uID, name, text, type, condition, exp UID, exp count,
        // reward UID, reward count, scene, sub scene; any non-integer cell throws out of
        // Initialize.
        while (cReader.ReadLine(out buf))
        {
            MissionClubData data = new MissionClubData();

            int i = 0;
            data.group = int.Parse(buf[i++]);
            data.uID = int.Parse(buf[i++]);
            data.name = int.Parse(buf[i++]);
            data.text = int.Parse(buf[i++]);
            data.type = int.Parse(buf[i++]);
            data.condition = int.Parse(buf[i++]);
            data.expUID = int.Parse(buf[i++]);
            data.expCount = int.Parse(buf[i++]);
            data.rewardUID = int.Parse(buf[i++]);
            data.rewardCount = int.Parse(buf[i++]);
            data.scene = int.Parse(buf[i++]);
            data.subScene = int.Parse(buf[i++]);

            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }
}
