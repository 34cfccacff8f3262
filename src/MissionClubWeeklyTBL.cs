/*
 * Loads club weekly mission rows, each a level followed by the same twelve columns as the daily
 * club table, and returns the row whose inner uID matches. Initialize reads the file through
 * LoadData, Destroy clears the list, and the static GetData scans the shared instance Inst.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionClubWeeklyData
{
    /// <summary>
    /// Creates defaultData up front so LoadData can write the twelve columns straight into it;
    /// level stays 0 until the first column is parsed.
    /// </summary>
    public MissionClubWeeklyData()
    {
        this.level = 0;
        this.defaultData = new MissionClubData();
    }

    public int level { get; set; }
    public MissionClubData defaultData { get; set; }
}
//-----------------------------------------------------
// 클럽 주간 미션 테이블 리더 Class
//-----------------------------------------------------
public class MissionClubWeeklyTBL : Singleton<MissionClubWeeklyTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MissionClubWeeklyData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MissionClubWeeklyTBL()
    {
        lstData = new List<MissionClubWeeklyData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("MissionClubDailyTBL{0}", lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionClubWeeklyTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public static MissionClubWeeklyData GetData(int uID)
    {
        foreach (MissionClubWeeklyData data in Inst.lstData)
        {
            // The first row with a matching uID wins, so a later row with the same uID is never
            // returned.
            if (uID == data.defaultData.uID)
            {
                return data;
            }
        }

        // Logs and returns null when no row matches, including when nothing has been loaded yet.
        Debug.LogErrorFormat("NOT Found Data : MissionClubWeeklyTBL (uID : {0})", uID);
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
        // Thirteen columns: level first, then group, uID, name, text, type, condition, exp UID,
        // exp count, reward UID, reward count, scene and sub scene, the daily club order shifted
        // by one.
        while (cReader.ReadLine(out buf))
        {
            MissionClubWeeklyData data = new MissionClubWeeklyData();

            int i = 0;
            data.level = int.Parse(buf[i++]);

            data.defaultData.group = int.Parse(buf[i++]);
            data.defaultData.uID = int.Parse(buf[i++]);
            data.defaultData.name = int.Parse(buf[i++]);
            data.defaultData.text = int.Parse(buf[i++]);
            data.defaultData.type = int.Parse(buf[i++]);
            data.defaultData.condition = int.Parse(buf[i++]);
            data.defaultData.expUID = int.Parse(buf[i++]);
            data.defaultData.expCount = int.Parse(buf[i++]);
            data.defaultData.rewardUID = int.Parse(buf[i++]);
            data.defaultData.rewardCount = int.Parse(buf[i++]);
            data.defaultData.scene = int.Parse(buf[i++]);
            data.defaultData.subScene = int.Parse(buf[i++]);

            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }
}
