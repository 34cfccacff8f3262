/*
 * Training screen view that builds three pooled training slot items under a grid and relays their
 * button events to callbacks the owning scene sets. Init creates the pool before filling the grid,
 * since the grid is built from it. Apply then fills slots by list position from the slot data and
 * updates the trainer info bar. Items are given 1 to 3 in Setup but addressed by 0-based list
 * position in GetSlot, while OpenItemList matches on each item's slotIndex. Clear stops the slot
 * coroutines and hands the grid back to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 트레이닝씬 UI
/// </summary>
public class TrainingSceneUI : UIBase
{
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private TrainingInfoBarUI infoBarUI;
    [SerializeField]
    private GameObject prefab;
    /// <summary>
    /// Created once by Init_Pool and kept for later Init calls.
    /// </summary>
    private GameObjectPool pool;
    /// <summary>
    /// Number of slot items the grid holds; it is also passed to the pool when the pool is made.
    /// </summary>
    private const int max = 3;
    
    public TrainingListItemUI.OnClick onClickUnLock = null;
    public TrainingListItemUI.OnClick onClickPlayerSlot = null;
    public TrainingListItemUI.OnClick onClickTrainingStart = null;
    public TrainingListItemUI.OnClick onClickSelectPlayer = null;
    public TrainingListItemUI.OnClick onClickTrainingComplete = null;
    public TrainingListItemUI.OnClick onClickOpenItemSlot = null;
    public TrainingListItemUI.OnClick onClickCloseItemSlot = null;
    public TrainingHelpItemListUI.dgOnClickUseItem onClickUseItem = null;
    public TrainingListItemUI.OnClick onClickTrainingCancel = null;

    public dgOnUIEvent onAddTrainer = null;
    public dgOnUIEventArg1 onPlayerDetail = null;
    public List<TrainingListItemUI> lstTrainingListItem = new List<TrainingListItemUI>();

    #region 초기화
    public override void Init()
    {
        base.Init();

        Init_Pool();
        Init_Grid();
        infoBarUI.Init();
    }

    public override void Clear()
    {
        // Coroutines are stopped while lstTrainingListItem still holds the items; clearing the
        // list first would skip them.
        StopTrainingCoroutines();

        lstTrainingListItem.Clear();
        pool.Remove(grid.gameObject);

        base.Clear();
    }

    private void Init_Pool()
    {
        if (null == pool)
        {
            pool = GameObjectPool.MakeComponent(gameObject, prefab, max, 1);
        }
    }

    private void Init_Grid()
    {
        lstTrainingListItem.Clear();

        // The list is emptied and the grid handed back to the pool before rebuilding, matching
        // what Clear does.
        pool.Remove(grid.gameObject);

        // i runs from 1 to 3 and is the number given to Setup. A null pooled object skips that
        // number, so the list can hold fewer than three items.
        for (byte i = 1; i <= max; ++i)
        {
            GameObject go = pool.AddChild(grid.gameObject);
            if (null == go)
            {
                continue;
            }

            TrainingListItemUI itemUI = go.GetComponent<TrainingListItemUI>();
            if (null != itemUI)
            {
                itemUI.Setup(i);

                // 이벤트 연결
                Apply_TrainingListItemUI(itemUI);

                lstTrainingListItem.Add(itemUI);
            }
        }
    }
    #endregion

    #region 이벤트
    private void Apply_TrainingListItemUI(TrainingListItemUI item)
    {
        item.onClickUnLock = OnClickUnLock;
        item.onClickPlayerSlot = OnClickPlayerSlot;
        item.onClickSelectPlayer = OnClickSelectPlayer;
        item.onClickTrainingStart = OnClickTrainingStart;
        item.onClickTrainingComplete = OnClickTrainingComplete;
        item.onClickOpenItemList = OnClickOpenItemSlot;
        item.onClickUseItem = OnClickUseItem;
        item.onClickTrainingCancel = OnClickTrainingCancel;

        // The info bar callback is set again for every item, with the same value each time.
        infoBarUI.onAddTrainer = OnAddTrainer;
        item.onPlayerDetail = OnPlayerDetail;
    }
    #endregion

    #region 정보 갱신
    public void Apply(List<TrainingSlotData> lstSlot
                      , List<ItemData> lstTraingHelpItem
                      , List<ItemData> lstTrainer)
    {
        Adjust_Slot(lstSlot, lstTraingHelpItem);
        Adjust_InfoBar(lstTrainer);
    }

    private void Adjust_Slot(List<TrainingSlotData> lstSlot, List<ItemData> lstItem)
    {
        int i = 0;

        // Data index i goes to the i-th item. Data beyond the number of items finds no item and is
        // skipped.
        for (; i < lstSlot.Count; i++)
        {
            TrainingListItemUI item = GetSlot(i);
            if (item != null)
            {
                item.Apply(lstSlot[i], lstItem);
            }
        }

        // For example, with two slot entries and three items, items 0 and 1 get data and item 2 is
        // given null here.
        if (lstSlot.Count < lstTrainingListItem.Count)
        {
            for (; i < lstTrainingListItem.Count; i++)
            {
                TrainingListItemUI item = GetSlot(i);
                if (item != null)
                {
                    item.Apply(null, lstItem);
                }
            }

        }
    }

    /// <summary>
    /// 트레이닝 도움아이템 (트레이너) 보유 수량 갱신
    /// </summary>
    /// <param name="lstItem"></param>
    public void Adjust_HelpItemList(List<ItemData> lstItem)
    {
        foreach (TrainingListItemUI item in lstTrainingListItem)
		{
            item.Adjust_Item(lstItem);
        }
    }

    public void Adjust_Slot(PlayerBase pb)
    {
        foreach (TrainingListItemUI item in lstTrainingListItem)
		{
            // Only the first item whose card matches the player is updated; the loop stops there.
            if (pb.uniqueID == item.data.cardUID)
            {
                item.Adjust_Player(pb);
                return;
            }
        }
    }

    public void Adjust_InfoBar(List<ItemData> lstItem)
    {
        // A null trainer list leaves the info bar unchanged.
        if (null == lstItem)
        {
            return;
        }

        infoBarUI.Apply(lstItem);
    }

    private TrainingListItemUI GetSlot(int slotIndex)
    {
        int i = 0;

        // Walks the list counting positions; a negative or too-large index returns null.
        foreach (TrainingListItemUI item in lstTrainingListItem)
		{
            if (slotIndex == i)
            {
                return item;
            }

            i++;
        }

        return null;
    }
    #endregion
    
    public void OpenItemList(byte slotIndex)
    {
        foreach (TrainingListItemUI item in lstTrainingListItem)
		{
            // Every item not matching slotIndex is closed, so opening one slot's list closes the
            // others.
            if (item.slotIndex == slotIndex)
            {
                item.OpenItemList();
            }
            else
            {
                item.CloseItemList();
            }
        }
    }

    private void StopTrainingCoroutines()
    {
        for (int i = 0; i < lstTrainingListItem.Count; ++i)
        {
            lstTrainingListItem[i].StopAllCoroutines();
        }
    }

    #region 이벤트 처리

    private void OnClickUnLock(byte slot)
    {
        // This handler and those below forward to the owner's callback only when it is set,
        // passing the slot number unchanged.
        if (null != onClickUnLock)
        {
            onClickUnLock(slot);
        }
    }

    private void OnClickPlayerSlot(byte slot)
    {
        if (null != onClickPlayerSlot)
        {
            onClickPlayerSlot(slot);
        }
    }

    private void OnClickTrainingStart(byte slot)
    {
        if (null != onClickTrainingStart)
        {
            onClickTrainingStart(slot);
        }
    }

    private void OnClickSelectPlayer(byte slot)
    {
        if (null != onClickSelectPlayer)
        {
            onClickSelectPlayer(slot);
        }
    }

    private void OnClickTrainingComplete(byte slot)
    {
        if (null != onClickTrainingComplete)
        {
            onClickTrainingComplete(slot);
        }
    }

    private void OnClickOpenItemSlot(byte slot)
    {
        if (null != onClickOpenItemSlot)
        {
            onClickOpenItemSlot(slot);
        }
    }

    private void OnClickUseItem(byte slot, List<ItemData> lstItem)
    {
        if (null != onClickUseItem)
        {
            // Also forwards the item list that the slot item supplied.
            onClickUseItem(slot, lstItem);
        }
    }

    private void OnClickTrainingCancel(byte slot)
    {
        if (null != onClickTrainingCancel)
        {
            onClickTrainingCancel(slot);
        }
    }

    private void OnAddTrainer()
    {
        if (null != onAddTrainer)
        {
            onAddTrainer();
        }
    }

    private void OnPlayerDetail(int id)
    {
        if (null != onPlayerDetail)
        {
            onPlayerDetail(id);
        }
    }
    #endregion
}
