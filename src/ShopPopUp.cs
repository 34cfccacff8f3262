/*
 * Runs the in-game shop popup. The static Open entry checks the scene and, on MLB builds, whether
 * in-app purchases are ready. It then creates a ShopPopUp, binds it to its ShopPopUpUI and
 * publishes it through Inst so the static notify helpers can reach it. Picking a main tab sends a
 * shop-list request for that category, and the RefreshUI callbacks registered under "Shop" redraw
 * the list filtered by sub-category. Picking an item opens a free-claim prompt, an offerwall or a
 * product popup whose buy goes to PurchaseManager. Close restores the saved bottom bar, clears
 * Inst and drops the "Shop" registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Garlania;
using Garlania.IAP;

public class ShopPopUp
{
    /// <summary>
    /// Set in Initialize and cleared in Close; the static helpers below null-check it before
    /// forwarding to the open shop.
    /// </summary>
    public static ShopPopUp Inst { get; private set; }

    public ShopPopUpUI sceneUI { get; private set; }

    public GoodsManager goodsMgr { get { return Singleton<GoodsManager>.Inst; } }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    /// <summary>
    /// The main tab index is cast straight to GoodsCategory, so tab order must match the enum
    /// values. With the initial -1 this yields a value that no case below handles.
    /// </summary>
    private GoodsCategory selGoodsCategory { get { return (GoodsCategory)this.selectMainTabIdx; } }

    /// <summary>
    /// Starts at -1 so the first OnClick_Toggle call is never skipped by its same-tab check.
    /// </summary>
    public int selectMainTabIdx = -1;
    public int selectSubTabIdx = -1;

    /// <summary>
    /// Sub-tab indexes for each main category. The ranges overlap (each category restarts at 0), so
    /// an index only means something together with selGoodsCategory.
    /// </summary>
    public const int SUBCATEGORY_PACKAGE_0 = 0;
    public const int SUBCATEGORY_PACKAGE_1 = 1;

    public const int SUBCATEGORY_PLAYERPACK_0 = 0;
    public const int SUBCATEGORY_PLAYERPACK_1 = 1;

    public const int SUBCATEGORY_ITEM_0 = 0;
    public const int SUBCATEGORY_ITEM_1 = 1;

    public const int SUBCATEGORY_UNIFORM_0 = 0;
    public const int SUBCATEGORY_UNIFORM_1 = 1;
    public const int SUBCATEGORY_UNIFORM_2 = 2;
    public const int SUBCATEGORY_UNIFORM_3 = 3;
    public const int SUBCATEGORY_UNIFORM_4 = 4;
    public const int SUBCATEGORY_UNIFORM_5 = 5;

    public const int SUBCATEGORY_MILEAGE_0 = 0;
    public const int SUBCATEGORY_MILEAGE_1 = 1;

    public const int SUBCATEGORY_CHARGE_0 = 0;
    public const int SUBCATEGORY_CHARGE_1 = 1;

    /// <summary>
    /// Snapshot of the bottom bar taken when the shop opens, so OffMainBar can put the previous bar
    /// back on close.
    /// </summary>
    public struct MainBarState    {
        public MainBottomUI.Type type;
        public bool state;
        public string root;
        public System.Action action;
    }
    /// <summary>
    /// Static, so it is shared by every ShopPopUp instance and keeps its type between openings.
    /// </summary>
    private static MainBarState prevMainBarState;

    public ShopPopUp()
    {
    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Must run before Setup. Inst is published here, and Setup reads sceneUI and wires handlers
    /// that the static callbacks reach through Inst.
    /// </summary>
    private void Initialize(ShopPopUpUI ui)
    {
        this.sceneUI    = ui;

        ShopPopUp.Inst  = this;
        Singleton<GoodsManager>.Inst.Remain(null);    //show  ui
    }

    private GoodsData tempFreeGoods;

    /// <summary>
    /// Does nothing without a bound UI. The handlers are wired before Setup_TapState, because that
    /// method already calls OnClick_Toggle, which uses sceneUI.
    /// </summary>
    public void Setup(int mainTabIdx, int subTabIdx)
    {
        if(null != this.sceneUI)
        {
            this.sceneUI.onClick_Toggle         = OnClick_Toggle;
            this.sceneUI.onClick_ToggleButton   = OnClick_ToggleButton;
            this.sceneUI.onClick_ChildToggle    = OnClick_ChildToggle;
            this.sceneUI.onClick_SelectShopList = OnClick_SelectShopList;
            this.sceneUI.onClick_MonthlyPass    = OnClick_MonthlyPass;
            this.sceneUI.onClick_ChainGoods     = OnClick_ChainGoods;
            this.sceneUI.onClick_MissionPackage = OnClick_MissionPackage;
            this.sceneUI.onClick_Close          = Close;
            this.sceneUI.SetMonthlyInfo(Singleton<UserBase>.Inst.lstMonthlyData);

            // 최초 메뉴바 상태를 설정함
            Setup_TapState(mainTabIdx, subTabIdx);
            Active_MainBar(true);

            // Both Adjust and DisplayShopList listen for a list reply, in that order. The Shop_Buy
            // registration passes the category selected at this point as its argument.
            RefreshUI.Register("Shop", RefreshType.Shop_ReqeustList, this.Adjust);
            RefreshUI.Register<GoodsCategory>("Shop", RefreshType.Shop_Buy, this.OnSend_R_SHOP_LIST, this.selGoodsCategory);
            RefreshUI.Register("Shop", RefreshType.Shop_ReqeustList, this.DisplayShopList);
        }
    }

    // 상점 진입시 기본 탭 설정
    private void Setup_TapState(int mainTabIdx, int subTabIdx)
    {
        // Chain, Monthly and MissionPackage are not shown as main tabs. For these the request for
        // their own list is sent, and the Package tab is selected underneath.
        switch ((GoodsCategory)mainTabIdx)
        {
            case GoodsCategory.Chain:
                // False here; the default branch sets it true before the same request, so the
                // chain list handler can tell an explicit chain entry from the automatic check.
                ChainGoodsBoxUI.isCheckTodayDisable = false;
                Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();

                // 패키지 탭으로 초기화
                this.sceneUI.SetToggleState((int)GoodsCategory.Package);
                this.selectSubTabIdx = subTabIdx;
                
                // OnSend_R_SHOP_LIST 를 호출하고 리스트를 받아온 후에
                // 리스트의 서브 카테고리 0번째로 이동한다
                this.OnClick_Toggle((int)GoodsCategory.Package);
                break;

            case GoodsCategory.Monthly:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MONTHLY_LIST();

                this.sceneUI.SetToggleState((int)GoodsCategory.Package);
                this.selectSubTabIdx = subTabIdx;
                this.OnClick_Toggle((int)GoodsCategory.Package);
                break;

            case GoodsCategory.MissionPackage:
                // The mission list is only requested when the common table flag SHOPDIRECT_ON_OFF
                // is 1; the Package tab still opens either way.
                if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
                {
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MISSION_LIST();
                }

                this.sceneUI.SetToggleState((int)GoodsCategory.Package);
                this.selectSubTabIdx = subTabIdx;
                this.OnClick_Toggle((int)GoodsCategory.Package);
                break;

            default:
                this.sceneUI.SetToggleState((int)mainTabIdx);
                this.selectSubTabIdx = subTabIdx;
                this.OnClick_Toggle((int)mainTabIdx);

                // On a plain tab entry the chain list is also fetched, unless ChainGoodsBoxUI
                // reports it is disabled for today.
                if (!ChainGoodsBoxUI.isTodayDisable)
                {
                    ChainGoodsBoxUI.isCheckTodayDisable = true;
                    Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();
                }

                break;
        }
    }

    // Toggle_Button 으로 카테고리 전환
    private void ChangeCategory(int mainTabIdx, int subTabIdx)
    {
        this.sceneUI.SetToggleState(mainTabIdx);

        this.selectSubTabIdx = subTabIdx;
            
        this.OnClick_Toggle((int)mainTabIdx);
    }

    private void Destroy()
    {
        if (null != this.sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }
    
    /// <summary>
    /// Rebuilds the visible list from GoodsManager's cached goods for the current category.
    /// dataCount counts rows actually added, including the optional CPI row, and decides whether
    /// the empty-list text shows.
    /// </summary>
    public void DisplayShopList()
    {
        if(null == this.sceneUI)
        {
            return;
        }
        // 상점 팝업 노출
        if (this.sceneUI.isActive == false)
        {
            UIUtil.SetActive(this.sceneUI, true);
        }

        RefreshMileage();
        SetMileageResetDay();
        this.sceneUI.Clear_ShopList();
        // 리스트를 출력하도록 하자
        List<GoodsData> list = this.goodsMgr.GetGoodsList(this.selGoodsCategory);

        int dataCount = 0;

        // The CPI offer row is only for MLB on Android in the Charge tab, and only when CPI_ON_OFF
        // is 1 and the offerwall reports itself available.
        if (Config.isMLB && Application.platform == RuntimePlatform.Android && this.selGoodsCategory == GoodsCategory.Charge)
        {
            bool isDisplayCPI = false;

            int cpiOnOff = GameCommonTBL.GetData(GameCommonData.CPI_ON_OFF);
            if (cpiOnOff == 1)
            {
                isDisplayCPI = Singleton<ServiceModule>.Inst.GetOfferwallState();
            }

            if (isDisplayCPI)
            {
                this.sceneUI.SetCPIShopItem();
                ++dataCount;
            }
        }

        if (null != list)
        {
            foreach (GoodsData data in list)
            {
                // Runs before the sub-category filter, so free-goods notices stay current even for
                // goods on other sub-tabs.
                this.Adjust_FreeNoticeState(data);

                // A currCategory of -1 shows every sub-category; any other value keeps only goods
                // whose subCategory matches.
                if (ShopChildTapUI.currCategory != -1 && ShopChildTapUI.currCategory != data.subCategory)
                {
                    continue;
                }

                // 마일리지 상점 표시
                if (data.eventType == GoodsEventType.Period)
                {
                    // Period goods are hidden once their remaining time is zero or less. For
                    // example, a remaining time of 0 seconds skips the row.
                    bool isOpen = data.expireTimer.remainTime.TotalSeconds > 0;
                    if (isOpen == false)
                    {
                        continue;
                    }
                }

                this.sceneUI.AddShopList(data);
                ++dataCount;
            }
        }

        this.sceneUI.ActiveEmptyListText(dataCount <= 0);
        this.sceneUI.RePositionScrollView();
    }

    /// <summary>
    /// Updates existing rows in place for the current sub-category, then CheckSubTabActive selects
    /// a sub-tab, which in turn redraws the list through OnClick_ChildToggle.
    /// </summary>
    public void Adjust()
    {
        if(null == this.sceneUI)
        {
            return;
        }
        RefreshMileage();
        SetMileageResetDay();
        // 상점 팝업 노출
        if (this.sceneUI.isActive == false)
        {
            UIUtil.SetActive(this.sceneUI, true);
        }

        List<GoodsData> list = this.goodsMgr.GetGoodsList(this.selGoodsCategory);
        if (0 < list.Count)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (ShopChildTapUI.currCategory != -1 && ShopChildTapUI.currCategory != list[i].subCategory)
                {
                    continue;
                }
                this.Adjust(list[i]);
            }
        }

        this.CheckSubTabActive(list);
    }

    public void Adjust(GoodsData goodsData)
    {
        if (null != this.sceneUI)
        {
            this.sceneUI.AdjustShopList(goodsData);
        }
    }

    // 월정액 상품 갱신 출력
    public void Adjust_MonthlyPassState()
    {
        // Assumes an open UI; the static Adjust_MonthlyPass wrapper only calls it when Inst is
        // set.
        this.sceneUI.SetMonthlyInfo(this.userBase.lstMonthlyData);
    }

    public void RefreshMileage()
    {
        this.sceneUI.SetMileage(this.userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE));
    }

    // 마일리지 초기화 일자
    private void SetMileageResetDay()
    {
        // Looks up the reset entry for the device's local year and month; nothing is shown if the
        // table has no row for it.
        var data = MileageResetTBL.GetData(System.DateTime.Now.Year, System.DateTime.Now.Month);
        if (null != data)
        {
            this.sceneUI.SetMieageReset(data);
        }
    }

    // 이벤트 상품 갱신 확인
    public void CheckEventGoods(int goodsID)
    {
        // Goods not found in GoodsManager are ignored. A row is only adjusted if the UI currently
        // holds an element for that goods ID.
        GoodsData data = this.goodsMgr.GetGoodsData(goodsID);
        if (null == data)
        {
            return;
        }

        ElementShop shopGoods = this.sceneUI.GetGoodsObj(data.goodsID);
        if (null != shopGoods)
        {
            shopGoods.Adjust(data);
        }

        Adjust_FreeNoticeState(data);
    }

    // 체인 상품 갱신 확인
    public void CheckChainGoods(int goodsID)
    {
        GoodsData data = this.goodsMgr.GetGoodsData(goodsID);
        if (null == data)
        {
            return;
        }

        // Only chain goods trigger a refresh of the chain box; other categories are ignored.
        if (data.category == GoodsCategory.Chain)
        {
            ChainGoodsBoxUI.Refresh();
        }
    }

    // 상점 아이템에 체인상품을 주토글로 사용하기 떄문에
    // 서브탭 활성화 여부를 가림
    // 갯수가 하나일 경우 서브탭은 기본값으로 초기화 하고 가림
    private void CheckSubTabActive(List<GoodsData> goodsList)
    {
        // Sub-tabs are shown only when the list has at least two different sub-categories. For
        // example, [2,2,2] gives active false and index 2, [0,1] gives active true and index 0,
        // and an empty list gives index 0 and hidden sub-tabs.
        bool active = false;
        int subCategory = -1;

        if (0 < goodsList.Count)
        {
            for (int i = 0; i < goodsList.Count; ++i)
            {
                if (subCategory == -1)
                {
                    subCategory = goodsList[i].subCategory;
                }
                else if (subCategory != goodsList[i].subCategory)
                {
                    active = true;
                    break;
                }
            }
        }
        int index = !active && subCategory != -1 ? subCategory : 0;

        this.selectSubTabIdx = index;
        this.sceneUI.Active_ChildTap(this.selGoodsCategory, this.selectSubTabIdx);

        this.sceneUI.SetActiveSubCategoryGroup(this.selGoodsCategory, index, active);
        // Selecting the chosen index here redraws the list, so every Adjust pass ends in a
        // DisplayShopList.
        this.OnClick_ChildToggle(index);
    }

    #region [SHOP UI EVENT]

    // 카테고리 전환
    public void OnClick_Toggle(int nIndex)
    {
        // A repeated click on the current tab sends no request; the list only changes when a reply
        // triggers the registered refresh callbacks.
        if (nIndex == this.selectMainTabIdx)
        {
            return;
        }

        this.selectMainTabIdx = nIndex;
        this.sceneUI.SetShopSceneState(ShopPopUpUI.ShopSceneToggleState.Shop);

        this.OnSend_R_SHOP_LIST(this.selGoodsCategory);
    }

    private void OnSend_R_SHOP_LIST(GoodsCategory category)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST(category);
    }

    // 다이아 -> 캐시 전환 버튼 클릭
    public void OnClick_ToggleButton(int nIndex)
    {
        // Index 0 switches the toggle group into charge mode and the Charge tab; any other index
        // goes back to the Package tab.
        if (nIndex == 0)
        {
            this.sceneUI.SetToggleCharge(true);
            this.sceneUI.OnClick_Toggle_6();
            this.sceneUI.SetToggleState((int)GoodsCategory.Charge);
        }
        else
        {
            this.sceneUI.SetToggleCharge(false);       
            this.sceneUI.OnClick_Toggle_0();
            this.sceneUI.SetToggleState((int)GoodsCategory.Package);
        }
    }

    public void OnClick_ChildToggle(int nIndex)
    {
        this.sceneUI.SetChildCategoryState(this.selGoodsCategory, nIndex);
        this.DisplayShopList();
    }

    public void OnClick_SelectShopList(GoodsData data)
    {
        // Cleared first so a stale free item from an earlier click cannot be claimed by a later
        // confirmation.
        tempFreeGoods = null;

        // On MLB Android, FreeForce goods open the offerwall and close the shop instead of showing
        // a product popup.
        if (Config.isMLB && Application.platform == RuntimePlatform.Android &&
            data.eventType == GoodsEventType.FreeForce)
        {
            Singleton<ServiceModule>.Inst.ShowOfferwall();
            this.Close();
            return;
        }
        else if(data.eventType == GoodsEventType.FreeLuxury || data.eventType == GoodsEventType.FreeNormal)
        {
            // A free item is offered for claim only while its count is below the limit and its
            // cooldown timer has reached zero. Otherwise it falls through to the normal product
            // popup.
            if ( data.limitNowCount<data.limitCount &&
                 data.expireTimer.totalSeconds <= 0)
            {
                tempFreeGoods = data;
                MessageBoxUI.Open(MsgType.OkCancel, GetFreeGoods, NotiType.Notification, 936324, 936358);
                return;
            }
        }

        // Package goods with options use the option popup; everything else uses the standard
        // product popup. Both route their buy button to OnClick_Buy.
        if (Manage.Utility.IsShopPackageOptionProduct(data.itemUID))
        {
            ShopOptionProductBoxUI popup = ShopOptionProductBoxUI.Open(data);
            if (null != popup)
            {
                popup.onClickBuy = OnClick_Buy;
            }
        }
        else
        {
            ShopProductUI popup = ShopProductUI.Open(data);
            if (null != popup)
            {
                popup.onClickBuy = OnClick_Buy;
            }
        }
    }

    /// <summary>
    /// Confirmation callback for the free-claim box. Only Ok sends the buy request for the stored
    /// item, and the item is then cleared so it cannot be sent twice.
    /// </summary>
    public void GetFreeGoods(MsgID id){
        if(id == MsgID.Ok && tempFreeGoods != null)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(tempFreeGoods.goodsID, 0, null);
            tempFreeGoods = null;
        }

    }

    /// <summary>
    /// Starts the purchase, then closes the standard product popup.
    /// </summary>
    public void OnClick_Buy(GoodsData goods)
    {
        PurchaseManager.Purchase(goods);
        ShopProductUI.Close();
    }

    // 월정액 클릭
    public void OnClick_MonthlyPass()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MONTHLY_LIST();
    }

    // 체인 상품 클릭
    public void OnClick_ChainGoods()
    {
        ChainGoodsBoxUI.isCheckTodayDisable = false;
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();
    }

    // 미션 패키지 클릭
    public void OnClick_MissionPackage()
    {
        if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MISSION_LIST();
        }
    }

    // 체인상품 체크 여부
    private bool OnGoodsPopup()
    {
        ChainGoodsBoxUI.isCheckTodayDisable = false;
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();

        return false;
    }
    #endregion

    #region [UI FUNCITON]

    private void Active_MainBar(bool active)
    {
        switch (active)
        {
            case true:      OnMainBar();    break;
            case false:     OffMainBar();   break;
        }
    }

    /// <summary>
    /// Saves the current bar before replacing it. If the saved type is already Main it stays Main;
    /// otherwise the live bar's type is taken. Both bars are then drawn two depth levels above the
    /// shop panel so they sit on top of it.
    /// </summary>
    private void OnMainBar()
    {
        ShopPopUp.prevMainBarState.state        =   MainBottomUI.main.isActive;
        
        if(MainBottomUI.main.isActive)
        {
            ShopPopUp.prevMainBarState.root     =   MainBottomUI.main.label_Title.text;
            ShopPopUp.prevMainBarState.action   =   MainBottomUI.main.LeftBtnAction;
            ShopPopUp.prevMainBarState.type     =   ShopPopUp.prevMainBarState.type == MainBottomUI.Type.Main ? MainBottomUI.Type.Main : MainBottomUI.main.type;
        }
        

        MainTopUI.Active(true, sceneUI.GetComponent<UIPanel>().depth + 2);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(936392), this.Close, sceneUI.GetComponent<UIPanel>().depth + 2);
    }

    /// <summary>
    /// Only restores when the bar was active on open. After restoring, the saved type goes back to
    /// Default, so the next OnMainBar takes the live bar's type again.
    /// </summary>
    private void OffMainBar()
    {
        if(ShopPopUp.prevMainBarState.state)
        {
            MainTopUI.Active(ShopPopUp.prevMainBarState.type == MainBottomUI.Type.Main ? false : true, -1);
            MainBottomUI.Active(ShopPopUp.prevMainBarState.type, ShopPopUp.prevMainBarState.root, ShopPopUp.prevMainBarState.action, -1);

            ShopPopUp.prevMainBarState.type     =   MainBottomUI.Type.Default;
        }
    }

    /// <summary>
    /// FreeNormal drives notice slot 0 and FreeLuxury slot 1; other event types leave the notices
    /// untouched.
    /// </summary>
    public void Adjust_FreeNoticeState(GoodsData data)
    {
        if (null == data)
        {
            return;
        }

        switch (data.eventType)
        {
            case GoodsEventType.FreeNormal:
                this.sceneUI.Active_FreeNotice(0, data.GetFreeState());
                break;

            case GoodsEventType.FreeLuxury:
                this.sceneUI.Active_FreeNotice(1, data.GetFreeState());
                break;
        }
    }

    /// <summary>
    /// The Shop_Close action fires before the "Shop" registrations are removed. After this, Inst is
    /// null, so the static helpers stop forwarding.
    /// </summary>
    private void Close()
    {
        this.sceneUI.SetToggleState((int)GoodsCategory.Package);

        this.Active_MainBar(false);

        UIUtil.SetActive(this.sceneUI, false);
        ShopPopUp.Inst = null;

        RefreshUI.Action(RefreshType.Shop_Close);
        RefreshUI.Remove("Shop");


        MainTopUI.CheckScene(AppScene.sceneType, Singleton<AppScene>.Inst.subSceneType);

        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    // 웹게이트 초기화 완료 받기
    public void OnResultInitIAP(Result result)
    {
        // Only marks IAP as initialized on success, and only when GoodsManager has an IAP object.
        Debug.LogFormat("[ShopPopUp] OnResultInitIAP : {0}", result.toString());

        if ( result.IsSuccess() && Singleton<GoodsManager>.Inst.appIAP != null )
        {
            Singleton<GoodsManager>.Inst.appIAP.SetInitialiedIAP(true);
        }
    }
    #endregion

    #region [STATIC FUNCTION]

    /// <summary>
    /// Both parameters are cast to GoodsCategory and a sub-tab index, with defaults 0 and 0. In
    /// GamePlayScene the shop is refused, and any open one is closed.
    /// </summary>
    public static void Open(int mainCategory = 0, int subCategory = 0)
    {
        if (!ShopPopUp.IsOpenShopBySceneType())
        {
            return;
        }

        // 인앱 초기화 체크
        if (Config.isMLB && !Singleton<GoodsManager>.Inst.IsInitializedIAP())
        {
            // On this path the shop itself is not opened. The user is told and IAP initialization
            // is started; the result reaches OnResultInitIAP only if a shop instance is already
            // open.
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(999048));

            if (Singleton<GoodsManager>.Inst.appIAP != null)
            {
                IIAP iap = Singleton<GoodsManager>.Inst.appIAP;
                if (ia == null)
                {
                    ia = new IAP.OnInitialize(OnInitIAP);
                }

                iap.Initialize(ia);
            }
        }
        else
        {
            // The waiting indicator shown here is turned off again at the start of OnOpen.
            WaitingUI.Active(true);
            OnOpen(mainCategory, subCategory);
        }

        // 상점 quick 버튼 활성화
        MainTopUI.SetActiveQuickButton(true);
    }
    
    static IAP.OnInitialize ia;

    public static void OnOpen(int mainCategory, int subCategory)
    {
        if (!IsOpenShopBySceneType())
        {
            return;
        }

        WaitingUI.Active(false);
        // When the popup is already active only its category is switched.
        if (MainUI.IsActiveUI(UI.ShopPopup))
        {
            Inst.ChangeCategory(mainCategory, subCategory);
            return;
        }

        // Order matters: the UI is created first, Initialize sets Inst, and then Setup wires
        // handlers and selects the starting tab.
        ShopPopUpUI ui = MainUI.ActiveUI<ShopPopUpUI>(UI.ShopPopup, new UIResc("Shop/ShopPopUpUI"), true);
        ShopPopUp shopPopUp = new ShopPopUp();
        shopPopUp.Initialize(ui);
        shopPopUp.Setup(mainCategory, subCategory);
    }
    
    /// <summary>
    /// 인앱 초기화 성공/실패 처리 통합 (Warning: 전역 static 주의)
    /// </summary>
    static void OnInitIAP(Result result)
    {
        if(ShopPopUp.Inst != null)
        {
            ShopPopUp.Inst.OnResultInitIAP(result);
        }
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }

    public static bool IsOpenShopBySceneType()
    {
        // GamePlayScene is the only scene that blocks the shop; every other scene type returns
        // true.
        switch((SceneType)AppScene.sceneType)
        {
            case SceneType.GamePlayScene:
                if(ShopPopUp.Inst != null)
                {
                    ShopPopUp.Inst.Close();
                }
                return false;
        }
        return true;
    }

    // 월정액 클릭
    public static void Adjust_MonthlyPass()
    {
        if (ShopPopUp.Inst != null)
        {
            ShopPopUp.Inst.Adjust_MonthlyPassState();
        }
    }

    public static void Refresh_Mileage()
    {
        if (ShopPopUp.Inst != null)
        {
            ShopPopUp.Inst.RefreshMileage();
        }
    }
    
    // 이벤트 갱신 통보
    public static void Check_EventGoods(int goodsID)
    {
        if (ShopPopUp.Inst != null)
        {
            ShopPopUp.Inst.CheckEventGoods(goodsID);
        }
    }

    // 체인 갱신 통보
    public static void Check_ChainGoods(int goodsID)
    {
        if (ShopPopUp.Inst != null)
        {
            ShopPopUp.Inst.CheckChainGoods(goodsID);
        }
    }

    /// <summary>
    /// Does nothing unless the popup is already active; it never opens the shop.
    /// </summary>
    public static void OpenCategory(int mainCategory = 0, int subCategory = 0)
    {
        if (MainUI.IsActiveUI(UI.ShopPopup))
        {
            ShopPopUp.Inst.ChangeCategory(mainCategory, subCategory);
        }
    }

    /// <summary>
    /// Calls Close through Inst without a null check, so the shop must be open.
    /// </summary>
    public static void CloseBox()
    {
        Inst.Close();
    }
    #endregion
}
