/*
 * Builds a fixed row of three Element_PriceSlot objects from a pooled prefab inside a grid and
 * fills them from a goods entry's slot list. Awake creates the pool and the list. Setup rebuilds
 * the three empty slots. Adjust applies each slot entry to the slot with the same index and
 * selects only the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsPriceListUI : MonoBehaviour
{
    #region Variable

    GameObjectPool goPool_Slot;
    private List<Element_PriceSlot> slotList;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private GameObject prefab;

    /// <summary>
    /// Copied into each slot when it is created, so it must be assigned before Setup.
    /// </summary>
    public dgOnUIEventArg1 onClickSlot;

    #endregion Variable

    #region Basic Method

    private void Awake()
    {
        if (null == goPool_Slot)
        {
            goPool_Slot = GameObjectPool.MakeComponent(this.gameObject, prefab, 3, 1);
        }

        if (null == slotList)
        {
            slotList = new List<Element_PriceSlot>();
        }
    }

    #endregion Basic Method

    #region Custom Method

    public void Cleanup()
    {
        goPool_Slot = null;
        if (null != slotList) slotList.Clear();
        slotList = null;
    }
    
    public void Setup()
    {
        // Returns the grid's pooled children to the pool and drops the old slot references before
        // three new slots are taken.
        goPool_Slot.Remove(grid.gameObject);
        slotList.Clear();

        SetupSlot(0);
        SetupSlot(1);
        SetupSlot(2);

        grid.repositionNow = true;
    }

    private GameObject SetupSlot(int slotIdx)
    {
        GameObject go = goPool_Slot.AddChild(grid.gameObject);
        if (null == go) return null;

        Element_PriceSlot slot = go.GetComponent<Element_PriceSlot>();
        if (null == slot) return null;

        slot.onClickSlot = this.onClickSlot;
        slot.Setup(slotIdx);

        slotList.Add(slot);

        return go;
    }

    public void Adjust(GoodsData goodsData)
    {
        // Entries past index 2 match no slot, and null entries are skipped, which leaves that slot
        // in its Setup state. E.g. three entries fill slots 0, 1 and 2, with slot 0 selected.
        for (int idx = 0; idx < goodsData.slotData.Count; ++idx)
        {
            if (null == goodsData.slotData[idx]) continue;

            foreach (Element_PriceSlot slot in slotList)
            {
                if (slot.slotIdx != idx) continue;

                slot.Apply(goodsData, goodsData.slotData[idx], CheckDayLimitItem(goodsData), idx == 0);
                break;
            }
        }
    }

    private bool CheckDayLimitItem(GoodsData goods)
    {
        ItemTBLData item = ItemTBL.GetData(goods.itemUID);
        if(item == null)
        {
            Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return false;
        }

        return item.itemProperty == 2 ? true : false;
    }

    #endregion Custom Method
}
