/*
 * Loads broadcast rows (obtain type, condition, value, message string ID) into a list in file
 * order and turns an obtain type into a localized message format. The lookup compares only the
 * obtain type, so the first row for a type wins and its condition and value are never consulted
 * here.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class CommonBroadCastData
{
    public byte btObtainType;		//enum E_BroadCastType 획득구분
    public byte btCondition;		//enum E_BroadCastCondition 동작
    public int nValue;				
    public int nMessage;			//String.ID
}

public class CommonBroadCastTBL : Singleton<CommonBroadCastTBL>, ITable
{
    List<CommonBroadCastData> lstData;

    public CommonBroadCastTBL()
    {
        lstData = new List<CommonBroadCastData>();
    }

    public override string ToString()
    {
        return string.Format("CommonBroadCastTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonBroadCastTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            CommonBroadCastData data = new CommonBroadCastData();

            int col = 0;
            data.btObtainType = byte.Parse(row[col++]);
            data.btCondition = byte.Parse(row[col++]);
            data.nValue = int.Parse(row[col++]);
            data.nMessage = int.Parse(row[col++]);
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear scan in file order. The int is narrowed to byte in an unchecked context, so 257
    /// becomes 1 and matches rows of type 1.
    /// </summary>
    bool TryGetData(int obtainType, out CommonBroadCastData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].btObtainType == (byte)obtainType)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    /// <summary>
    /// Returns string.Empty after logging an error when no row matches; otherwise resolves the
    /// message ID through Utility.GetString.
    /// </summary>
    public static string GetMsgFormat(int obtaonType)
    {
		CommonBroadCastData data = null;
        if (!Singleton<CommonBroadCastTBL>.Inst.TryGetData(obtaonType, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<CommonBroadCastTBL>.Inst.ToString(), obtaonType);
            return string.Empty;
        }

        return Utility.GetString(data.nMessage);
    }
}
