/*
 * Draws one exchange recipe in a list. It shows the material and reward icons and the owned count
 * against the needed count, and enables the exchange button only when enough is owned. Clicking
 * the button opens ItemExchangeBoxUI with the same data and this row's public onExchangeAction.
 * That action must be set by whoever creates the row, because it is passed on as is. Refresh can
 * be called again to redraw after the inventory changes.
 */
using System;
using UnityEngine;


public class ItemExchangeItemUI : UIDragScrollView
{
    public System.Action<ItemExchangeData, int> onExchangeAction = null;

    [SerializeField] private Unit.ItemUnitUI uiSrcItem;
    [SerializeField] private UILabel label_SrcItemName = null;
    [SerializeField] private Unit.ItemUnitUI uiDstItem;       // 장비 교환 아이템
    [SerializeField] private UILabel label_DstItemName = null;

    [SerializeField] private UIButton button_Exchange = null;
    [SerializeField] private UILabel label_ExchangeName = null;
    [SerializeField] private UILabel label_OwnItemCount = null;
    [SerializeField] private UILabel label_NeedItemCount = null;
    [SerializeField] private GameObject go_EffExchangeBtn = null;

    private ItemExchangeData data = null;

    void Start()
    {
        UIUtil.SetLabel(label_ExchangeName, 981043);
    }

    public void Apply(ItemExchangeData _data)
    {
        data = _data;

        // The data is stored even when null, but drawing is skipped in that case.
        if (data == null)
            return;

        Refresh();
    }

    public void Refresh()
    {
        SetItemInfo();
        SetExchangeCountInfo();
    }

    private void SetItemInfo()
    {
        if (null != uiSrcItem)
        {
            // If the material's table row is missing, the method returns early, and the reward
            // side is not drawn either.
            ItemTBLData tblData = ItemTBL.GetData(data.MaterialUID[0]);
            if (tblData == null)
                return;

            uiSrcItem.SetToolTip(null, false);
            uiSrcItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            uiSrcItem.Apply(new ItemUnit(data.MaterialUID[0], data.MaterailCount[0]), false);
            UIUtil.SetLabel(label_SrcItemName, tblData.itemName);
        }
        // 교환 했을 떄 나오는 선수/팀,개별 장비 세팅
        if (null != uiDstItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(data.RewardItem);
            if (tblData == null)
                return;

            uiDstItem.SetToolTip(null, false);
            uiDstItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            uiDstItem.Apply(new ItemUnit(data.RewardItem, 0), false);
            UIUtil.SetLabel(label_DstItemName, tblData.itemName);
        }
    }

    private void SetExchangeCountInfo()
    {
        if (data.MaterialUID[0] > 0)
        {
            int needItemUId = data.MaterialUID[0];
            int needItemCount = data.MaterailCount[0];
            int ownedItemCount = 0;

            ItemData ownerItemData = Singleton<ItemManager>.Inst.GetItemByItemID(needItemUId);
            if (ownerItemData != null)
            {
                ownedItemCount = ownerItemData.nStackCount;
            }

            // Owning 2 against a need of 5 colors the count with Color_08 and disables the button.
            // Owning 5 or more uses Color_13 and enables it.
            UIUtil.SetLabel(label_OwnItemCount, ownedItemCount.ToString(), (ownedItemCount < needItemCount) ? CustomColor.Color_08 : CustomColor.Color_13);
            UIUtil.SetLabel(label_NeedItemCount, "/ " + needItemCount.ToString());
            SetExchangeBtnInfo((ownedItemCount < needItemCount) ? false : true);
        }
        else
        {
            // With no material ID, the button and its effect object are turned off.
            SetExchangeBtnInfo(false);
        }
    }

    private void SetExchangeBtnInfo(bool isEnable)
    {
        // The button and its effect object always share the same on/off state.
        UIUtil.SetButtonEnable(button_Exchange, isEnable);
        UIUtil.SetActive(go_EffExchangeBtn, isEnable);
    }

    public void OnClickExchangeBtn()
    {
        // Passes this row's callback on to the box, so the confirmed exchange reaches the list's
        // owner.
        ItemExchangeBoxUI.Open(data, onExchangeAction);
    }
}
