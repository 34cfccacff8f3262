/// <summary>
/// Reliever award scoring wraps its own pitcher scoring table, loaded from the reliever TBL file.
/// Relievers and starters therefore share one layout but keep separate bands.
/// </summary>
public class SeasonAwardPointRelieferTBL : Singleton<SeasonAwardPointRelieferTBL>, ITable
{
    SeasonAwardPointPitcherTBL tbl = new SeasonAwardPointPitcherTBL();

    public override string ToString()
    { return string.Format("SeasonAwardPointRelieferTBL({0})", tbl.ToString()); }

    public bool Initialize()
    { return tbl.LoadData("TBL", "SeasonAwardPointRelieferTBL"); }
    public void Destroy()
    { tbl.ClearData(); }

    public static int GetPoint(IRecord rec)
    {
        return Inst.tbl.GetPoint(rec);
    }
}
