/// <summary>
/// Holds three integers read from the single data row of TBL/ManagePieceAddTBL, kept in one
/// ManagePieceAddData instance that the static getters read through Inst.
/// </summary>
public class ManagePieceAddData
{
    public int pieceAddValue;
    public int pieceAddCount;
    public int pieceAddCostCash;
}

public class ManagePieceAddTBL : Singleton<ManagePieceAddTBL>, ITable
{
    /// <summary>
    /// Created in the constructor, so the getters return zeros until a row has been loaded.
    /// </summary>
    private ManagePieceAddData data;

    public ManagePieceAddTBL()
    {
        data = new ManagePieceAddData();
    }

    public new string ToString()
    {
        return string.Format("ManagePieceAddTBL({0})", data.pieceAddValue);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManagePieceAddTBL");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        string[] field;
        // Only the first row is read and later rows are ignored; an empty table leaves all three
        // values at 0 while LoadData still returns true.
        if (tableReader.ReadLine(out field))
        {
            var num = 0;
            data.pieceAddValue = int.Parse(field[num++]);
            data.pieceAddCount = int.Parse(field[num++]);
            data.pieceAddCostCash = int.Parse(field[num++]);
        }
        tableReader.Close();
        return true;
    }

    public static ManagePieceAddData GetData()
    {
        return Inst.data;
    }

    /// <summary>
    /// Each getter falls back to 0 when GetData yields null.
    /// </summary>
    public static int GetPieceAddValue()
    {
        return GetData() == null ? 0 : GetData().pieceAddValue;
    }

    public static int GetPieceAddCount()
    {
        return GetData() == null ? 0 : GetData().pieceAddCount;
    }

    public static int GetPieceAddCostCash()
    {
        return GetData() == null ? 0 : GetData().pieceAddCostCash;
    }
}
