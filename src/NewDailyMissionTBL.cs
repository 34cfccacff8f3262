/*
 * Loads new daily mission rows and groups them into lists keyed by NewDailyData.GetKey of term and
 * user type, keeping file order inside each group. A stage number selects the row at that
 * position, GetListData returns a whole group, and GetCount reports the group size. AddData is the
 * only place groups are built and dataCnt is raised, which ToString reports.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 새로운 데일리 미션 데이터
//-----------------------------------------------------
public class NewDailyMissionTBLData
{
    public int nTerm;
    public int nUID;
    public int nType;
    public int nMission_Stage;
    public int szMission_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_Condition;
    public int nReward_Item;
    public int nReward_Count;
    public int link_Type;
    public int link_SubType;
};
//-----------------------------------------------------
// 새로운 데일리 미션 테이블 리더 Class
//-----------------------------------------------------
public class NewDailyMissionTBL : Singleton<NewDailyMissionTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    Dictionary<int, List<NewDailyMissionTBLData>> dicData = null;
    /// <summary>
    /// Total rows added across all groups, used only by ToString.
    /// </summary>
    int dataCnt = 0;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public NewDailyMissionTBL()
    {
         dicData = new Dictionary<int, List<NewDailyMissionTBLData>>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(NewDailyMissionTBL).Name, dataCnt);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionNewDailyTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }
    #endregion
    
    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public bool GetCount( int term, int userType, ref int cnt )
    {
        // Returns false with cnt set to the group size when the group exists, and true with cnt
        // untouched when it does not, so the result must be read this way round.
        int key = NewDailyData.GetKey( term, userType );
        if (dicData.ContainsKey(key))
        {
            cnt = dicData[key].Count;
            return false;
        }

        return true;
    }

    public NewDailyMissionTBLData GetData( int term, int userType, int stage )
    {
        int key = NewDailyData.GetKey( term, userType );
        if (!dicData.ContainsKey( key ))
        {
            return null;
        }

        // Stage is 1-based and means position in the group, not the nMission_Stage column: with
        // five rows, stage 1 gives index 0, stage 5 gives index 4, and stage 6 gives null.
        if (stage < 1 || dicData[key].Count < stage)
        {
            return null;
        }

        return dicData[key][stage -1 ];
    }

    public List<NewDailyMissionTBLData> GetListData( int term, int userType )
    {
        int key = NewDailyData.GetKey( term, userType );
        if (!dicData.ContainsKey( key ))
        {
            return null;
        }

        // Hands out the table's own list, so edits by the caller change later lookups.
        return dicData[key];
    }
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
        // Twelve integer columns, with the UID before the term, unlike the gift table: UID, term,
        // type, stage, name, text, mission type, condition, reward item, reward count, link type,
        // link sub type.
        while (cReader.ReadLine(out buf))
        {
            NewDailyMissionTBLData data = new NewDailyMissionTBLData();

            int i = 0;
            data.nUID = int.Parse( buf[i++] );
            data.nTerm = int.Parse(buf[i++]);
            data.nType = int.Parse( buf[i++] );
            data.nMission_Stage = int.Parse( buf[i++] );
            data.szMission_Name = int.Parse( buf[i++] );
            data.szMission_Text = int.Parse( buf[i++] );
            data.nMission_Type = int.Parse( buf[i++] );
            data.nMission_Condition = int.Parse( buf[i++] );
            data.nReward_Item = int.Parse( buf[i++] );
            data.nReward_Count = int.Parse( buf[i++] );
            data.link_Type = int.Parse( buf[i++] );
            data.link_SubType = int.Parse( buf[i++] );
            
            // Grouping uses nTerm and nType, so the UID plays no part in where the row lands.
            AddData(data);
        }

        cReader.Close();

        return true;
    }
    
    void AddData(NewDailyMissionTBLData data)
    {
        if(data == null)
        {
            return;
        }

        // The first row for a key creates its list; later rows with that key append in file order.
        int key = NewDailyData.GetKey(data.nTerm, data.nType);
        if (!dicData.ContainsKey(key))
        {
            dicData.Add(key, new List<NewDailyMissionTBLData>());
        }
        dicData[key].Add(data);
        ++dataCnt;
    }
}
