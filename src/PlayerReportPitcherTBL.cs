/*
 * Loads per-player weight arrays from PlayerReportPitcherTBL into a dictionary keyed by player ID.
 * Each row is the ID, three ignored columns, PitcherCourse.Max course weights and then
 * PitchType.Max pitch-type weights. GetData returns null after logging when the ID is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//----------------------------
// 파싱하려는 내역
// row0 : PlayerID
//----------------------------

public class PlayerReportPitcherData
{
    public int playerID;
    public int[] courseWeight;          // 코스 가중치
    public int[] pitchWeight;           // 구종 가중치

	public PlayerReportPitcherData()
	{
        // PitcherCourse.Max is used as an array length without a cast, so it is an integer value;
        // PitchType.Max is an enum member and needs one. Both arrays must be allocated before
        // LoadData writes into them.
        courseWeight = new int[PitcherCourse.Max];
        pitchWeight = new int[(int)PitchType.Max];
    }
}

//----------------------------
public class PlayerReportPitcherTBL : Singleton<PlayerReportPitcherTBL>, ITable
{
    Dictionary<int, PlayerReportPitcherData> dicData;

    public PlayerReportPitcherTBL()
    {
        dicData = new Dictionary<int, PlayerReportPitcherData>();
    }

    new public string ToString()
    {
        return string.Format( "PlayerReportPitcherTBL({0})", dicData.Count );
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerReportPitcherTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData( string path, string file )
    {
        TableReader tr = new TableReader();
        if( tr.Open(path, file ) == false )
        {
            return false;
        }

        // 데이터를 읽어 온다
        string[] strData = null;
        while( tr.ReadLine( out strData ) == true )
        {
            PlayerReportPitcherData data = new PlayerReportPitcherData();

            int n = 0;

            data.playerID = int.Parse( strData[n++] );
            // Columns 1 to 3 are skipped unread.
            n++;
            n++;
            n++;
            // For example, if PitcherCourse.Max is 9 and PitchType.Max is 5, course weights come
            // from columns 4–12 and pitch weights from columns 13–17.
            for( int i=0 ; i<PitcherCourse.Max ; ++i )
            {
                data.courseWeight[i] = int.Parse( strData[n++] );
            }
            for( int i=0 ; i<(int)PitchType.Max ; ++i )
            {
                data.pitchWeight[i] = int.Parse( strData[n++] );
            }

            // A repeated player ID makes Dictionary.Add throw and stops the load.
            dicData.Add(data.playerID, data);
        }
        tr.Close();

        return true;
    }

    public static PlayerReportPitcherData GetData(int playerID)
    {
		PlayerReportPitcherData data = null;
		// On a miss, data stays null, and null is returned after the error is logged.
		if( Inst.dicData.TryGetValue(playerID, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", Inst.ToString(), playerID);
		}

		return data;
	}
}
