/*
 * Holds the three auction pages (recruit, regist and favorite), shows only one at a time and
 * passes their clicks outward. Init registers each page at indexes 0 to 2 and hides all of them.
 * Apply then binds each page's events to private relays and opens the Main page. Each relay
 * forwards to a public delegate property that the owning scene sets and does nothing while that
 * property is null. The scene must set onClickPageChange before calling Apply, because opening
 * Main calls it.
 */
using Manage;
using PlayerRecruit;
using UnityEngine;

public class PlayerRecruitAuctionSceneUI : UIManager
{
    [SerializeField]
    AuctionRecruitUI uiRecruit;
    [SerializeField]
    AuctionRegistUI uiRegist;
    [SerializeField]
    AuctionFavoriteUI uiFavorite;

    /// <summary>
    /// Read-only accessors that the scene uses to push data into a single page.
    /// </summary>
    public AuctionRecruitUI recuitUI { get { return uiRecruit; } }
    public AuctionRegistUI registUI { get { return uiRegist; } }
    public AuctionFavoriteUI favoriteUI { get { return uiFavorite; } }

    /// <summary>
    /// Delegate properties set by the owning scene; each stays null until set, and the relays below
    /// skip null ones.
    /// </summary>
    public dgOnUIEventArg1 onClickRecruitValueListItem { get; set; }
    public dgAuctionRecruitPlayer onClickRecruitPriceListItem { get; set; }
    public dgAuctionRegistPlayer onClickRegistItem { get; set; }
    public System.Action<int> onClickRegist { get; set; }
    public dgOnUIEvent onClickRegistRecord { get; set; }
    public dgOnUIEventArg1 onClickRegistDetail { get; set; }
    public dgAuctionFavorite onClickFavorite { get; set; }
    public dgAuctionPageChange onClickPageChange { get; set; }
    public dgOnUIEvent onClickRecruitRecord { get; set; }
    public dgAuctionRecruitPlayer onClickRecruit { get; set; }
    public dgOnUIEventArg2 onClickRecruitDetail { get; set; }
    public dgOnUIEvent onClickSearchClear { get; set; }
    public dgAuctionSearchName onClickSearchName { get; set; }
    public dgAuctionSearchInfo onClickSearchDetail { get; set; }

    public override void Init()
    {
        // NewBases gets 3, the number of pages registered below at indexes 0, 1 and 2.
        NewBases(3);

        base.Init();

        this.Active<AuctionRecruitUI>(0, new UIResc(uiRecruit));
        this.Active<AuctionRegistUI>(1, new UIResc(uiRegist));
        this.Active<AuctionFavoriteUI>(2, new UIResc(uiFavorite));

        // All pages start hidden until Apply or OnClickPage shows one.
        SetActiveAll(false);
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Events are bound only when all three pages are assigned; if any page is missing, no page
        // is opened.
        if (null != uiRecruit &&
            null != uiRegist &&
            null != uiFavorite)
        {
            uiRecruit.onChange = OnClickPage;
            uiRecruit.onClickFavorite = OnClickFavorite;
            uiRecruit.onClickValueListItem = OnClickRecruitValueListItem;
            uiRecruit.onClickPriceListItem = OnClickRecruitPriceListItem;
            uiRecruit.onClickRecruitRecord = OnClickRecruitRecord;
            uiRecruit.onClickRecruitDetail = OnClickRecruitDatailBox;
            uiRecruit.onClickSearchClear = OnClickSearchClear;
            uiRecruit.onClickSearchName = OnClickSearchName;
            uiRecruit.onClickSearchDetail = OnClickSearchDetail;
            uiRecruit.onClickRecruit = OnClickRecruit;

            // Every page's onChange goes to OnClickPage, so page tabs work the same from any page.
            uiRegist.onChange = OnClickPage;
            uiRegist.onClickFavorite = OnClickFavorite;
            uiRegist.onClickRegistItem = OnClickRegistItem;
            uiRegist.onClickRegistRecord = OnClickRegistRecord;
            uiRegist.onClickDetail = OnClickRegistDetailBox;
            uiRegist.onClickRegist = OnClickRegist;

            uiFavorite.onChange = OnClickPage;
            uiFavorite.onClickFavorite = OnClickFavorite;
            // The favorite page reuses the recruit relays, so the scene tells the two apart by its
            // current state.
            uiFavorite.onClickValueListItem = OnClickRecruitValueListItem;
            uiFavorite.onClickPriceListItem = OnClickRecruitPriceListItem;
            uiFavorite.onClickRecruit = OnClickRecruit;
            uiFavorite.onClickRecruitDetail = OnClickRecruitDatailBox;

            OnClickPage(PlayerRecruit.AuctionState.Main);
        }
    }
    
    public void AdjustRegistCount(int currCount, int maxCount)
    {
        uiRegist.AdjustRegistCount(currCount, maxCount);
    }

    public void OnClickPage(AuctionState stat)
    {
        // Plays the menu sound, hides all three pages, shows only the requested one and then tells
        // the scene; an unknown state leaves every page hidden and sends no notice.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        uiRecruit.SetActive(false);
        uiRegist.SetActive(false);
        uiFavorite.SetActive(false);

        switch (stat)
        {
            case AuctionState.Main:
                uiRecruit.SetActive(true);
                if (null != onClickPageChange) { onClickPageChange(AuctionState.Main); }
                break;
            case AuctionState.Regist:
                uiRegist.SetActive(true);
                if (null != onClickPageChange) { onClickPageChange(AuctionState.Regist); }
                break;
            case AuctionState.Favorite:
                uiFavorite.SetActive(true);
                if (null != onClickPageChange) { onClickPageChange(AuctionState.Favorite); }
                break;
        }
    }

    void OnClickRecruitValueListItem(int playerID)
    {
        // This relay and those below pass their arguments unchanged to the matching delegate
        // property.
        if (null != onClickRecruitValueListItem) { onClickRecruitValueListItem(playerID); }
    }

    void OnClickRecruitPriceListItem(Auction.DefaultInfo info)
    {
        if (null != onClickRecruitPriceListItem) { onClickRecruitPriceListItem(info); }
    }

    void OnClickRegistItem(Auction.DefaultRegistInfo info)
    {
        if (null != onClickRegistItem) { onClickRegistItem(info); }
    }

    void OnClickRecruit(Auction.DefaultInfo info)
    {
        if (null != onClickRecruit) { onClickRecruit(info); }
    }

    void OnClickRecruitRecord()
    {
        if (null != onClickRecruitRecord) { onClickRecruitRecord(); }
    }

    void OnClickRegistRecord()
    {
        if (null != onClickRegistRecord) { onClickRegistRecord(); }
    }

    void OnClickRegist(int uID)
    {
        if (null != onClickRegist) { onClickRegist(uID); }
    }

    void OnClickRegistDetailBox(int uniqueID)
    {
        if (null != onClickRegistDetail) { onClickRegistDetail(uniqueID); }
    }
    
    void OnClickRecruitDatailBox(int playerID, int enchant)
    {
        if (null != onClickRecruitDetail) { onClickRecruitDetail(playerID, enchant); }
    }

    void OnClickSearchClear()
    {
        if (null != onClickSearchClear) onClickSearchClear();
    }

    void OnClickSearchName(string name)
    {
        if (null != onClickSearchName) onClickSearchName(name);
    }

    void OnClickSearchDetail(Auction.SearchInfo info)
    {
        if (null != onClickSearchDetail) onClickSearchDetail(info);
    }

    void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (null != onClickFavorite) { onClickFavorite(playerNo, isFavorite); }
    }
}
