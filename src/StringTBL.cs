/*
 * Exposes the main string table as a singleton backed by a StringList. Each StringData holds one
 * string per country, and lookups default to Korea.
 */
using UnityEngine;


public class StringData
{
    public int stringID;
    public string[] szString = new string[(int)CountryType.Count];

    /// <summary>
    /// Indexes directly by country value; a value outside 0 to CountryType.Count - 1 throws
    /// IndexOutOfRangeException, and an unset slot returns null.
    /// </summary>
    public string GetString(int conuntryType = (int)CountryType.Korea)
    {
        return szString[conuntryType];
    }
}

public class StringTBL : Singleton<StringTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public StringTBL()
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
        return lstString.Load("TBL", "StringTBL", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }



    /// <summary>
    /// Passes the ID and country straight to the StringList without extra checks.
    /// </summary>
    public static string GetString(int stringID, int contryType = (int)CountryType.Korea)
    {
        return Inst.lstString.GetString(stringID, contryType);
    }

    #endregion

    #region [MEMBER VALIABLE] ...

    StringList lstString = new StringList("StringTBL");

    #endregion
}
