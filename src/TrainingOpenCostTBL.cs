/// <summary>
/// A single row: the cash it costs to open a training slot.
/// </summary>
public class TrainingOpenCostTBL : Singleton<TrainingOpenCostTBL>, ITable
{
    /// <summary>
    /// Zero until LoadData reads the file's first row, and zero again after Destroy.
    /// </summary>
    int startCost;

    public override string ToString()
    {
        return string.Format("TrainingOpenCostTBL({0})", startCost);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TrainingOpenCostTBL");
    }

    public void Destroy()
    {
        startCost = 0;
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        // Only the first token of the first row is read and later rows are ignored. An empty file
        // leaves the cost at its previous value, yet LoadData still returns true.
        if (reader.ReadLine(out tokens))
            startCost = int.Parse(tokens[0]);

        reader.Close();
        return true;
    }

    public int GetStartCost()
    {
        return startCost;
    }
}
