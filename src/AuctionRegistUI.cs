/*
 * Hosts the registration page: the list of the user's cards and a player info panel. Apply and
 * Refresh wire the child panels' callbacks to this class's forwarders, which pass each event on
 * through the matching public delegate, and then rebuild the list; Refresh also updates the
 * registration count. After a non-empty list is built, the first row is selected as if clicked.
 * The ApplyPlayerInfo overloads fill the panel and hide the empty-inventory notice.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionRegistUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] GameObject goInvenNone;
    [SerializeField] AuctionPlayerInfoUI uiPlayerInfo;
    [SerializeField] AuctionRegistListUI uiRegistList;

    /// <summary>
    /// Receives the AuctionState to switch to from the tab buttons.
    /// </summary>
    public dgAuctionPageChange onChange { get; set; }
    public dgAuctionRegistPlayer onClickRegistItem { get; set; }
    public dgAuctionFavorite onClickFavorite { get; set; }
    /// <summary>
    /// Raised by the info panel's record button through OnClickRecruitRecord.
    /// </summary>
    public dgOnUIEvent onClickRegistRecord { get; set; }
    public dgOnUIEventArg1 onClickDetail { get; set; }
    /// <summary>
    /// Gets the uID of the card to register from the info panel.
    /// </summary>
    public System.Action<int> onClickRegist { get; set; }

    #region Public
    public override void Init()
    {
        base.Init();

        // The children are set up here and cleared in Clear before the base, so the list's refresh
        // registration lasts only between this page's Init and Clear.
        uiPlayerInfo.Init();
        uiRegistList.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        uiPlayerInfo.Clear();
        uiRegistList.Clear();
        base.Clear();
    }
    #endregion Public

    public void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 933001);

        Unit.StringUIs.SetLabel(stringUIs, 1, 933003);
        Unit.StringUIs.SetLabel(stringUIs, 2, 933004);

        Unit.StringUIs.SetLabel(stringUIs, 3, 933005);
        Unit.StringUIs.SetLabel(stringUIs, 4, 933006);
        Unit.StringUIs.SetLabel(stringUIs, 5, 933007);
        Unit.StringUIs.SetLabel(stringUIs, 6, 933008);

        Unit.StringUIs.SetLabel(stringUIs, 7, 933009);
        Unit.StringUIs.SetLabel(stringUIs, 8, 933010);
        Unit.StringUIs.SetLabel(stringUIs, 9, 933053);
        Unit.StringUIs.SetLabel(stringUIs, 10, 933011);

        Unit.StringUIs.SetLabel(stringUIs, 11, 933013);

        Unit.StringUIs.SetLabel(stringUIs, 12, 933075);

        Unit.StringUIs.SetLabel(stringUIs, 13, 933049);
        Unit.StringUIs.SetLabel(stringUIs, 14, 933052);
    }

    public void Apply(List<PlayerBase> lstPlayerBase)
    {
        uiRegistList.onClickRegistItem = OnClickRegistItem;
        uiRegistList.onClickDetail = OnClickDetail;
        uiPlayerInfo.onSelectFavorite = OnClickFavorite;
        uiPlayerInfo.onClickRegistRecord = OnClickRecruitRecord;
        uiPlayerInfo.onClickRegist = OnClickRegist;

        ApplyRegistList(lstPlayerBase);       
    }

    public void Refresh(List<PlayerBase> lstPlayerBase, int registCount, int registCountMax)
    {
        uiRegistList.onClickRegistItem = OnClickRegistItem;
        uiRegistList.onClickDetail = OnClickDetail;
        uiPlayerInfo.onSelectFavorite = OnClickFavorite;
        uiPlayerInfo.onClickRegistRecord = OnClickRecruitRecord;
        uiPlayerInfo.onClickRegist = OnClickRegist;

        ApplyRegistList(lstPlayerBase);
        AdjustRegistCount(registCount, registCountMax);
    }

    public void ApplyRegistList(List<PlayerBase> lstPlayerBase)
    {
        // An empty list resets the panel: buttons off, favorite info hidden and the
        // empty-inventory object shown.
        if (lstPlayerBase.Count <= 0)
        {
            uiRegistList.ClearList();
            uiPlayerInfo.SetEnbleRegistButton(false);
            uiPlayerInfo.SetEnableFavoriteRemove(false);
            uiPlayerInfo.SetActiveFavoritePlayerInfo(false);
            UIUtil.SetActive(goInvenNone, true);
            return;
        }

        // Sorted here, then sorted again by price inside AuctionRegistListUI.Apply.
        lstPlayerBase.Sort(Manage.Utility.GetMultiCompare);
        uiRegistList.Apply(lstPlayerBase);
        // Selects the first row as if it were clicked, and turns its toggle on to match.
        uiRegistList.uiList.list[0].GetComponent<AuctionListItemUI>().OnClickRegistListItem();
        uiRegistList.uiList.list[0].GetComponent<UIToggle>().value = true;
    }

    public void ApplyPlayerInfo(bool isFavorite, PlayerBase pBase, Auction.WeeklyPrice weeklyPrice)
    {
        // Both overloads show the panel and hide the empty-inventory notice; this one also passes
        // the favorite flag and the card's price.
        uiPlayerInfo.SetEnbleRegistButton(true);
        uiPlayerInfo.SetActivePlayerInfo(true);
        UIUtil.SetActive(goInvenNone, false);

        uiPlayerInfo.Apply(isFavorite, pBase.price, pBase, weeklyPrice);
    }

    public void ApplyPlayerInfo(PlayerBase pBase, Auction.WeeklyPrice weeklyPrice)
    {
        uiPlayerInfo.SetEnbleRegistButton(true);
        uiPlayerInfo.SetActivePlayerInfo(true);
        UIUtil.SetActive(goInvenNone, false);

        uiPlayerInfo.ApplyRegist(pBase, weeklyPrice);
    }

    public void AdjustRegistCount(int currCount, int maxCount)
    {
        uiPlayerInfo.SetRegistRecordButtonInfo(currCount, maxCount);
    }

    #region OnClick

    void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (onClickFavorite != null)
            onClickFavorite(playerNo, isFavorite);
    }

    void OnClickRegistItem(Auction.DefaultRegistInfo info)
    {
        if (onClickRegistItem != null)
            onClickRegistItem(info);
    }

    public void OnClickRecruitTap()
    {
        // Both tabs only report the wanted state; switching pages is left to whoever handles
        // onChange.
        if (onChange != null)
            onChange(PlayerRecruit.AuctionState.Main);
    }

    public void OnClickFavoriteTap()
    {
        if (onChange != null)
            onChange(PlayerRecruit.AuctionState.Favorite);
    }

    public void OnClickRecruitRecord()
    {
        if (onClickRegistRecord != null)
            onClickRegistRecord();
    }

    void OnClickRegist(int uID)
    {
        if (onClickRegist != null)
            onClickRegist(uID);
    }

    public void OnClickDetail(int uniqueID)
    {
        if (onClickDetail != null)
            onClickDetail(uniqueID);
    }
    #endregion OnClick
}
