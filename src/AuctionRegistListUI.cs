/*
 * Shows the user's registrable player cards in a pooled scroll list and forwards row clicks
 * outward. A row's registration click is copied into refreshInfo and sent to onClickRegistItem.
 * When a Player_Growth refresh fires, RefreshInfo sends the stored info again so the listener can
 * redraw the same selection. Init registers that refresh and Clear removes it, so the key string
 * must match in both.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionRegistListUI : UIBase
{
    [SerializeField] Unit.ScrollViewUI uiRegistList;

    public Unit.ScrollViewUI uiList { get { return uiRegistList; } }

    public dgOnUIEventArg1 onClickDetail { get; set; }
    public dgAuctionRegistPlayer onClickRegistItem { get; set; }
    /// <summary>
    /// Info of the last selected row; created once in Init.
    /// </summary>
    Auction.DefaultRegistInfo refreshInfo;

    #region Public

    public override void Init()
    {
        base.Init();

        if (refreshInfo == null)
            refreshInfo = new Auction.DefaultRegistInfo();

        uiRegistList.MakeGameObjectPool(30, 5);
        RefreshUI.Register("Auaction_PlayerGrowth", RefreshType.Player_Growth, RefreshInfo);
    }

    public override void Clear()
    {
        base.Clear();
        uiRegistList.RemoveAll();
        RefreshUI.Remove("Auaction_PlayerGrowth");
    }

    public void Apply(List<PlayerBase> lstPlayerBase)
    {
        // An empty list leaves any rows already shown in place.
        if (lstPlayerBase.Count < 1)
            return;

        // Sorts the caller's list in place, so the shown order is CompareByPrice's whatever order
        // the list arrived in.
        lstPlayerBase.Sort(Manage.Utility.CompareByPrice);
        SetInvenRegistList(lstPlayerBase);
    }

    public void ClearList()
    {
        uiRegistList.RemoveAll();
    }
    #endregion Public

    #region SetUI

    void SetInvenRegistList(List<PlayerBase> lstPlayerBase)
    {
        if (null == uiRegistList)
            return;

        uiRegistList.RemoveAll();

        for (int i = 0; i < lstPlayerBase.Count; i++)
        {
            // A null entry or a failed AddItem stops filling, keeps the rows already added and
            // skips ResetPosition.
            if (lstPlayerBase[i] == null)
                return;

            var item = uiRegistList.AddItem<AuctionListItemUI>();
            if (null == item)
                return;

            item.onClickDetail = OnClickDetail;
            item.onClickRegistItem = OnClickRegistItem;
            item.ApplyRegistListItem(lstPlayerBase[i]); 
            uiRegistList.Reposition();
        }
        uiRegistList.ResetPosition();
    }

    public void OnClickRegistItem(Auction.DefaultRegistInfo info)
    {
        refreshInfo.Clear();
        refreshInfo.Copy(info);

        if (onClickRegistItem != null)
            onClickRegistItem(info);
    }

    public void OnClickDetail(int uniqueID)
    {
        if (onClickDetail != null)
            onClickDetail(uniqueID);
    }

    void RefreshInfo()
    {
        // Sends the same stored info again, so the listener sees the last selection refreshed.
        if (onClickRegistItem != null)
            onClickRegistItem(refreshInfo);
    }

    #endregion SetUI
}
