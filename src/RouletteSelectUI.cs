/*
 * Fills a scrolling grid with one RouletteSelectSlotUI per roulette type that has data. Slot
 * objects come from a GameObjectPool that Init creates once. Apply first returns earlier slots to
 * the pool, so calling it again rebuilds the list, and it wires the given click callbacks into
 * each slot.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class RouletteSelectUI : UIBase
{
    [SerializeField]
    private UILabel label_RefreshDesc;
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private GameObject prefabItem;     // 모양 아이템 프리팹

    private GameObjectPool goPool { get; set; }

    private RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }

    public override void Init()
    {
        if(null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, prefabItem, 2);  
        }
        
        UIUtil.SetLabel(label_RefreshDesc, 936126);
    }
    public override void Clear()
    {
        ClearItem();
    }

    public void Apply(Action<Roulette.eType> onClickSlot, Action<Roulette.eType> onClickView)
    {
        ClearItem();

        // Walks the enum from GOLD through CASH inclusive, so it depends on their declared order;
        // a type without data gets no slot.
        for (Roulette.eType i = Roulette.eType.GOLD; i <= Roulette.eType.CASH; ++i)
        {
            Roulette.RouletteData rouletteData = rouletteMgr.GetRouletteData(i);

            if(null == rouletteData)
            {
                continue;
            }

            GameObject goItem = goPool.AddChild(uiGrid.gameObject);

            if(null != goItem)
            {
                RouletteSelectSlotUI slotUI = goItem.GetComponent<RouletteSelectSlotUI>();

                if(null != slotUI)
                {
                    // Init runs before Apply on each slot drawn from the pool, and the click
                    // callbacks are set only after the slot is filled.
                    slotUI.Init();
                    slotUI.Apply(rouletteData);

                    slotUI.onClickRouletteItem = onClickSlot;
                    slotUI.onClickRouletteItemView = onClickView;
                }
            }
        }

        uiScrollView.ResetPosition();
        uiGrid.Reposition();
    }

    /// <summary>
    /// Does nothing before Init has made the pool. The scroll reset and grid reposition happen only
    /// when Remove reports true.
    /// </summary>
    private void ClearItem()
    {
        if(null == goPool)
        {
            return;
        }

        if(true == goPool.Remove(uiGrid.gameObject))
        {
            uiScrollView.ResetPosition();
            uiGrid.repositionNow = true;
        }
    }
}
