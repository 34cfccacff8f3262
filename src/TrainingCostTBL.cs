using System.Collections.Generic;

/// <summary>
/// What training a card of one kind at one enchant level costs, step by step.
/// </summary>
public class TrainingCostData
{
    /// <summary>
    /// The cost of one training step: gold, a trainer item and how many, and the minutes it takes.
    /// </summary>
    public class Cost
    {
        public int trainingStep;
        public int trainingCostMoney;
        public int trainingCostItemKind;
        public int trainingCostItemCount;
        public int trainingClearTime;
    }

    public int cardKind;
    public int enchantStep;
    public List<Cost> lstCost = new List<Cost>();

    public int trainingMaxCount { get { return lstCost.Count; } }

    /// <summary>
    /// Steps start at 1; a step with no row gives null.
    /// </summary>
    public Cost GetCost(int trainingStep)
    {
        foreach (Cost cost in lstCost)
        {
            if (cost.trainingStep == trainingStep)
                return cost;
        }

        return null;
    }
}

/// <summary>
/// One row per card kind, enchant level and training step.
/// </summary>
public class TrainingCostTBL : Singleton<TrainingCostTBL>, ITable
{
    Dictionary<int, TrainingCostData> dicData = new Dictionary<int, TrainingCostData>();

    public override string ToString()
    {
        return string.Format("TrainingCostTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TrainingCostTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    static int MakeKey(int cardKind, int enchantStep)
    {
        return (cardKind << 16) | (enchantStep & 0xFFFF);
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            int index = 0;
            int cardKind = int.Parse(tokens[index++]);
            int enchantStep = int.Parse(tokens[index++]);

            TrainingCostData.Cost cost = new TrainingCostData.Cost();
            cost.trainingStep           = int.Parse(tokens[index++]);
            cost.trainingCostMoney      = int.Parse(tokens[index++]);
            cost.trainingCostItemKind   = int.Parse(tokens[index++]);
            cost.trainingCostItemCount  = int.Parse(tokens[index++]);
            cost.trainingClearTime      = int.Parse(tokens[index++]);

            TrainingCostData data = null;
            if (!dicData.TryGetValue(MakeKey(cardKind, enchantStep), out data))
            {
                data = new TrainingCostData();
                data.cardKind = cardKind;
                data.enchantStep = enchantStep;
                dicData.Add(MakeKey(cardKind, enchantStep), data);
            }
            data.lstCost.Add(cost);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when the card kind and enchant level have no rows.
    /// </summary>
    public static TrainingCostData GetData(int cardKind, int enchantStep)
    {
        TrainingCostData data = null;
        Inst.dicData.TryGetValue(MakeKey(cardKind, enchantStep), out data);
        return data;
    }
}
