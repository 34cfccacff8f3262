/// <summary>
/// Starter award scoring uses the same pitcher scoring logic as relievers, but loads the starter
/// TBL file into its own instance, so the two band sets never mix.
/// </summary>
public class SeasonAwardPointStarterTBL : Singleton<SeasonAwardPointStarterTBL>, ITable
{
    SeasonAwardPointPitcherTBL tbl = new SeasonAwardPointPitcherTBL();

    public override string ToString()
    { return string.Format("SeasonAwardPointStarterTBL({0})", tbl.ToString()); }

    public bool Initialize()
    { return tbl.LoadData("TBL", "SeasonAwardPointStarterTBL"); }
    public void Destroy()
    { tbl.ClearData(); }

    public static int GetPoint(IRecord rec)
    {
        return Inst.tbl.GetPoint(rec);
    }
}
