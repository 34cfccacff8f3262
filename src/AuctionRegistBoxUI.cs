/*
 * Drives the popup for listing a player card at auction. Open activates it and calls Apply, which
 * copies the price info and same-player listings, then builds the card, number pad, price display
 * and same-player list. Digit presses build a price in currPrice and store currPrice times
 * unitPrice in info.userPrice, while Low and High set userPrice straight to the minimum or
 * maximum. OnClickRegist checks the minimum, stores info in the AuctionManager and opens a confirm
 * popup. When that popup returns Ok, the money and count checks run, the box closes, and bReregist
 * and info go to onClickRegist.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionRegistBoxUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] BoxBaseFrameUI uiBoxFrame;
    [SerializeField] AuctionRegistPadUI uiPad;
    [SerializeField] AuctionRegistUserPriceUI uiUserPrice;
    [SerializeField] AuctionRegistSamePlayerListUI uiSamePlayerList;
    [SerializeField] GameObject prefab_Card;
    [SerializeField] GameObject goCardRoot;

    /// <summary>
    /// Set by SetCardInfo from prefab_Card under goCardRoot.
    /// </summary>
    public CardUI uiCard { get; private set; }
    /// <summary>
    /// Receives the re-registration flag and the final info only after the confirm popup's Ok
    /// passes both checks; Open assigns it after Apply.
    /// </summary>
    public dgAuctionRegistComplete onClickRegist { get; set; }

    /// <summary>
    /// Shared manager state; OnClickRegist writes this box's info into its selectInfo before the
    /// confirm popup opens.
    /// </summary>
    Auction.RegistInfo auctionRegistInfo { get { return Singleton<AuctionManager>.Inst.registInfo; } }

    /// <summary>
    /// Price step from MarketSalePriceRangeTBL for the minimum price; each typed digit counts in
    /// these units.
    /// </summary>
    int unitPrice;
    /// <summary>
    /// Digits typed so far, in units of unitPrice; 0 means nothing has been typed yet.
    /// </summary>
    long currPrice;
    bool bReregist;
    /// <summary>
    /// This box's own copy of the registration info; its userPrice is what gets registered.
    /// </summary>
    Auction.DefaultRegistInfo info = new Auction.DefaultRegistInfo();
    /// <summary>
    /// Same-player listings copied in Apply; enchantLstInfo holds the ones at the enchant level
    /// currently shown.
    /// </summary>
    List<Auction.DefaultInfo> lstInfo = new List<Auction.DefaultInfo>();
    List<Auction.DefaultInfo> enchantLstInfo = new List<Auction.DefaultInfo>();

    #region Public
    public override void Init()
    {
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }
    #endregion Public

    #region Initialize

    bool Initialize()
    {
        // SetBoxName sets slot 5 again, depending on re-registration.
        Unit.StringUIs.SetLabel(stringUIs, 0, 933071);          //UI : 해당 문구로 등록하시겠습니까?
        Unit.StringUIs.SetLabel(stringUIs, 1, 933068);          //UI : 직접 입력
        Unit.StringUIs.SetLabel(stringUIs, 2, 933067);          //UI : 적정가
        Unit.StringUIs.SetLabel(stringUIs, 3, 933072);          //UI : 선택가격
        Unit.StringUIs.SetLabel(stringUIs, 4, 933073);          //UI : 현재가격
        Unit.StringUIs.SetLabel(stringUIs, 5, 933074);          //UI : 이전가격
        Unit.StringUIs.SetLabel(stringUIs, 6, 933066);          //UI : 최저판매가
        Unit.StringUIs.SetLabel(stringUIs, 7, 933066);          //UI : 최저판매가
        Unit.StringUIs.SetLabel(stringUIs, 8, 933075);          //UI : 최고판매가
        Unit.StringUIs.SetLabel(stringUIs, 9, 933009);          //UI : 등급
        Unit.StringUIs.SetLabel(stringUIs, 10, 933010);         //UI : 포메이션
        Unit.StringUIs.SetLabel(stringUIs, 11, 933011);         //UI : 포지션
        Unit.StringUIs.SetLabel(stringUIs, 12, 933012);         //UI : 특기

        return true;
    }

    public void Apply(int uID, bool isReregist, Auction.DefaultRegistInfo info, List<Auction.DefaultInfo> lstInfo)
    {
        // Hooked up before SetSamePlayerList, so stepping the enchant level in the list refilters
        // lstInfo through RefreshSameList.
        uiSamePlayerList.onClickChange = RefreshSameList;

        bReregist = isReregist;
        // Must run before the steps below: SetCardInfo, SetUserPriceUI and SetSamePlayerList all
        // read the copied info, and bReregist, set above, picks the card source.
        CopyData(info, lstInfo);

        SetBoxName(isReregist);
        SetCardInfo(uID);
        SetPadUI();
        SetUserPriceUI(isReregist);
        SetSamePlayerList();
    }

    void CopyData(Auction.DefaultRegistInfo info, List<Auction.DefaultInfo> lstInfo)
    {
        // Typed digits are reset so a reopened box starts with no digits.
        unitPrice = 0;
        currPrice = 0L;

        this.info.Copy(info);

        this.lstInfo.Clear();
        for (int i = 0; i < lstInfo.Count; i++)
        {
            this.lstInfo.Add(lstInfo[i]);
        }

        // Taken from the incoming minimum price. For example, if the table gives 100, pressing 3
        // then 5 makes currPrice 35 and userPrice 3500.
        unitPrice = MarketSalePriceRangeTBL.GetPriceUnit(info.minPrice);
    }

    void SetPadUI()
    {
        // Number pads get values counting up from 1 by index; zero, Low and High are set by the
        // other SetPadInfo overload.
        for (int i = 0; i < uiPad.padInfo.Length; i++)
        {
            uiPad.SetPadInfo(i, i + 1, RegistPadInfo.Type.Number, OnClickPad);
        }

        uiPad.SetPadInfo(OnClickPad);
        uiPad.RefreshPad();
    }

    void SetBoxName(bool isReregist)
    {
        if (isReregist)
        {
            uiBoxFrame.SetTitleStringID(933070);            //UI : 재등록
            Unit.StringUIs.SetLabel(stringUIs, 5, 933074);  //UI : 이전 가격
        }
        else
        {
            uiBoxFrame.SetTitleStringID(933069);            //UI : 신규 등록
            Unit.StringUIs.SetLabel(stringUIs, 5, 933017);  //UI : 판매 등록가
        }
    }

    void SetCardInfo(int uID)
    {
        uiCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card, false);

        // Re-registration builds a fresh card from the stored player ID and enchant; a new
        // registration looks up the owned card by uID.
        if (bReregist)
        {
            var pBase = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, 0);
            uiCard.Apply(pBase);
        }
        else
        {
            var pBase = Manage.Utility.FindPlayerCard(uID);
            uiCard.Apply(pBase);
        }
    }

    void SetUserPriceUI(bool isReregist)
    {
        // Starts with the average price selected, so registering without typing anything uses
        // avgPrice.
        info.userPrice = info.avgPrice;
        uiUserPrice.Apply(isReregist, info.avgPrice, info.minPrice, info.maxPrice, unitPrice, info.prevPrice);
    }

    void SetSamePlayerList()
    {
        uiSamePlayerList.Init();
        // Opens the list at the card's own enchant level.
        RefreshSameList(info.defInfo.enchant);
    }

    #endregion Initialize

    #region OnClick

    void OnClickPad(int value, RegistPadInfo.Type type)
    {
        // Number passes the pressed digit; for Low and High the pad's value is ignored.
        switch (type)
        {
            case RegistPadInfo.Type.Number: RefreshUserPrice(value); break;
            case RegistPadInfo.Type.Low: RefreshMinOrMaxPrice(true); break;     //최저
            case RegistPadInfo.Type.High: RefreshMinOrMaxPrice(false); break;    //최대
        }
    }

    long SetSelectPrice(int value)
    {
        // Appends one decimal digit: currPrice 35 with value 7 gives 357.
        return (currPrice * 10) + value;
    }

    void RefreshUserPrice(int value)
    {
        // A digit that would push the price above maxPrice is refused and currPrice stays as it
        // was. For example, with maxPrice 30000, unit 100 and currPrice 35, pressing 0 gives 35000
        // and is refused.
        if (info.maxPrice < SetSelectPrice(value) * unitPrice)
        {
            MessageUI.Active(933108, 2.0f);     //UI : 최대 금액을 초과할 수 없습니다.
            return;
        }

        // A leading zero is dropped, so the typed price never starts with 0.
        if (currPrice == 0 && value == 0)
            return;

        currPrice = SetSelectPrice(value);
        info.userPrice = currPrice * unitPrice;
        uiUserPrice.SetPriceColor(info.userPrice, unitPrice);
    }

    void RefreshMinOrMaxPrice(bool isMin)
    {
        // Clears the typed digits, so the next digit starts a new price instead of appending to
        // the old one.
        currPrice = 0;

        if (isMin)
        {
            info.userPrice = info.minPrice;
            uiUserPrice.SetPriceColor(info.minPrice, unitPrice);
        }
        else
        {
            info.userPrice = info.maxPrice;
            uiUserPrice.SetPriceColor(info.maxPrice, unitPrice);
        }
    }

    void RefreshSameList(int enchant)
    {
        RefreshEnchantList(enchant);
        uiSamePlayerList.Apply(enchant, enchantLstInfo);
    }

    void RefreshEnchantList(int enchant)
    {
        // Rebuilt on each call; an enchant level with no listings leaves it empty, and the list UI
        // then shows its none state.
        enchantLstInfo.Clear();
        for (int i = 0; i < lstInfo.Count; i++)
        {
            if (lstInfo[i].enchant == enchant)
                enchantLstInfo.Add(lstInfo[i]);
        }
    }

    public void OnClickRegist()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Only the lower bound is checked here; RefreshUserPrice and the High pad keep the upper
        // bound.
        if (info.userPrice < info.minPrice)
        {
            MessageUI.Active(933084);   //UI : 최저 판매가 보다 낮은 가격은 등록할 수 없습니다.
            return;
        }

        auctionRegistInfo.selectInfo = info;
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_Regist, OnClickRegistOrCancel);
    }

    void OnClickRegistOrCancel(MsgID id)
    {
        // Any other answer leaves the box open and changes nothing.
        if (id == MsgID.Ok)
        {
            if (!CheckCommissionOk(info))
            {
                MessageUI.Active(933086);   //UI : 최대 수수료는 {0} * MP 입니다.
                return;
            }

            // The count limit applies only to new registrations.
            if (!bReregist && Singleton<AuctionManager>.Inst.IsRegistCountMax())
            {
                MessageUI.Active(933082);   //UI : 등록 가능한 선수 수를 초과하였습니다.
                return;
            }
            // The static Close plays the cancel sound, even on this success path.
            AuctionRegistBoxUI.Close();

            if (onClickRegist != null)
                onClickRegist(bReregist, info);
        }
    }

    bool CheckCommissionOk(Auction.DefaultRegistInfo info)
    {
        // A card is built only to learn its cardKind; if none is built, the check passes.
        var pBase = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, 0);

        if (pBase != null)
        {
            // The user's point money must cover the commission for the chosen userPrice.
            long chargePrice = MarketCommonPriceTBL.GetChargePrice(pBase.cardKind, info.userPrice);
            if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < chargePrice)
                return false;
        }
        return true;
    }

    public void OnClickClose()
    {
        Close();
    }

    #endregion OnClick

    public static AuctionRegistBoxUI Open(int uID, bool isReregist, Auction.DefaultRegistInfo info, List<Auction.DefaultInfo> lstInfo, dgAuctionRegistComplete onClick)
    {
        // Apply runs before onClickRegist is set; nothing in Apply calls it.
        var ui = MainUI.ActiveUI<AuctionRegistBoxUI>(UI.AuctionRegistPopupUI, new UIResc("PlayerRecruit/AuctionRegistBoxUI"));
        if (null != ui)
        {
            ui.Apply(uID, isReregist, info, lstInfo);
            ui.onClickRegist = onClick;
        }
        return ui;
    }

    /// <summary>
    /// Static, so the single popup instance can be closed from anywhere; every call plays the
    /// cancel sound.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<AuctionRegistBoxUI>(UI.AuctionRegistPopupUI);
    }
}
