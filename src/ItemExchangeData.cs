/// <summary>
/// Holds one exchange offer: a reward item bought for a cost and up to four material items. Its
/// state becomes Disable when the inventory lacks a material and Complete once the exchange limit
/// is reached. Apply fills the offer and checks materials against ItemManager; Refresh repeats only
/// the material check.
/// </summary>
public class ItemExchangeData  {

	public enum State
	{
		Enable,
		Disable,
		Complete,
	}

	public enum Type
	{
		tbl,
		Evnet,
	}

	public ItemExchangeData.Type type;

	public ItemExchangeData.State state;

	public int ExchangeUID;
	public int CurrentCount;
	public int RewardItem;
	public int ExchangeMax;
	public int Cost;
	public ExpireTimer RemainTime = new ExpireTimer();
	public int[] MaterialUID = new int[4];
	public int[] MaterailCount = new int[4];
	public int[] InvenID = new int[4];

	public ITEM_FILTER_TYPE itemfilter = ITEM_FILTER_TYPE.Package;


	public void Apply(Type _type , int _ExchangeUID , int _CurrentCount , int _RemainTime, int _RewardItem, int _ExchangeMax, int _Cost, int[] _MaterialUID, int[] _MaterailCount)
	{
		type = _type;
		ExchangeUID = _ExchangeUID;
		CurrentCount = _CurrentCount;
		RewardItem = _RewardItem;
		ExchangeMax = _ExchangeMax;
		Cost = _Cost;
		RemainTime.Active(_RemainTime);


		// The slot arrays are four long, so the input arrays need at least four entries. A
		// material ID of 0 with no matching item is an empty slot and does not disable the offer.
		for(int i =0;i<MaterialUID.Length;i++)
		{
			MaterialUID[i] = _MaterialUID[i];
			MaterailCount[i] = _MaterailCount[i];

			ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(_MaterialUID[i]);
			if(item != null)
			{
				if(MaterailCount[i] > item.nStackCount)
				{
					state = State.Disable;
				}
				InvenID[i] = item.nUniqueID;
			}
			else if(MaterialUID[i] != 0)
			{
				state = State.Disable;
			}
		}

		ItemTBLData RewardItemData = ItemTBL.GetData(_RewardItem);
		if(RewardItemData != null)
		{
			// Filter value 2 maps to Package and 5 to Item. Any other value, or a missing table
			// row, keeps the current filter, which defaults to Package.
			if(RewardItemData.itemFilter == 2)
			{
				itemfilter = ITEM_FILTER_TYPE.Package;
			}
			else if(RewardItemData.itemFilter == 5)
			{
				itemfilter = ITEM_FILTER_TYPE.Item;
			}
		}
	}

	public void RefreshCurrentCount(int count)
	{
		CurrentCount += count;
		// ExchangeMax 0 means no limit. With ExchangeMax 3 and CurrentCount 2, adding 1 gives 3
		// and sets Complete.
		if(ExchangeMax != 0 && CurrentCount >= ExchangeMax)
		{
			state = State.Complete;
		}
	}

	public void Refresh()
	{
		for(int i =0;i<MaterialUID.Length;i++)
		{
			ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(MaterialUID[i]);
			if(item != null)
			{
				if(MaterailCount[i] > item.nStackCount)
				{
					state = State.Disable;
				}
			}
			else if(MaterialUID[i] != 0)
			{
				state = State.Disable;
			}
		}
	}
}
