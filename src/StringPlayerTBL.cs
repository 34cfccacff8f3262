/*
 * Exposes the player string table as a singleton. Loading, clearing and lookups all go to one
 * StringList created for that table, and GetString defaults to the Korea column.
 */
using UnityEngine;


public class StringPlayerTBL : Singleton<StringPlayerTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public StringPlayerTBL()
    {
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        return lstString.Load("TBL", "StringPlayerTBL", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }


    public static StringData GetData(int stringID)
    {
        return Inst.lstString.GetData(stringID);
    }

    public static string GetString(int stringID, int contryType = (int)CountryType.Korea)
    {
        return Inst.lstString.GetString(stringID, contryType);
    }

    #endregion

    #region [MEMBER VALIABLE] ...

    /// <summary>
    /// Created by the field initializer, so it already exists when the empty constructor runs.
    /// </summary>
    StringList lstString = new StringList("StringPlayerTBL");

    #endregion
}
