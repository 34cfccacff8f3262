/*
 * Loads rows holding a season level, a 0/1 display flag and a display count into a list. GetData
 * finds a row for a given season level by scanning that list in file order. Initialize must run
 * first, or every lookup returns null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SeasonPitchingGuideData
{
    public int  seasonLevel;
    public bool isDisplay;
    public int  displayCount;
}

public class SeasonPitchingGuideTBL : Singleton< SeasonPitchingGuideTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    List< SeasonPitchingGuideData >  lstData;

    public SeasonPitchingGuideTBL()
    {
        lstData = new List< SeasonPitchingGuideData >();
    }

    new public string ToString()
    {
        return string.Format("SeasonPitchingGuideTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonPitchingGuideTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData( string path, string file )
    {
        // 파일을 로드한다
        TableReader tr = new TableReader();
        if( tr.Open(path, file) == false )
        {
            return false;
        }

        // 데이터를 읽어 온다
        string[]    szData = null;
        while( tr.ReadLine(out szData) == true )
        {
            SeasonPitchingGuideData    data = new SeasonPitchingGuideData();

            int n = 0;

            data.seasonLevel = int.Parse(szData[n++]);
            int temp         = int.Parse(szData[n++]);
            // Only the value 1 turns display on; any other integer leaves it off.
            data.isDisplay   = (temp == 1) ? true : false;
            data.displayCount = int.Parse(szData[n++]);

            // Rows go into a list rather than a dictionary, so repeated season levels are kept.
            // GetData returns the first of them in file order.
            lstData.Add(data);
        }
        tr.Close();

        return true;
    }

    /// <summary>
    /// Unlike the dictionary-backed tables, a missing level or an empty list returns null without
    /// logging anything.
    /// </summary>
    public static SeasonPitchingGuideData GetData(int seasonLevel)
    {
        if(Inst.lstData == null || Inst.lstData.Count <= 0)
            return null;

        foreach (SeasonPitchingGuideData data in Inst.lstData)
        {
            if (data.seasonLevel == seasonLevel)
                return data;
        }
        return null;
	}
}
