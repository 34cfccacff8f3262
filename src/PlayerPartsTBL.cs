/*
 * Defines the per-part record and loads the PlayerPartsTBL table into a dictionary keyed by part
 * UID, which the static GetData serves. Each row holds ten fixed columns, then one nAtkEquip block
 * and one nDefEquip block, each EquipmentType.Max wide, read strictly in that order. Initialize
 * must run before lookups, and a missing UID logs an error and yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//----------------------------
// 파싱하려는 내역
// row0 : 파츠ID
// row1 : 년도
// row2 : 팀
// row3 : 선수이미지
// row4 : Sacle 값
// row5 : 모션파일
// row6 : 모션파일 뒤에 붙는 숫자
// row7 : 선수외형

public class PlayerPartsData
{
    /// <summary>
    /// Both arrays are sized to EquipmentType.Max and filled by LoadData from the columns after the
    /// ten fixed ones, with the nAtkEquip block coming first.
    /// </summary>
    public int[]    nAtkEquip = new int[(int)EquipmentType.Max];
    public int[]    nDefEquip = new int[(int)EquipmentType.Max];

    // 파츠 UID
    public int      nPartUID;
    // Year -------- 필터링을 위한 데이터
    public int      nYear;
    // Team -------- 필터링을 위한 데이터
    public int      nTeam;
    // Model Name
    public string   szName;
    // 스케일 UID
    public int      nScaleUID;
    // 모션명
    public string   szMotion;
    // 모션 서픽스
    public string   szNameTexture;
    // 파츠 외형
    public int      nBodyType;
    // 파츠 하의 외형
    public int      nPantsType;
    // 파츠 모자 외형
    public int      nCapType;

    public PlayerPartsData()
    {
    }
}

public class PlayerPartsTBL : Singleton< PlayerPartsTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary    < int, PlayerPartsData > dicData;

    public PlayerPartsTBL()
    {
        dicData = new Dictionary< int, PlayerPartsData >();
    }

    new public string ToString()
    {
        return string.Format("PlayerPartsTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerPartsTBL");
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
            PlayerPartsData data = new PlayerPartsData();

            // A single running index walks the row. For example, if EquipmentType.Max is 3, a row
            // needs 10 + 3 + 3 = 16 columns: indexes 0–9 for the fixed fields, 10–12 for nAtkEquip
            // and 13–15 for nDefEquip. A shorter row throws.
            int n = 0;
            
            data.nPartUID   = int.Parse( strData[n++] );
            data.nYear      = int.Parse( strData[n++] );
            data.nTeam      = int.Parse( strData[n++] );
            // szName, szMotion and szNameTexture are stored as the raw column text without
            // parsing. All the other fixed columns must be integers.
            data.szName     = strData[n++];
            data.nScaleUID  = int.Parse( strData[n++] );
            data.szMotion   = strData[n++];
            data.szNameTexture  = strData[n++];
            data.nBodyType  = int.Parse( strData[n++] );
            data.nPantsType = int.Parse( strData[n++] );
            data.nCapType   = int.Parse( strData[n++] );

            for( int i=0 ; i<data.nAtkEquip.Length ; ++i )
            {
                data.nAtkEquip[i] = int.Parse( strData[n++] );
            }

            for( int i=0 ; i<data.nDefEquip.Length ; ++i )
            {
                data.nDefEquip[i] = int.Parse( strData[n++] );
            }

            // Dictionary.Add throws on a repeated part UID, so every UID in the file must be
            // unique.
            dicData.Add(data.nPartUID, data);
        }
        tr.Close();

        return true;
    }

	public static PlayerPartsData GetData(int nPartsUID)
	{
		PlayerPartsData data = null;
		// On a miss, data stays null. The error is logged and null is returned, so callers must
		// check the result.
		if( Inst.dicData.TryGetValue(nPartsUID, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : parts({1}) is not exists!", Inst.ToString(), nPartsUID);
		}

		return data;
	}
}
