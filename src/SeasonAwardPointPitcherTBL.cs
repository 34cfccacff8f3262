/*
 * Holds the pitcher award bands and turns a PitcherRecord into a point total. It is not a
 * singleton, so each owner gets its own copy and chooses which file to load. Each row gives one
 * band for ERA, wins, outs, strikeouts and WHIP, and GetPoint sums what the five lists return for
 * those stats. ClearData empties all five lists together, so they stay in step.
 */
using System.Globalization;
using UnityEngine;

public class SeasonAwardPointPitcherTBL
{
    FloatRecordPointList lstERAPoint = new FloatRecordPointList();
    Int32RecordPointList lstWinPoint = new Int32RecordPointList();
    Int32RecordPointList lstOutPoint = new Int32RecordPointList();
    Int32RecordPointList lstSOPoint = new Int32RecordPointList();
    FloatRecordPointList lstWHIPPoint = new FloatRecordPointList();

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4}", lstERAPoint.Count, lstWinPoint.Count, lstOutPoint.Count, lstSOPoint.Count, lstWHIPPoint.Count);
    }

    public void ClearData()
    {
        lstERAPoint.Clear();
        lstWinPoint.Clear();
        lstOutPoint.Clear();
        lstSOPoint.Clear();
        lstWHIPPoint.Clear();
    }

    /// <summary>
    /// Rows are appended to the existing lists, so a second load without ClearData leaves both sets
    /// of bands in place. The method returns false only when the file cannot be opened.
    /// </summary>
    public bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        // Each row needs 15 columns: min, max and point for ERA, wins, outs, strikeouts and WHIP,
        // in that order. ERA and WHIP bounds are floats read with the invariant culture.
        while (tr.ReadLine(out datas))
        {
            int index = 0;

            FloatRecordPoint era = new FloatRecordPoint();
            era.minValue = float.Parse(datas[index++], CultureInfo.InvariantCulture);
            era.maxValue = float.Parse(datas[index++], CultureInfo.InvariantCulture);
            era.point = int.Parse(datas[index++]);
            lstERAPoint.Add(era);

            Int32RecordPoint win = new Int32RecordPoint();
            win.minValue = int.Parse(datas[index++]);
            win.maxValue = int.Parse(datas[index++]);
            win.point = int.Parse(datas[index++]);
            lstWinPoint.Add(win);

            Int32RecordPoint outs = new Int32RecordPoint();
            outs.minValue = int.Parse(datas[index++]);
            outs.maxValue = int.Parse(datas[index++]);
            outs.point = int.Parse(datas[index++]);
            lstOutPoint.Add(outs);

            Int32RecordPoint so = new Int32RecordPoint();
            so.minValue = int.Parse(datas[index++]);
            so.maxValue = int.Parse(datas[index++]);
            so.point = int.Parse(datas[index++]);
            lstSOPoint.Add(so);

            FloatRecordPoint whip = new FloatRecordPoint();
            whip.minValue = float.Parse(datas[index++], CultureInfo.InvariantCulture);
            whip.maxValue = float.Parse(datas[index++], CultureInfo.InvariantCulture);
            whip.point = int.Parse(datas[index++]);
            lstWHIPPoint.Add(whip);
        }

        tr.Close();
        return true;
    }

    public int GetPoint(IRecord rec)
    {
        int point = 0;
        // A null record, or one of another type, scores 0.
        PitcherRecord data = rec as PitcherRecord;
        if (data != null)
        {
            point += lstERAPoint.GetPoint(data.ERA);                                // 방어율
            point += lstWinPoint.GetPoint(data.GetRecord(PitcherRecord.Type.Win));              // 승
            point += lstOutPoint.GetPoint(data.GetRecord(PitcherRecord.Type.Outs));             // 아웃
            point += lstSOPoint.GetPoint(data.GetRecord(PitcherRecord.Type.PStrikeOut));        // 삼진
            point += lstWHIPPoint.GetPoint(data.WHIP);                              // 이닝당 출루허용율
        }
        return point;
    }
}
