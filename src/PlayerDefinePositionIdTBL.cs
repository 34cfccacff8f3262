/*
 * Reads the PlayerDefinePositionIdTBL table into a dictionary keyed by the first column of each
 * row. The static GetData then looks entries up by PlayerPosition. Initialize must run before any
 * lookup, because GetData reads the shared instance's dictionary and only logs when a key is
 * missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//----------------------------
// 파싱하려는 내역
// row0 : ID
// row1 : 스트링ID
// row2 : 공통스트링ID
//----------------------------

public class PlayerDefinePositionIdTBL : Singleton< PlayerDefinePositionIdTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary    < int, PlayerDefinePositionIdData > dicData;

    /// <summary>
    /// The dictionary starts empty and Initialize fills it. Destroy has to clear it before a second
    /// Initialize, because reloading into a filled dictionary would hit duplicate keys.
    /// </summary>
    public PlayerDefinePositionIdTBL()
    {
        dicData = new Dictionary< int, PlayerDefinePositionIdData >();
    }

    new public string ToString()
    {
        return string.Format("PlayerDefinePositionIdTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePositionIdTBL");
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
        // Each line read becomes one entry. A line with fewer than three fields, or with a
        // non-integer field, throws and ends the load. Dictionary.Add also throws on a repeated
        // uID.
        while( tr.ReadLine(out strData) == true )
        {
            PlayerDefinePositionIdData data = new PlayerDefinePositionIdData();

            int n = 0;

            data.uID         = int.Parse( strData[n++] );
            data.stringID    = int.Parse( strData[n++] );
            data.commonStrID = int.Parse( strData[n++] );

            dicData.Add(data.uID, data);
        }
        tr.Close();

        return true;
    }

    public static PlayerDefinePositionIdData GetData(PlayerPosition pos)
    {
        PlayerDefinePositionIdData data = null;
        // The enum's integer value is the key, so PlayerPosition values must match the uID column
        // in the file. On a miss, data stays null and null is returned after the error is logged.
        if( Inst.dicData.TryGetValue((int)pos, out data) == false )
        {
            Debug.LogErrorFormat("[TBL] {0} : pos({1}) is not exists!", Inst.ToString(), pos.ToString());
        }

        return data;
    }
}
