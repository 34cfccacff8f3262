/*
 * Loads enchant display rows into a list; each row is an inclusive enchant range with border, icon
 * and effect names in large and small sizes. The static GetData scans the shared instance Inst for
 * the first row whose range holds a value. Initialize fills the list through LoadData, and Destroy
 * clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 플레이어 자체 생성 인챈트 데이터
//-----------------------------------------------------
public class PlayerDefineEnchantData
{
    public int uID;
    public int enchant_min;
    public int enchant_max;
    public string enchantBorder_L;
    public string effectEnchantBorder_L;
    public string enchantBorder_S;
    public string effectEnchantBorder_S;
    public string enchantIcon_L;
    public string effectEnchantIcon_L;
    public string enchantIcon_S;
    public string effectEnchantIcon_S;
};

//-----------------------------------------------------
// 플레이어 자체 생성 인챈트 테이블
//-----------------------------------------------------
public class PlayerDefineEnchantTBL : Singleton<PlayerDefineEnchantTBL>, ITable
{
    /// <summary>
    /// File order decides which row wins when ranges overlap.
    /// </summary>
    List<PlayerDefineEnchantData> lstData = null;
	
	public PlayerDefineEnchantTBL()
	{
        lstData = new List<PlayerDefineEnchantData>();
	}

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(PlayerDefineEnchantTBL).Name, lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "PlayerDefineEnchantTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// 인챈트 수치가 속한 범위의 인챈트 데이터를 가져온다.
    /// </summary>
    /// <returns></returns>
    public static PlayerDefineEnchantData GetData(int enchant)
    {
        foreach (PlayerDefineEnchantData data in Inst.lstData)
        {
            // Both ends are inclusive: with a row of min 1 and max 5, enchant 5 matches and 6 does
            // not.
            if (data.enchant_min <= enchant && data.enchant_max >= enchant)
            {
                return data;
            }
        }

        // Unlike most tables here, a miss returns null without logging an error.
        return null;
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
        // Eleven columns: uID, min, max, then eight names in the order large border, its effect,
        // small border, its effect, large icon, its effect, small icon, its effect.
        while (cReader.ReadLine(out buf))
        {
			PlayerDefineEnchantData data = new PlayerDefineEnchantData();

            int i = 0;
			data.uID = int.Parse(buf[i++]);
			data.enchant_min = int.Parse(buf[i++]);
			data.enchant_max = int.Parse(buf[i++]);
			data.enchantBorder_L = buf[i++];
			data.effectEnchantBorder_L = buf[i++];
			data.enchantBorder_S = buf[i++];
            data.effectEnchantBorder_S = buf[i++];
            data.enchantIcon_L = buf[i++];
            data.effectEnchantIcon_L = buf[i++];
            data.enchantIcon_S = buf[i++];
            data.effectEnchantIcon_S = buf[i++];

            lstData.Add(data);
        }

        cReader.Close();

		return true;
	}
}
