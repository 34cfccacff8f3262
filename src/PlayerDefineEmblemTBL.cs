/*
 * Loads player-defined emblem rows into a dictionary keyed by uID and returns one row per uID.
 * Initialize fills it through LoadData, Destroy clears it, and the static GetData reads the shared
 * instance Inst, logging and returning null for a missing uID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 플레이어 자체 생성 엠블럼(수동) 데이터
//-----------------------------------------------------
public class PlayerDefineEmblemData
{
    public int uID;
    public string kindName;
    public string emblemIcon;
    public string emblemIcon_Small;
    public int monthlyColorNo;
    public bool isLiveOverall;
    public string overallEquals;
    public string overallUp;
    public string overallDown;
};
//-----------------------------------------------------
// 플레이어 자체 생성 엠블럼(수동) 테이블
//-----------------------------------------------------
public class PlayerDefineEmblemTBL : Singleton<PlayerDefineEmblemTBL>, ITable
{
	/// <summary>
	/// A repeated uID, or a second Initialize without Destroy, makes Dictionary.Add throw.
	/// </summary>
	Dictionary<int, PlayerDefineEmblemData> dicData = null;
	
	public PlayerDefineEmblemTBL()
	{
		dicData = new Dictionary<int, PlayerDefineEmblemData>();
	}

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(PlayerDefineEmblemTBL).Name, dicData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "PlayerDefineEmblemTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// uID에 해당하는 엠블럼 데이터를 가져온다.
    /// </summary>
    /// <returns></returns>
    public static PlayerDefineEmblemData GetData(int uID)
    {
        PlayerDefineEmblemData data = null;
        if(!Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Inst.ToString(), uID);
        }
        return data;
    }
    #endregion
    
	bool LoadData(string path, string file)
	{
		TableReader cReader = new TableReader();
		
		if (!cReader.Open(path, file, false))
		{
			return false;
		}

        string[] buf;
        // Nine columns: uID, kind name, icon, small icon, monthly color number, live flag, then
        // the equal, up and down overall strings.
        while (cReader.ReadLine(out buf))
        {
			PlayerDefineEmblemData data = new PlayerDefineEmblemData();

            int i = 0;
			data.uID = int.Parse(buf[i++]);
			data.kindName = buf[i++];
			data.emblemIcon = buf[i++];
			data.emblemIcon_Small = buf[i++];
			data.monthlyColorNo = int.Parse(buf[i++]);
			// Any value above zero counts as true: 1 or 2 give true, 0 or -1 give false.
			data.isLiveOverall = int.Parse(buf[i++]) > 0 ? true : false;
			data.overallEquals = buf[i++];
            data.overallUp = buf[i++];
            data.overallDown = buf[i++];

			dicData.Add(data.uID, data);
        }

        cReader.Close();

		return true;
	}
}
