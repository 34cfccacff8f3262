/*
 * Loads one StadiumData row per stadium id. Each row holds names, image resources, fence and
 * distance floats, flags and effect paths. Lookups go through the singleton instance: GetData
 * finds one stadium by id, GetUsableStadiumIDs returns the ids whose used flag is set, and
 * GetDicData exposes the whole map.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class StadiumData
{
    public int            uID;                  // 구장 아이템 코드
    public string         name;                 // 구장 이름
    public string         regionName;           // 지역 이름
    public string         resource;             // 경기 배경 이미지
    public string         icon;                 // slot 선택 버튼 Res 파일명

    public string         szInitial = string.Empty;
    public float      penceL;               // 펜스 거리
    public float      penceC;               // 펜스 거리
    public float      penceR;               // 펜스 거리
    public float      length;               // 장타구 계산용
    public int        home;

    public bool           isUsed;               // 사용 여부
    public bool           isDome;

    public string HRFlashPath;
    public string HRFirePath;
    public string displayPath;
    public string timePath;
}

public class StadiumTBL : Singleton<StadiumTBL>, ITable
{
    Dictionary<int, StadiumData> dicData;
     
    public StadiumTBL()
    {
        this.dicData = new Dictionary<int, StadiumData>();
    }

    public override string ToString()
    {
        return string.Format("StadiumTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }
         
        string[] buffer;
        while(tr.ReadLine(out buffer))
        {
            StadiumData data = new StadiumData();
            
            // Each row needs 21 columns in a fixed order. A shorter row throws an index error.
            int index = 0;
            data.uID = int.Parse(buffer[index++]);
            data.name = buffer[index++];
            data.regionName = buffer[index++];
            data.resource = buffer[index++];

            // Columns 5 to 8 are skipped without being read, so icon comes from the ninth column.
            index++;
            index++;
            index++;
            index++;

            data.icon = buffer[index++];
            { 
                data.penceL = float.Parse(buffer[index++], CultureInfo.InvariantCulture);
                data.penceC = float.Parse(buffer[index++], CultureInfo.InvariantCulture);
                data.penceR = float.Parse(buffer[index++], CultureInfo.InvariantCulture);
                data.length = float.Parse(buffer[index++], CultureInfo.InvariantCulture);
            }
            data.home = int.Parse(buffer[index++]);
            data.szInitial = buffer[index++];
            // Both flags are set only when their column is exactly 1.
            data.isUsed = int.Parse(buffer[index++]) == 1;
            data.isDome = int.Parse(buffer[index++]) == 1;

            data.HRFlashPath = buffer[index++];
            data.HRFirePath = buffer[index++];
            data.displayPath = buffer[index++];
            data.timePath = buffer[index++];
            // A repeated stadium id makes Dictionary.Add throw and stops the load.
            dicData.Add(data.uID, data);
         }

        tr.Close();
        return true;
    }

    public static StadiumData GetData(int uID)
    {
        StadiumData result = null;
        if(!Singleton<StadiumTBL>.Inst.dicData.TryGetValue(uID, out result))
        {
            // A miss is logged and null is returned.
            Debug.LogErrorFormat("[TBL] {0} : stadium({1}) is not exists!", Singleton<StadiumTBL>.Inst.ToString(), uID);
        }
        return result;
    }

    public static List<int> GetUsableStadiumIDs()
    {
        // Capacity is set to the total stadium count, which is the most the list can hold. Ids
        // come out in the dictionary's enumeration order.
        List<int> result = new List<int>(Singleton<StadiumTBL>.Inst.dicData.Count);
        foreach(var iter in Singleton<StadiumTBL>.Inst.dicData)
        {
            if (iter.Value.isUsed)
            {
                result.Add(iter.Key);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the live dictionary, so changes a caller makes are seen by every other lookup.
    /// </summary>
    public static Dictionary<int, StadiumData> GetDicData()
    {
        return Singleton<StadiumTBL>.Inst.dicData;
    }
}
