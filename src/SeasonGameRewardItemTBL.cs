/*
 * Loads the reward item pools for finished season games, grouped by a key built from play mode and
 * result, and returns either a whole pool or a random draw from it. LoadData builds the groups
 * through AddRewardItem, and both GetRewardItems overloads rebuild the same key from the caller's
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SeasonGameRewardItemTBL : Singleton<SeasonGameRewardItemTBL>, ITable
{
    Dictionary<int, List<ItemUnit>> dicData;

    public SeasonGameRewardItemTBL()
    {
        dicData = new Dictionary<int, List<ItemUnit>>();
    }

    public override string ToString()
    {
        return string.Format("SeasonGameRewardItemTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonGameRewardItemTBL");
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

        // lastKey and lstItem carry the current group from row to row, so a run of rows with the
        // same key skips the dictionary lookup. Rows with the same key that are not adjacent still
        // merge, through TryGetValue.
        int lastKey = 0;
        List<ItemUnit> lstItem = null;

        string[] datas;
        while (tr.ReadLine(out datas))
        {
            int index = 0;

            int use = int.Parse(datas[index++]);
            int result = int.Parse(datas[index++]);
            int point = int.Parse(datas[index++]);
            // The fourth column is skipped, so each row needs at least five columns.
            index++;
            int value = int.Parse(datas[index++]);

            AddRewardItem(MakeKey(use, result), new ItemUnit(point, value), ref lastKey, ref lstItem);

        }

        tr.Close();
        return true;
    }

    void AddRewardItem(int key, ItemUnit reward, ref int lstKey, ref List<ItemUnit> lstItem)
    {
        if (null == lstItem || key != lstKey)
        {
            lstKey = key;
            if (dicData.TryGetValue(lstKey, out lstItem) == false)
            {
                lstItem = new List<ItemUnit>();
                dicData.Add(lstKey, lstItem);
            }
        }

        lstItem.Add(reward);
    }

    /// <summary>
    /// Mode goes in the high 16 bits; for example, mode 2 with result 1 gives 131073.
    /// </summary>
    static int MakeKey(int mode, int result)
    {
        return (mode << 16) + result;
    }

    static int MakeKey(bool isUseTicket, bool isQuick, bool isWinGame)
    {
        // Without a ticket the mode is 1 whatever isQuick is; with a ticket it is 3 for quick and
        // 2 otherwise. A win maps to result 1 and a loss to result 2.
        int mode = isUseTicket ? (isQuick ? 3 : 2) : 1;
        int win = isWinGame ? 1 : 2;

        return MakeKey(mode, win);
    }

    public static List<ItemUnit> GetRewardItems(bool isUseTicket, bool isQuick, bool isWinGame)
    {
        int key = MakeKey(isUseTicket, isQuick, isWinGame);

        List<ItemUnit> item = null;
        if (Inst.dicData.TryGetValue(key, out item) == false)
            Debug.LogErrorFormat("[TBL] {0} : reward({1},{2},{3}) is not exists!", Inst.ToString(), isUseTicket ? "ticket" : "non-ticket", isQuick ? "quick" : "normal", isWinGame ? "win" : "lose");

        return item;
    }

    /// <summary>
    /// Shuffles the pool into random Guid order and takes count + 1 items, keeping one spare in
    /// case skipItem is drawn. It then keeps up to count items that are not equal to skipItem. For
    /// example, with count 2 and a draw of A, skip, B, the result is A, B. A pool smaller than
    /// count yields fewer items, and a negative count throws in the List constructor.
    /// </summary>
    public static List<ItemUnit> GetRewardItems(bool isUseTicket, bool isQuick, bool isWinGame, int count, ItemUnit skipItem)
    {
        List<ItemUnit> item = GetRewardItems(isUseTicket, isQuick, isWinGame);
        if (null == item)
            return null;

        List<ItemUnit> rewardItems = new List<ItemUnit>(count);

        var query = item
                        .OrderBy(arg => Guid.NewGuid())
                        .Take(count + 1)
                        .ToList();

        foreach (var it in query)
        {
            if (skipItem.IsEqual(it) == false)
                rewardItems.Add(it);

            if (count <= rewardItems.Count)
                break;
        }
        return rewardItems;
    }
}
