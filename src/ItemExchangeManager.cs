/*
 * Keeps every exchange offer by UID: the table offers built by Initilize, plus event offers
 * received from the server. Apply rebuilds the whole list and adds the server counts. Refresh
 * applies the result of one exchange, and the two Get overloads read the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemExchangeManager : Singleton<ItemExchangeManager> {

	private Dictionary<int , ItemExchangeData> datalist = new Dictionary<int, ItemExchangeData>();

	public void Initilize()
	{
		datalist.Clear();
		foreach(KeyValuePair<int, ItemExchangeTBLData> item in ItemExchangeTBL.GetData())
		{
			ItemExchangeData data = new ItemExchangeData();
			data.Apply(ItemExchangeData.Type.tbl , item.Value.nUID, 0 , 0, item.Value.nExchangeItemUID, item.Value.nExchangeMaxCount, item.Value.nPrice, item.Value.nMaterialItemUID, item.Value.nMaterialItemValue);
			datalist.Add(item.Value.nUID , data);
		}
	}

	public List<ItemExchangeData> Get(ITEM_FILTER_TYPE filter)
	{
		List<ItemExchangeData> result = new List<ItemExchangeData>();

		foreach(KeyValuePair<int, ItemExchangeData> item in datalist)
		{
			// An entry is included when every bit of its filter is set in the request. For
			// example, an entry filtered Package is returned for a request holding Package plus
			// other bits.
			if( (filter & item.Value.itemfilter) ==  item.Value.itemfilter)
			{
				result.Add(item.Value);
			}
		}
		return result;
	}

	public void Apply(Net.ExchangeInfo exchanginfo)
	{
		// Rebuilding first resets every count to zero, so the server counts below add onto fresh
		// entries instead of accumulating.
		Initilize();

		for(int i =0;i<exchanginfo.Itemlist.Count;i++)
		{
			ItemExchangeData data = Get(exchanginfo.Itemlist[i].nExchangeUID);
			if(data == null)
			{
				continue;
			}

			data.RefreshCurrentCount(exchanginfo.Itemlist[i].nCount);
		}

		for(int i =0;i<exchanginfo.eventItemlist.Count;i++)
		{
			Net.ExchangeEventItemInfo item = exchanginfo.eventItemlist[i];
			// An event whose nSeq already names a table offer or an earlier event is skipped, so
			// the first entry under that key stays.
			if(datalist.ContainsKey(item.nSeq))
			{
				continue;
			}

			ItemExchangeData data = new ItemExchangeData();
			data.Apply(ItemExchangeData.Type.Evnet , item.nSeq , item.nCount , item.nRemainSecond , item.nRewardItem  ,item.nMaxCount , item.nCost, item.nMatItemUID, item.nMatItemCount);
			datalist.Add(item.nSeq , data);
		}

	}

	public void Refresh(Net.ExchangeResultInfo exchanginfo)
	{
		ItemExchangeData data = Get(exchanginfo.nExchangeUID);
		if(data == null)
		{
			return;
		}
		data.RefreshCurrentCount(exchanginfo.nExchangeCount);

		// Every offer rechecks its materials against the current inventory, not only the one that
		// was exchanged.
		foreach(KeyValuePair<int, ItemExchangeData> item in datalist)
		{
			if(item.Value != null)
			{
				item.Value.Refresh();
			}
		}
	}

	public ItemExchangeData Get(int uid)
	{
		ItemExchangeData data = null;
		datalist.TryGetValue(uid , out data);
		return data;
	}
}
