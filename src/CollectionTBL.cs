using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One collection series row plus its runtime reward state.
/// </summary>
public class CollectionSeriesData
{
    public enum State
    {
        Normal,
        NeedReward,
        Complete,
    }

    public int UniqueID;
    public int Group;
    public int Name;
    public int NameEx;
    public int DisplayIndex;
    public int RewardItemID;
    public int RewardItemCount;
    public int Image;
    public bool isSpecial;

    public State NowState;

    /// <summary>
    /// LG_지출 관련 연맹 납품 콘텐츠 추가에 따른 컬럼 추가
    /// 1. 콜렉션 시리즈 테이블에 컬럼 추가(연맹 납품 품목 여부에 따라 (1 : 품목, 0 : not 품목)).
    /// 2. 클라이언트 데이터에도 반영.
    /// 3. 연맹 납품 품목만 보여주는 UI에 적용.
    /// </summary>
    public int league;

}

/// <summary>
/// Keeps rows by UID for lookup and a list of UIDs in file order for iteration.
/// </summary>
public class CollectionTBL : Singleton<CollectionTBL>, ITable
{

    Dictionary<int, CollectionSeriesData> dicData;
    List<int> listData;

    public CollectionTBL()
    {
        dicData = new Dictionary<int, CollectionSeriesData>();
        listData = new List<int>();
    }

    public override string ToString()
    {
        return string.Format("CollectionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CollectionTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        listData.Clear();
    }

    /// <summary>
    /// The league column comes after isSpecial in the file, so the read order must match the table
    /// layout even though NowState is set in between.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            CollectionSeriesData data = new CollectionSeriesData();

            int col = 0;
            data.UniqueID = int.Parse(row[col++]);              // UID
            data.Group = int.Parse(row[col++]);                 // 그룹
            data.Name = int.Parse(row[col++]);                  // 콜렉션 리스트 형태로 표시하는 이름
            data.NameEx = int.Parse(row[col++]);                // 콜렉션 디테일로 표시하는 이름
            data.DisplayIndex = int.Parse(row[col++]);          // 콜렉션 리스트에 표시 순서
            data.RewardItemID = int.Parse(row[col++]);          // 리워드 아이템
            data.RewardItemCount = int.Parse(row[col++]);       // 리워드 아이템 개수
            data.Image = int.Parse(row[col++]);                 // 이미지
            // Only the value 1 counts as special; any other number reads as false.
            data.isSpecial = int.Parse(row[col++]) == 1;        // 스페셜 효과
            data.NowState = CollectionSeriesData.State.Normal; // 현재 상태
            data.league = int.Parse(row[col++]);                // 연맹 납품 품목

            // Dictionary.Add throws on a duplicate UID, which aborts the load partway with both
            // collections half filled.
            dicData.Add(data.UniqueID, data);
            listData.Add(data.UniqueID);
        }
        reader.Close();
        return true;
    }

    public static CollectionSeriesData GetDataFromCollectionID(int inputID)
    {

        CollectionSeriesData result = null;
        if (!Singleton<CollectionTBL>.Inst.dicData.TryGetValue(inputID, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : CollectionSeriesData :ID ({1}) is not exists!", Singleton<CollectionTBL>.Inst.ToString(), inputID);
        }

        return result;
    }

    /// <summary>
    /// Returns the live internal list, so a caller that edits it changes the table for everyone.
    /// </summary>
    public static List<int> GetCollectionIDList()
    {
        return Singleton<CollectionTBL>.Inst.listData;
    }
}
