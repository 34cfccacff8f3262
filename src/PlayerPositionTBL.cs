/*
 * Loads PlayerPositionTBL into a dictionary keyed by each row's UID, where each entry holds one
 * integer per PlayerPosition. GetData looks up an ID and returns null after logging when it is
 * absent. Initialize must have filled the table first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//----------------------------
// 파싱하려는 내역
// row0 : UID
//----------------------------
public class PlayerPositionData
{
    public int uID;
    /// <summary>
    /// Indexed by PlayerPosition, one value per position from DH up to Max.
    /// </summary>
    public int[] position = new int[ (int)PlayerPosition.Max ];

	public PlayerPositionData()
	{
	}
}

public class PlayerPositionTBL : Singleton< PlayerPositionTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary    < int, PlayerPositionData > dicData;

    public PlayerPositionTBL()
    {
        dicData = new Dictionary< int, PlayerPositionData >();
    }

    new public string ToString()
    {
        return string.Format("PlayerPositionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerPositionTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }


    //===========================================================
    // <T> 데이터를 읽어 온다 ===================================
    //===========================================================
    private bool LoadData( string path, string file )
    {
        TableReader tr = new TableReader();
        if( tr.Open(path, file ) == false )
        {
            return false;
        }

        string[]    strData = null;
        while( tr.ReadLine(out strData) == true )
        {
            PlayerPositionData data = new PlayerPositionData();

            int n = 0;

            data.uID = int.Parse( strData[n++] );
            // Columns 1 to 3 are skipped without being read, so the per-position values start at
            // column 4.
            n++;
            n++;
            n++;
            // One value per position from DH up to Max.
            for( int i = (int)PlayerPosition.DH; i < (int)PlayerPosition.Max; ++i)
            {
                // Slots below PlayerPosition.DH are never written and stay 0. For example, if DH
                // is 1 and Max is 11, columns 4–13 fill position[1] through position[10].
                data.position[i] = int.Parse( strData[n++] );
            }

            // A repeated UID makes Dictionary.Add throw, which ends the load.
            dicData.Add(data.uID, data);
        }
        tr.Close();

        return true;
    }

    public static PlayerPositionData GetData( int playerID )
    {
        PlayerPositionData data = null;
        // The parameter is used directly as the UID key. On a miss, null is returned after
        // logging.
        if( Inst.dicData.TryGetValue(playerID, out data) == false )
        {
            Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", Inst.ToString(), playerID);
        }

        return data;
    }
}
