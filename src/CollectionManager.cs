/*
 * Keeps every collection in a dictionary sorted by collection ID and updates their progress as
 * cards are gained, gain EXP or are deleted. SettingInitCollection must run first: it builds the
 * entries from the table IDs and the completed IDs passed in. The Checking methods map a card ID
 * to the collection IDs that use it and let each Normal collection test the card. Grouping and
 * notice queries read the resulting states for display.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CollectionManager:Singleton<CollectionManager>{

	SortedDictionary<int,CollectionData> CollectionList = new SortedDictionary<int,CollectionData>();

	public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

	/// <summary>
	/// roadTBL is only read here; when it is true, the ID list stays empty and initialisation only
	/// clears the existing entries.
	/// </summary>
	bool roadTBL {get;set;}
	bool IsCheckLineup {get;set;}

	public int GetCompleteCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, CollectionData> kvp in CollectionList)
		{
			if(kvp.Value.State == CollectionSeriesData.State.Complete)
				count++;
		}
		return count;
	}
	public void SettingInitCollection(List<int> ceompleteIDs)
	{

		List<int> tableIDList = new List<int>();
		if (roadTBL == false)
		{
			tableIDList = CollectionTBL.GetCollectionIDList();
		}

		// Because the dictionary is cleared first, the lookup below finds an ID only when the
		// table list repeats it, and the first entry for that ID is kept.
		if (CollectionList.Count >0)
		{
			CollectionList.Clear();
		}
		
		for (int i = 0 ; i < tableIDList.Count ; i++)
		{
			CollectionData tempData = null;
			bool isComplete = false;

			if(CollectionList.TryGetValue(tableIDList[i],out tempData))
			{

			}else
			{
				// A linear scan of the completed IDs is made for each table ID, and a match builds
				// the collection as already complete.
				for(int j = 0; j < ceompleteIDs.Count; j++)
				{
					if(ceompleteIDs[j] == tableIDList[i])
					{
						isComplete = true;
						Debug.LogFormat("[COLLECTION] complete  ID :  {0}",ceompleteIDs[j]);
					}
				}

				tempData = new CollectionData (tableIDList[i],isComplete);
				CollectionList.Add(tableIDList[i],tempData);
			}
		}
	}

	public void CheckingCard(PlayerBase pBase)
	{
		if (pBase == null)
			return;

		List<int> IDlist = CollectionListTBL.GetCollectionID2CardID (pBase.playerID);
		if (IDlist != null)
		{
			for(int i = 0 ; i < IDlist.Count ; i++)
			{
				CollectionData Data;
				if(CollectionList.TryGetValue(IDlist[i],out Data))
				{
					if(Data.State == CollectionSeriesData.State.Normal)
						Data.CheckingCollection2PB(pBase);
				}
			}
		}
	}

	public void CheckingCardLogin(List<PlayerBase> pBases)
	{
		// count drops by one for each card scanned and becomes i + 1 when card i brings a
		// collection to NeedReward. The loop then stops after that card.
		int count = -1;
		if (pBases == null)
			return;

		for (int i = 0; i < pBases.Count; i++)
		{
			List<int> IDlist = CollectionListTBL.GetCollectionID2CardID(pBases[i].playerID);
			count--;
			if (IDlist != null)
			{
				for (int j = 0; j < IDlist.Count; j++)
				{
					CollectionData Data;
					if (CollectionList.TryGetValue(IDlist[j], out Data))
					{
						if (Data.State == CollectionSeriesData.State.Normal)
						{
							Data.CheckingCollection2PB(pBases[i]);
							if (Data.State == CollectionSeriesData.State.NeedReward)
								count = i + 1;
						}
					}
				}
			}
			if (count > 0)
				break;
		}

		if (count == pBases.Count && count < 0)
			IsCheckLineup = true;
	}
	public void CheckingCardLineup()
	{
		// The full lineup scan runs once; after it, IsCheckLineup stays true and later calls
		// return immediately.
		if (IsCheckLineup == true)
			return;

		for (int i = 0; i < cardMgr.cardCount; i++)
			CheckingCard(cardMgr.cards[i]);

		IsCheckLineup = true;
	}
	public void CheckingDeleteCard(PlayerBase pBase)
	{
		if (pBase == null)
			return;
		int cardID = 0;
		int carduID = pBase.uniqueID;
		List<int> IDlist = CollectionListTBL.GetCollectionID2CardID(pBase.playerID);

		if (IDlist != null)
		{
			for (int i = 0; i < IDlist.Count; i++)
			{
				CollectionData Data;
				if (CollectionList.TryGetValue(IDlist[i], out Data))
				{
					// Complete collections keep their entries when a card is deleted.
					if(Data.State !=  CollectionSeriesData.State.Complete)
					{
						cardID = Data.CancleCollection2IQID(carduID);
						if(cardID>0)
						{
							// When an entry is released, another owned card with the same card ID
							// is looked up and re-tested so it can fill the freed slot.
							// CancleCollection2IQID has already returned NeedReward to Normal, so
							// that re-test is not skipped.
							PlayerBase card = cardMgr.FindCard2CardID(cardID);
							if(card != null)
								CheckingCard(card);
						}
					}
				}
			}
		}
		
	}

	public void CheckingCard(Match.GameReward reward)
	{
		
		for(int i = 0 ; i < reward.addExpList.Count ; i++)
		{
			int pID = reward.addExpList[i].pID;
			int uID = reward.addExpList[i].uID;

			List<int> IDlist = CollectionListTBL.GetCollectionID2CardID (pID);
			if (IDlist != null)
			{
				// The owned card is found by its unique ID from the reward entry, so its updated
				// EXP is what gets tested.
				PlayerBase pBase = Manage.Utility.FindPlayerCard(uID);
				if(pBase != null)
				{
					for(int j = 0 ; j < IDlist.Count ; j++)
					{
						CollectionData Data;
						if(CollectionList.TryGetValue(IDlist[j],out Data))
						{
							if(Data.State == CollectionSeriesData.State.Normal)
								Data.CheckingCollection2PB(pBase);
						}
					}
				}
			}

		
		}
	}

	public void SettingRewardCollection(int collectionID)
	{
		CollectionData Data;
		if (CollectionList.TryGetValue (collectionID, out Data))
		{
			Data.OnState(CollectionSeriesData.State.Complete);
		}
	}

	public CollectionData GetMyCollectionInfo(int collectionID)
	{
		CollectionData Data;
		if(CollectionList.TryGetValue(collectionID,out Data))
		{
			return Data;
		}
		return null;
	}
	/// <summary>
	/// Groups are built from the NeedReward, then Normal, then remaining states, in that order.
	/// Within each group's list, claimable collections come first, then Normal ones sorted by
	/// progress, then completed ones.
	/// </summary>
	public Dictionary<int,List<CollectionData>> GetMyCollectionIDList2Group()
	{
		Dictionary<int,List<CollectionData>> collectionGroup = new Dictionary<int, List<CollectionData>>();
		List<CollectionData> dataListRwd = new List<CollectionData>();
		List<CollectionData> dataListLock = new List<CollectionData>();
		List<CollectionData> dataListComp = new List<CollectionData>();
		foreach (KeyValuePair<int, CollectionData> kvp in CollectionList)
		{
			if(kvp.Value.State == CollectionSeriesData.State.NeedReward)
				dataListRwd.Add(kvp.Value);
			else if(kvp.Value.State == CollectionSeriesData.State.Normal)
				dataListLock.Add(kvp.Value);
			else
				dataListComp.Add(kvp.Value);
		}

		// Only the Normal list is sorted; the other two keep the ascending ID order of the sorted
		// dictionary.
		dataListLock.Sort (new CollectionListComparePercent ());

		for(int i = 0 ; i < dataListRwd.Count ; i++)
		{
			List<CollectionData> tmpData = null;
			if(collectionGroup.TryGetValue(dataListRwd[i].GetBasicInfo().Group, out tmpData))
			{
				tmpData.Add(dataListRwd[i]);
			}else
			{
				tmpData = new List<CollectionData>();
				tmpData.Add(dataListRwd[i]);
				collectionGroup.Add(dataListRwd[i].GetBasicInfo().Group ,tmpData);	
			}
		}

		for(int i = 0 ; i < dataListLock.Count ; i++)
		{
			List<CollectionData> tmpData = null;
			if(collectionGroup.TryGetValue(dataListLock[i].GetBasicInfo().Group, out tmpData))
			{
				tmpData.Add(dataListLock[i]);
			}else
			{
				tmpData = new List<CollectionData>();
				tmpData.Add(dataListLock[i]);
				collectionGroup.Add(dataListLock[i].GetBasicInfo().Group ,tmpData);	
			}
		}

		for(int i = 0 ; i < dataListComp.Count ; i++)
		{
			List<CollectionData> tmpData = null;
			if(collectionGroup.TryGetValue(dataListComp[i].GetBasicInfo().Group, out tmpData))
			{
				tmpData.Add(dataListComp[i]);
			}else
			{
				tmpData = new List<CollectionData>();
				tmpData.Add(dataListComp[i]);
				collectionGroup.Add(dataListComp[i].GetBasicInfo().Group ,tmpData);	
			}
		}

		return collectionGroup;
	}

	public bool GetNotice()
	{
		int count = 0;
		foreach (KeyValuePair<int, CollectionData> kvp in CollectionList)
		{
			if(kvp.Value.State == CollectionSeriesData.State.NeedReward)
				count++;
		}
		if(count > 0 )
			return true;

		return false;
	}
}

/// <summary>
/// Orders collections by Group ascending. Within a group, a higher completion percent comes first,
/// and equal percents are ordered by DisplayIndex ascending. Example: in the same group, 75 against
/// 50 gives 50.CompareTo(75), which is negative, so the 75 percent collection sorts first.
/// </summary>
public class CollectionListComparePercent : IComparer<CollectionData>
{
	float Lpercent = 0; 
	float Rpercent = 0;
	int Lindex = 0;
	int Rindex = 0;
	

	public int Compare(CollectionData left, CollectionData right)
	{
		left.HaveCardCount2Collection(out Lpercent);
		right.HaveCardCount2Collection(out Rpercent);


		Lindex = left.GetBasicInfo().DisplayIndex; 
		Rindex = right.GetBasicInfo().DisplayIndex;
		
		if (left.GetBasicInfo().Group == right.GetBasicInfo().Group)
		{
			if(Lpercent == Rpercent)
			{
				
				return Lindex.CompareTo(Rindex);

			}
			else
			{
				return Rpercent.CompareTo(Lpercent);
			}
		}
		
		return left.GetBasicInfo().Group.CompareTo(right.GetBasicInfo().Group);
	}
}
