/*
 * Previews feeding experience items to one player card. Apply stores the card and builds one
 * ExpPoint per inventory exp item. CalculateAdd and CalculateSub then move one item's selected
 * count by one and recompute the pending experience and the level it reaches, without changing the
 * card itself. Reset returns to the card's own level and experience and empties the item list, so
 * Apply must come before any other call that reads playerBase.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpPoint
{
	public ExpPoint()
	{
		expValue = 0;
		invenUID = 0;
		itemCurCount = 0;
		itemUseCount = 0;
	}
	
	public ExpPoint(int itemCount, int itemUseCount, int exp, int uID)
	{
		itemCurCount = itemCount;
		this.itemUseCount = itemUseCount;
		expValue = exp;
		invenUID = uID;
	}
	
	public int itemCurCount{get; private set;}
	public int itemUseCount{get; private set;}
	public int expValue{get; private set;}
	public int invenUID{get; private set;}
	
	public void SetExpValue(int expValue)
	{
		this.expValue = expValue;
	}
	
	public void SetInvenUID(int uniqueID)
	{
		this.invenUID = uniqueID;	
	}
	
	public void SetItemCount(int itemCount)
	{
		this.itemCurCount = itemCount;
	}
	
	public void SetItemUseCount(int itemUseCount)
	{
		this.itemUseCount = itemUseCount;
	}
	
	/// <summary>
	/// Clamps at zero, so removing from an item with no uses selected leaves its count at 0.
	/// </summary>
	public void AddItemUseCount(int itemUseCount)
	{
		this.itemUseCount += itemUseCount;
		if(this.itemUseCount < 0)
		{
			this.itemUseCount = 0;
		}
	}
}

public class PlayerExp
{
	public PlayerExp()
	{

	}

	public int trainingPoint
	{
		get
		{
			// Adds to the card's current points the level-up points given from playerLevel + 1 up
			// to the previewed nextLevel.
			return playerBase.trainingPoint + Manage.Utility.GetTotalLevelupGivePoint(playerBase.cardKind, (playerBase.playerLevel + 1), nextLevel);
		}
	}

	public int addExpData{get; private set;}
	public int maxLevelData
	{
		get
		{
			return (playerBase == null ? 0 : Manage.Utility.GetMaxPlayerLevel(playerBase.cardKind));
		}
	}
	
	public void Apply(PlayerBase pBase)
	{
		playerBase = pBase;
		SetListData();
	}

	private void SetListData()
	{
		Reset();

		List<ItemData> itemList = null;
		Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.ExpItem, out itemList);

		if(itemList.Count == 0)
		{
			return;
		}

		foreach(ItemData iData in itemList)
		{
			ExpPoint data = new ExpPoint(iData.nStackCount, 0, iData.nItemEffValue, iData.nUniqueID);
			if(data != null)
			{
				listExpPoint.Add(data);
			}
		}
	}
	
	public void Reset()
	{
		nextLevel = playerBase.playerLevel;
		totalExp = playerBase.trainingEXP;
		addExpData = 0;
		if(listExpPoint != null)
		{
			listExpPoint.Clear();
		}
	}
	
	public ExpPoint GetExpPoint(int index)
	{
		// A negative index isn't caught here and makes the list indexer throw.
		if(listExpPoint.Count <= index)
		{
			Debug.LogErrorFormat("ExpPoint {0}index is not exist!", index);
			return null;	
		}
		return listExpPoint[index];	
	}
	
	public void CalculateAdd(int index)
	{	
		GetExpPoint(index).AddItemUseCount(1);
		addExpData += GetExpPoint(index).expValue;
		totalExp = playerBase.trainingEXP + addExpData;
		// Example: trainingEXP 100 and two uses of a 50-exp item give addExpData 100 and totalExp
		// 200, and nextLevel becomes the level the table assigns to 200.
		nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp);
	}
	
	public void CalculateSub(int index)
	{
		GetExpPoint(index).AddItemUseCount(-1);
		addExpData -= GetExpPoint(index).expValue;
		totalExp = playerBase.trainingEXP + addExpData;
		nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp);
	}

	public PlayerBase playerBase;
	public int totalExp;
	public int nextLevel;
	public List<ExpPoint> listExpPoint = new List<ExpPoint>(4);
}
