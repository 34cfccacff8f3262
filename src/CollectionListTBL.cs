/*
 * Loads collection entry rows, each giving a collection UID, a card UID, a card exp and an enchant
 * value, and indexes them two ways: by collection UID to the list of its entries, and by card UID
 * to the list of collection UIDs that contain the card. Initialize must run before the static
 * lookups, because they read the singleton's dictionaries directly. Destroy empties both indexes
 * together, so they stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionListTBL : Singleton<CollectionListTBL>, ITable
{

    /// <summary>
    /// Key is the collection UniqueID and the value holds every row with that ID, in file order;
    /// the sorted dictionary enumerates keys in ascending order.
    /// </summary>
    SortedDictionary<int, List<CollectionListItemData>> dicCollectionList;

    /// <summary>
    /// Sort Version의 CollectionList
    /// CardUID로 찾을 수 있는 CollectionID(UID)의 리스트를 갖고 있는 Dictionary
    /// </summary>
    SortedDictionary<int, List<int>> dicSortCardIDCollectionList;
    

    public CollectionListTBL()
    {
        dicCollectionList = new SortedDictionary<int, List<CollectionListItemData>>();
        dicSortCardIDCollectionList = new SortedDictionary<int, List<int>>();
    }

    public override string ToString()
    {
        return string.Format("CollectionListTBL({0})", dicCollectionList.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CollectionListTBL");
    }

    public void Destroy()
    {
        dicCollectionList.Clear();
        dicSortCardIDCollectionList.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // When the table cannot be opened, nothing is added and Initialize reports false.
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            CollectionListItemData data = new CollectionListItemData();

            int col = 0;
            // Columns are read by position, so the table column order must match this sequence;
            // int.Parse throws on a non-numeric cell.
            data.UniqueID = int.Parse(row[col++]);                  // UID
            data.CardUID = int.Parse(row[col++]);                   // CardUID
            data.CardExp = int.Parse(row[col++]);                   // CardExp
            data.CardEnchantValue = int.Parse(row[col++]);          // CardEnchantValue

            // 기본 세팅
            // DB에서 읽어오는 Data에 추가되는 정보.
            data.IsActive = false;          // 획득여부
            data.InvenCardUID = 0;          // 인벤토리 카드 UID


            // Both indexes get one entry per row, so a card listed twice under collection 10 ends
            // up with [10, 10] in its collection ID list.
            push(data.UniqueID, data);
            pushCardID(data.CardUID, data.UniqueID);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Appends to the existing list for the key, or creates the list on the first row with that
    /// key.
    /// </summary>
    void push(int InputKey, CollectionListItemData InputValue)
    {
        List<CollectionListItemData> dataList = null;
        if (dicCollectionList.TryGetValue(InputKey, out dataList))
        {
            dataList.Add(InputValue);
        }
        else
        {
            dataList = new List<CollectionListItemData>();
            dataList.Add(InputValue);
            dicCollectionList.Add(InputKey, dataList);
        }
    }

    void pushCardID(int InputCardIDKey, int InputCollectionIDValue)
    {
        List<int> CollectionIDList = null;
        if(dicSortCardIDCollectionList.TryGetValue(InputCardIDKey, out CollectionIDList))
        {
            CollectionIDList.Add(InputCollectionIDValue);
        }
        else
        {
            CollectionIDList = new List<int>();
            CollectionIDList.Add(InputCollectionIDValue);
            dicSortCardIDCollectionList.Add(InputCardIDKey, CollectionIDList);
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, or null after logging an error when the
    /// collection ID is absent.
    /// </summary>
    public static List<CollectionListItemData> GetDataFromCollectionID(int inputID)
    {

        List<CollectionListItemData> result = null;
        if (!Singleton<CollectionListTBL>.Inst.dicCollectionList.TryGetValue(inputID, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : GetDataFromCollectionID :ID ({1}) is not exists!", Singleton<CollectionListTBL>.Inst.ToString(), inputID);
        }

        return result;

        
    }

    /// <summary>
    /// Returns null with no error log when the card is in no collection; the info log is written
    /// only on a hit.
    /// </summary>
    public static List<int> GetCollectionID2CardID(int InputCardID)
    {
        List<int> CollectionIDList = null;
        if (Singleton<CollectionListTBL>.Inst.dicSortCardIDCollectionList.TryGetValue(InputCardID, out CollectionIDList))
        {
            Debug.LogFormat("[COLLECTION] GetCollectionID2CardID : {0}", InputCardID);
        }

        return CollectionIDList;
    }

}
