/// <summary>
/// Scores a batter's season for awards. Each table row supplies one scoring band for each of five
/// stats (average, hits, home runs, RBI and stolen bases), and GetPoint sums the points that the
/// five band lists give for a BatterRecord. Initialize must load the table before GetPoint is
/// called. Destroy empties all five lists; they stay parallel because every row adds exactly one
/// band to each.
/// </summary>
public class SeasonAwardPointFielderTBL : Singleton<SeasonAwardPointFielderTBL>, ITable
{
	FloatRecordPointList lstAVGPoint = new FloatRecordPointList();
    Int32RecordPointList lstHitPoint = new Int32RecordPointList();
    Int32RecordPointList lstHRPoint = new Int32RecordPointList();
    Int32RecordPointList lstRBIPoint = new Int32RecordPointList();
    Int32RecordPointList lstSBPoint = new Int32RecordPointList();

	public override string ToString()
	{ return string.Format("SeasonAwardPointFielderTBL({0},{1},{2},{3},{4})", lstAVGPoint.Count, lstHitPoint.Count, lstHRPoint.Count, lstRBIPoint.Count, lstSBPoint.Count); }

	public bool Initialize()
	{ return LoadData("TBL", "SeasonAwardPointFielderTBL"); }
	public void Destroy()
    {
        lstAVGPoint.Clear();
        lstHitPoint.Clear();
        lstHRPoint.Clear();
        lstRBIPoint.Clear();
        lstSBPoint.Clear();
    }

	/// <summary>
	/// Rows are appended, so loading again without Destroy keeps the earlier bands as well.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if ( tr.Open(path, file) == false )
			return false;

        string[] datas;
        // Each row must hold 15 columns: min, max and point for average, then the same three for
        // hits, home runs, RBI and stolen bases. A short row or a non-numeric cell throws.
        while (tr.ReadLine(out datas))
		{
			int index = 0;

            FloatRecordPoint   avg = new FloatRecordPoint();
            // Average bounds are parsed with the invariant culture, so a value such as 0.300 reads
            // the same under any device locale. Points are whole numbers.
            avg.minValue = float.Parse(datas[index++], System.Globalization.CultureInfo.InvariantCulture);
            avg.maxValue = float.Parse(datas[index++], System.Globalization.CultureInfo.InvariantCulture);
            avg.point = int.Parse(datas[index++]);
            lstAVGPoint.Add(avg);

            Int32RecordPoint hit = new Int32RecordPoint();
            hit.minValue = int.Parse(datas[index++]);
            hit.maxValue = int.Parse(datas[index++]);
            hit.point = int.Parse(datas[index++]);
            lstHitPoint.Add(hit);

            Int32RecordPoint hr = new Int32RecordPoint();
            hr.minValue = int.Parse(datas[index++]);
            hr.maxValue = int.Parse(datas[index++]);
            hr.point = int.Parse(datas[index++]);
            lstHRPoint.Add(hr);

            Int32RecordPoint rbi = new Int32RecordPoint();
            rbi.minValue = int.Parse(datas[index++]);
            rbi.maxValue = int.Parse(datas[index++]);
            rbi.point = int.Parse(datas[index++]);
            lstRBIPoint.Add(rbi);

            Int32RecordPoint sb = new Int32RecordPoint();
            sb.minValue = int.Parse(datas[index++]);
            sb.maxValue = int.Parse(datas[index++]);
            sb.point = int.Parse(datas[index++]);
            lstSBPoint.Add(sb);
        }

        tr.Close();
		return true;
	}

    public static int GetPoint(IRecord rec)
    {
        int point = 0;
        // Any record that is not a BatterRecord, including null, scores 0.
        BatterRecord data = rec as BatterRecord;
        if (data != null)
        {
            SeasonAwardPointFielderTBL inst = Inst;
            point += inst.lstAVGPoint.GetPoint(data.AVG);                   // 타율
            point += inst.lstHitPoint.GetPoint(data.HIT);                   // 안타
            point += inst.lstHRPoint.GetPoint(data.GetRecord(BatterRecord.Type.Homerun));   // 홈런
            point += inst.lstRBIPoint.GetPoint(data.GetRecord(BatterRecord.Type.RBI));  // 타점
            point += inst.lstSBPoint.GetPoint(data.GetRecord(BatterRecord.Type.StealSuccess));  // 도루
        }
        return point;
    }
}
