/*
 * Turns a game's batting or pitching record into an MVP score, using one weight per MvpStat loaded
 * from the TBL table into an array indexed by stat number. The static GetGamePlayPoint overloads
 * choose the batter or pitcher formula by the record's declared type and run it on the shared
 * instance.
 */
using UnityEngine;

public class SeasonGameMvpPointTBL : Singleton<SeasonGameMvpPointTBL>, ITable
{
    int[] points;

    public SeasonGameMvpPointTBL()
    {
        points = new int[(int)MvpStat.Max];
    }

    public override string ToString()
    {
        return string.Format("SeasonGameMvpPointTBL({0})", points.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonGameMvpPointTBL");
    }
    /// <summary>
    /// Zeroes the weights instead of dropping the array, so scoring after Destroy yields 0.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < points.Length; i++)
            points[i] = 0;
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        while (tr.ReadLine(out datas))
        {
            int index = 0;

            int stat = int.Parse(datas[index++]);
            int point = int.Parse(datas[index++]);

            // Stat numbers outside 0 to MvpStat.Max - 1 are ignored. A later row for the same stat
            // overwrites the earlier weight, and stats with no row keep weight 0.
            if (0 <= stat && stat < points.Length)
            {
                points[stat] = point;
            }
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Sums count times weight for HIT, Hit2, Hit3, Homerun, RBI and StealSuccess, counting only
    /// positive values. For example, with a Hit weight of 10 and a Homerun weight of 30, 2 hits and
    /// 1 home run give 50.
    /// </summary>
    int CalculatePoint(BatterRecord record)
    {
        int point = 0;

        int temp = record.HIT;
        if (0 < temp) point += temp * points[(int)MvpStat.Hit];

        temp = record.GetRecord(BatterRecord.Type.Hit2);
        if (0 < temp) point += temp * points[(int)MvpStat.Hit2];

        temp = record.GetRecord(BatterRecord.Type.Hit3);
        if (0 < temp) point += temp * points[(int)MvpStat.Hit3];

        temp = record.GetRecord(BatterRecord.Type.Homerun);
        if (0 < temp) point += temp * points[(int)MvpStat.Homerun];

        temp = record.GetRecord(BatterRecord.Type.RBI);
        if (0 < temp) point += temp * points[(int)MvpStat.RBI];

        temp = record.GetRecord(BatterRecord.Type.StealSuccess);
        if (0 < temp) point += temp * points[(int)MvpStat.StealSuccess];

        return point;
    }

    /// <summary>
    /// Uses the same sum for Win, Save, Hold, Outs and PStrikeOut, with PStrikeOut weighted by
    /// MvpStat.StrikeOut. Zero or negative counts add nothing.
    /// </summary>
    int CalculatePoint(PitcherRecord record)
    {
        int point = 0;

        int temp = record.GetRecord(PitcherRecord.Type.Win);
        if (0 < temp) point += temp * points[(int)MvpStat.Win];

        temp = record.GetRecord(PitcherRecord.Type.Save);
        if (0 < temp) point += temp * points[(int)MvpStat.Save];

        temp = record.GetRecord(PitcherRecord.Type.Hold);
        if (0 < temp) point += temp * points[(int)MvpStat.Hold];

        temp = record.GetRecord(PitcherRecord.Type.Outs);
        if (0 < temp) point += temp * points[(int)MvpStat.Outs];

        temp = record.GetRecord(PitcherRecord.Type.PStrikeOut);
        if (0 < temp) point += temp * points[(int)MvpStat.StrikeOut];

        return point;
    }

    public static int GetGamePlayPoint(BatterRecord record)
    {
        return Inst.CalculatePoint(record);
    }

    public static int GetGamePlayPoint(PitcherRecord record)
    {
        return Inst.CalculatePoint(record);
    }
}
