/*
 * Tracks one collection: its table row and the card entries it requires. It moves the row's
 * NowState between Normal, NeedReward and Complete as cards are matched or withdrawn. The
 * constructor loads both by ID from tables. A completed collection has every entry marked active;
 * otherwise the state is derived from the entries as loaded. CheckingCollection2PB activates the
 * entries a card satisfies and raises NeedReward once all are active. CancleCollection2IQID
 * releases entries held by a given inventory card.
 */
using System.Collections.Generic;
public class CollectionData{

	public CollectionData(int collectionID, bool isComplete)
	{
		UniqueID = collectionID;

		basicData = CollectionTBL.GetDataFromCollectionID (UniqueID);
		componentList = CollectionListTBL.GetDataFromCollectionID (UniqueID);

		if (isComplete)
		{
			for (int i = 0; i < componentList.Count; i++)
			{
				componentList[i].IsActive = true;
			}
			// The state is written into the shared table row object, so other readers of that row
			// see it too.
			basicData.NowState = CollectionSeriesData.State.Complete;
		}
		else
		{
			CheckingCollectionState();
		}
	}

	#region 기본 정보
	private CollectionSeriesData basicData;
	public int UniqueID { get; private set;}

	public bool isValid
	{
		get { return (basicData == null ? false : true); }
	}
	public CollectionSeriesData.State State
	{
		get{return basicData.NowState;}
	}
	public int CardListCount
	{
		get{return componentList.Count;}
	}
	#endregion
	#region 컴포넌트 정보
	List<CollectionListItemData> componentList;
	#endregion
	public void OnState(CollectionSeriesData.State state)
	{
		basicData.NowState = state;
	}
	public void CheckingCollection2PB(PlayerBase pBase)
	{
		int count = 0;
		for (int i = 0; i < componentList.Count ; i++)
		{
			// An entry matches only if the card ID is equal, training EXP and enchant reach the
			// required values, and the entry is still free. The card's inventory unique ID is
			// stored so that deleting that card can release the entry.
			if (componentList[i].CardUID == pBase.playerID && pBase.trainingEXP >= componentList[i].CardExp &&
			    pBase.playerEnchant >= componentList[i].CardEnchantValue && componentList[i].IsActive == false)
			{
				componentList[i].IsActive = true;
				componentList[i].InvenCardUID = pBase.uniqueID;
			}

			if (componentList[i].IsActive == true)
				count++;
		}

		// An empty entry list also satisfies this test, with 0 equal to 0.
		if(count == componentList.Count)
			OnState(CollectionSeriesData.State.NeedReward);
	}

	public int CancleCollection2IQID(int carduID)
	{
		int CardUID = 0;
		for(int i =0; i < componentList.Count ; i++)
		{
			// Every entry held by this inventory card is released. The returned card ID is that of
			// the last one released, or 0 when none matched.
			if(componentList[i].IsActive == true && componentList[i].InvenCardUID == carduID)
			{
				componentList[i].IsActive = false;
				componentList[i].InvenCardUID = 0;
				CardUID = componentList[i].CardUID;
			}
		}

		// Only NeedReward falls back to Normal, and a Complete collection keeps its state.
		if(State == CollectionSeriesData.State.NeedReward && CardUID > 0)
			OnState(CollectionSeriesData.State.Normal);

		return CardUID;
	}

	public void CheckingCollectionState()
	{
		int count = 0;
		for(int i =0; i < componentList.Count ; i++)
		{
			if (componentList[i].IsActive == true)
				count++;
		}

		if(count == componentList.Count)
			OnState(CollectionSeriesData.State.NeedReward);
		else
			OnState(CollectionSeriesData.State.Normal);

	}

	public int HaveCardCount2Collection(out float OutPercent)
	{
		int haveCardCount = 0;
		for(int i =0; i < componentList.Count ; i++)
		{
			if(componentList[i].IsActive == true)
				haveCardCount++;
		}
		// Example: 3 active entries out of 4 gives 0.75, and OutPercent becomes 75.
		OutPercent = (float)haveCardCount / componentList.Count;
		OutPercent = OutPercent * 100f;
		return haveCardCount;
	}
	public  CollectionSeriesData GetBasicInfo()
	{
		return basicData;
	}
	public List<CollectionListItemData> GetCardInfo()
	{
		return componentList;
	}
}
