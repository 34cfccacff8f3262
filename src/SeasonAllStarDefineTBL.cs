/*
 * Reads the two all-star team ids from the first row of the TBL table into static fields of
 * SeasonAllStarDefine. Rows after the first are never read.
 */
using UnityEngine;

public class SeasonAllStarDefineTBL : Singleton<SeasonAllStarDefineTBL>, ITable
{
    public SeasonAllStarDefineTBL()
    {

    }

    public override string ToString()
    {
        return "SeasonAllStarDefineTBL";
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonAllStarDefineTBL");
    }
    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        // Columns past the second are walked but ignored, and a row with only one column sets only
        // aTeamID.
        if (tr.ReadLine(out datas))
        {
            for (int index = 0; index < datas.Length; index++)
            {
                switch (index)
                {
                    case 0: SeasonAllStarDefine.aTeamID = int.Parse(datas[index]); break;
                    case 1: SeasonAllStarDefine.bTeamID = int.Parse(datas[index]); break;
                }
            }
        }

        tr.Close();
        return true;
    }
}
