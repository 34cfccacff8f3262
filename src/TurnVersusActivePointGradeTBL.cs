/*
 * Reads grade bands of activity points from a table file, keeps them sorted by lower bound and
 * finds the band for a point total. Each band carries a name id, two icon names, gold and three
 * item rewards. LoadData parses every row in a fixed column order and sorts once after the whole
 * file is read. GetDataByPoint then scans that sorted list from the lowest band up.
 */
using System.Collections.Generic;

/// <summary>
/// One grade band of activity points, from GradeMin to GradeMax inclusive, and its rewards.
/// </summary>
public class TurnVersusActivePointGrade
{
    public int GradeMin;
    public int GradeMax;
    public int GradeName;
    public string MainGradeIcon;
    public string SubGradeIcon;
    public int RewardGold;
    /// <summary>
    /// Both arrays are sized by RewardCount when the object is made, and LoadData fills slot i of
    /// each from the same pair of columns.
    /// </summary>
    public int[] RewardItem = new int[TurnVersusActivePointGradeTBL.RewardCount];
    public int[] RewardItemValue = new int[TurnVersusActivePointGradeTBL.RewardCount];
}

/// <summary>
/// Grade bands in ascending order of points.
/// </summary>
public class TurnVersusActivePointGradeTBL : Singleton<TurnVersusActivePointGradeTBL>, ITable
{
    /// <summary>
    /// A row must carry 6 + 2 × RewardCount columns, which is 12 at a count of 3, because LoadData
    /// reads one item-and-count pair for each reward; a shorter row makes the indexing throw.
    /// </summary>
    public const int RewardCount = 3;

    List<TurnVersusActivePointGrade> lstData = new List<TurnVersusActivePointGrade>();

    public override string ToString()
    {
        return string.Format("TurnVersusActivePointGradeTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TurnVersusActivePointGradeTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            TurnVersusActivePointGrade data = new TurnVersusActivePointGrade();
            int index = 0;

            data.GradeMin       = int.Parse(tokens[index++]);
            data.GradeMax       = int.Parse(tokens[index++]);
            data.GradeName      = int.Parse(tokens[index++]);
            data.MainGradeIcon  = tokens[index++];
            data.SubGradeIcon   = tokens[index++];
            data.RewardGold     = int.Parse(tokens[index++]);
            // Columns alternate between item and count. With 3 rewards, the columns from index 6
            // onward (counting from 0) run item1, count1, item2, count2, item3, count3.
            for (int i = 0; i < RewardCount; i++)
            {
                data.RewardItem[i]      = int.Parse(tokens[index++]);
                data.RewardItemValue[i] = int.Parse(tokens[index++]);
            }

            lstData.Add(data);
        }
        reader.Close();

        // The sort uses only GradeMin, and List.Sort is not stable, so bands with the same
        // GradeMin keep no fixed order.
        lstData.Sort((left, right) => left.GradeMin.CompareTo(right.GradeMin));
        return true;
    }

    public static List<TurnVersusActivePointGrade> GetDataList()
    {
        return Inst.lstData;
    }

    /// <summary>
    /// The band holding the point. A point above every band gives the last band; a point below
    /// every band gives null.
    /// </summary>
    public static TurnVersusActivePointGrade GetDataByPoint(int point)
    {
        List<TurnVersusActivePointGrade> list = Inst.lstData;
        for (int i = 0; i < list.Count; i++)
        {
            // The first band that contains the point wins. With bands 0–99 and 100–199, a point of
            // 100 gives the second band. If bands overlap, the one with the lower GradeMin is
            // returned.
            if (list[i].GradeMin <= point && point <= list[i].GradeMax)
                return list[i];
        }

        // A point above the last band's GradeMax, such as 250 when the top band ends at 199, falls
        // back to that band. A point in a gap between two bands gives null, and so does any point
        // when the table is empty.
        if (0 < list.Count && list[list.Count - 1].GradeMax < point)
            return list[list.Count - 1];

        return null;
    }
}
