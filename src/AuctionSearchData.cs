/*
 * Search criteria holding kind, year, team, player name and a list of positions, all reset to zero
 * or empty by the constructor and by ClearData.
 */
using System.Collections.Generic;

public class AuctionSearchData
{
    public int nKind = 0;
    public int nYear = 0;
    public int nTeam = 0;
    public List<int> nPosition = null;
    public string szPlayerName = string.Empty;

    public AuctionSearchData()
    {
        nKind = 0;
        nYear = 0;
        nTeam = 0;
        szPlayerName = string.Empty;
        nPosition = new List<int>();
    }

    public void ClearData()
    {
        nKind = 0;
        nYear = 0;
        nTeam = 0;
        szPlayerName = string.Empty;
        nPosition.Clear();
    }

    /// <summary>
    /// Copies the scalar fields and duplicates the positions into this instance's own list.
    /// </summary>
    public void Copy(AuctionSearchData copy)
    {
        nKind = copy.nKind;
        nYear = copy.nYear;
        nTeam = copy.nTeam;
        szPlayerName = copy.szPlayerName;

        if (null == nPosition)
            nPosition = new List<int>();
        nPosition.Clear();
        for (int count = 0; count < copy.nPosition.Count; count++)
            nPosition.Add(copy.nPosition[count]);
    }
}
