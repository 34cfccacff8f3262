/*
 * Loads skill change costs from SkillChangeCostTBL into a dictionary keyed by player kind, and
 * serves them through the static GetData. Each row must have at least three integer columns, and
 * the first one becomes the key. Initialize must run before lookups, and a kind with no row gives
 * null after an error is logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//-----------------------------
// 파싱하려는 내역
// row0 : 선수종류
// row1 : 스킬 교체비용(게임머니)
// row2 : 스킬 교체비용(캐쉬)
//-----------------------------

public class SkillChangeCostData
{
    public int      playerKind;                     // 선수종류
    public int      skillChangeMoney;               // 스킬 교체비용(게임머니)
    public int      skillChangeCash;                // 스킬 교체비용(캐쉬)
}

public class SkillChangeCostTBL : Singleton<SkillChangeCostTBL>, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary<int, SkillChangeCostData> dicData;

    public SkillChangeCostTBL()
    {
        dicData = new Dictionary<int, SkillChangeCostData>();
    }

    new public string ToString()
    {
        return string.Format("SkillChangeCostTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SkillChangeCostTBL");
    }

    public void Destroy()
    {
        // Clearing the dictionary lets a later Initialize reload it without duplicate-key
        // failures.
        dicData.Clear();
    }

    //===========================================================
    // <T> 데이터를 읽어 온다 ===================================
    //===========================================================
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
        {
            return false;
        }

        string[] strData = null;
        while (tr.ReadLine(out strData) == true)
        {
            SkillChangeCostData data = new SkillChangeCostData();

            int n = 0;
            data.playerKind           = int.Parse(strData[n++]);
            data.skillChangeMoney     = int.Parse(strData[n++]);
            data.skillChangeCash      = int.Parse(strData[n++]);
            // Dictionary.Add throws if a player kind appears twice, so the file needs one row per
            // kind.
            dicData.Add(data.playerKind, data);
        }
        tr.Close();

        return true;
    }

    //===========================================================
	public static SkillChangeCostData GetData( int playerKind )
	{
		SkillChangeCostData data = null;
		// On a miss, null is returned after logging, so callers must check it before reading the
		// cost fields.
		if( Inst.dicData.TryGetValue(playerKind, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), playerKind);
		}

		return data;
	}
}
