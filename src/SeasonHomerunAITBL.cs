/*
 * Loads homerun AI settings per difficulty. Each row adds one min, max and value range to that
 * difficulty's list, and after the whole file is read every list is sorted by min, so GetData
 * hands out ranges in ascending order.
 */
using System.Collections.Generic;

public class SeasonHomerunAIData
{
    public SeasonHomerunAIData(int difficult)
    {
        this.difficult = difficult;
        randoms = new List<Random>();
    }
    public int difficult { get; private set; }
    public List<Random> randoms { get; private set; }

    public void Sort()
    {
        randoms.Sort(Random.Compare);
    }

    public class Random
    {
        public int min;
        public int max;
        public int value;

        /// <summary>
        /// Orders by min only, so ranges with the same min compare equal. Because List.Sort is not
        /// stable, their file order may change.
        /// </summary>
        static public int Compare(Random left, Random right)
        {
            if (left.min > right.min)
                return (1);
            else if (left.min < right.min)
                return (-1);

            return (0);
        }
    }
}


public class SeasonHomerunAITBL : Singleton<SeasonHomerunAITBL>, ITable
{
    Dictionary<int, SeasonHomerunAIData> dicData;

    public SeasonHomerunAITBL()
    {
        dicData = new Dictionary<int, SeasonHomerunAIData>();
    }

    public override string ToString()
    {
        return string.Format("SeasonHomerunAITBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonHomerunAITBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        while (tr.ReadLine(out datas))
        {
            SeasonHomerunAIData.Random random = new SeasonHomerunAIData.Random();
            int index = 0;

            int difficult = int.Parse(datas[index++]);
            random.min = int.Parse(datas[index++]);
            random.max = int.Parse(datas[index++]);
            random.value = int.Parse(datas[index++]);

            // Rows of one difficulty need not be adjacent: AddData creates the group the first
            // time a difficulty appears and appends to it afterwards.
            AddData(difficult, random);
        }

        // Sorting runs once, after every row is added, so the order holds however the rows were
        // laid out in the file.
        SortData();

        tr.Close();
        return true;
    }

    void AddData(int difficult, SeasonHomerunAIData.Random random)
    {
        SeasonHomerunAIData data = null;
        if(dicData.TryGetValue(difficult, out data) == false)
        {
            dicData.Add(difficult, data = new SeasonHomerunAIData(difficult));
        }

        data.randoms.Add(random);
    }

    void SortData()
    {
        foreach(var list in dicData)
        {
            list.Value.Sort();
        }
    }

    public static SeasonHomerunAIData GetData(int difficult)
    {
        SeasonHomerunAIData data = null;
        // An unknown difficulty is logged as an error, and null is returned.
        if (Inst.dicData.TryGetValue(difficult, out data) == false)
            UnityEngine.Debug.LogErrorFormat("[TBL] {0} : ai.level({1}) is not exists!", Inst.ToString(), difficult);

        return data;
    }
}
