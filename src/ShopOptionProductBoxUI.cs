/*
 * Drives a popup for buying a card package whose options can be configured. Apply resets the
 * selection stored on the passed GoodsData (slot index and four option bytes), then fills three
 * nested panels: CardPackageInfoUI shows the item and any slot bonus, OptionSettingUI builds one
 * pooled selector per filter plus a count selector, and FinalCostInfoUI prices the current
 * selection. A selector click first reaches OptionSettingUI.OnClickOption, which refreshes every
 * selector, and then OnClick_SelectOption, which writes the choice back to the GoodsData and
 * recomputes the name line and price. OnClick_Buy checks purchase limits and hands the same
 * GoodsData to onClickBuy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopOptionProductBoxUI : UIBase
{
    public delegate void dgOnClickEventElement(GoodsData shopData);

    public dgOnClickEventElement    onClickBuy;

    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UILabel        label_OptionItemName;
    [SerializeField] UILabel        label_Quetion;
    [SerializeField] CardPackageInfoUI  uiCardPackInfo;
    [SerializeField] OptionSettingUI    uiOptionSetInfo;
    [SerializeField] FinalCostInfoUI    uiFinalCostInfo;

    /// <summary>
    /// The selection lives on this shared GoodsData object rather than in the popup. Whatever
    /// receives onClickBuy, and PurchaseManager.Purchase, which reads selSlotIndex and selOption,
    /// therefore sees the options chosen here.
    /// </summary>
    private GoodsData m_goodsData = null;

    //================================================================================
    //  Static Function
    //================================================================================
    public static ShopOptionProductBoxUI Open(GoodsData data)
    {
        var popupUI = MainUI.ActiveUI<ShopOptionProductBoxUI>(UI.ShopOptionProductBoxUI, 
                                                    new UIResc("Shop/ShopOptionProductBoxUI"), 
                                                    true);

        if (null != popupUI)
            popupUI.Apply(data);

        return popupUI;
    }

    public static void Close()
    {
        MainUI.RemoveUI(UI.ShopOptionProductBoxUI);
    }

    //================================================================================
    //  Event Function
    //================================================================================
    void Awake()
    {
        // Static labels are set once per instance in Awake, while Init wires the option panel.
        Apply_StaticText();
    }

    public override void Init()
    {
        base.Init();
        // Init must run before Apply, because it creates the list-item pool and the sale-count
        // list that OptionSettingUI.Apply uses.
        uiOptionSetInfo.Init(this.gameObject);
        uiOptionSetInfo.onSelectOption = OnClick_SelectOption;
        m_goodsData = null;
    }

    public override void Clear()
    {
        m_goodsData = null;
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClick_Close();
        return true;
    }

    //================================================================================
    //  Apply Function
    //================================================================================
    public void Apply(GoodsData goods)
    {
        m_goodsData = goods;
        // selOption needs at least four entries. League, division and position start at index 0,
        // while overall starts at index 1.
        m_goodsData.selSlotIndex = 0;
        m_goodsData.selOption[0] = 0;
        m_goodsData.selOption[1] = 0;
        m_goodsData.selOption[2] = 0;
        m_goodsData.selOption[3] = 1;

        ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
        // With no item row, the selection has already been reset but none of the panels is filled.
        if(itemData == null)
        {
            Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return;
        }

        uiCardPackInfo.Apply(goods, itemData);
        uiOptionSetInfo.Apply(goods);
        uiFinalCostInfo.Apply(goods);
        Apply_BuyMehtod(goods.buyMethod, itemData);

        SetOptionItemName();

    }

    void Apply_StaticText()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 936433);
        Unit.StringUIs.SetLabel(stringUIs, 1, 936434);
        Unit.StringUIs.SetLabel(stringUIs, 2, 900081);      // 선택
        Unit.StringUIs.SetLabel(stringUIs, 3, 900082);      // 취소

        Unit.StringUIs.SetLabel(stringUIs, 4, 936448);
    }

    void Apply_BuyMehtod(GoodsBuyMethod buyMethod, ItemTBLData itemData)
    {
        switch(buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            // Only the in-game currency methods set the question line. For Directly or ClubGold,
            // label_Quetion keeps its previous text.
            case GoodsBuyMethod.Mileage:    UIUtil.SetLabel(label_Quetion, string.Format("{0} {1}", 
                                                SetNotUseNewLineText(itemData), Manage.Utility.GetString(936330)));
                                                break;
        }
    }

    private string SetNotUseNewLineText(ItemTBLData itemData)
    {
       string itemName = Manage.Utility.GetString(itemData.itemName);

       // The two-character break is handled before the single one; for example "Star\r\nPack"
       // becomes "Star Pack". A null name is returned as null.
       if(itemName != null && itemName.Contains("\r\n"))
       {
           return itemName.Replace("\r\n", " ");
       }
       else if(itemName != null && itemName.Contains("\n"))
       {
           return itemName.Replace("\n", " ");
       }

       return itemName;
    }

    void SetOptionItemName()
    {
        RulePlayerOptionData optionData = null;
        // Packages without option data leave the name line unchanged.
        if(!Manage.Utility.GetShopPackageOptionData(m_goodsData.itemUID, out optionData))
            return;
        
        // The selOption entries map in order to league, division, position and overall.
        string leagueName = GetOptionItemFilterName(optionData.optionType, ShopOptionFilterType.League, m_goodsData.selOption[0]);
        string divisionName = GetOptionItemFilterName(optionData.optionType, ShopOptionFilterType.Division, m_goodsData.selOption[1]);
        string positionName = GetOptionItemFilterName(optionData.optionType, ShopOptionFilterType.Position, m_goodsData.selOption[2]);
        string overallName = GetOptionItemFilterName(optionData.optionType, ShopOptionFilterType.Overall, m_goodsData.selOption[3]);

        UIUtil.SetLabel(label_OptionItemName, Manage.Utility.GetStringFormat(936449, leagueName, divisionName, positionName, overallName));
    }

    /// <summary>
    /// 옵션 문자열 가져오기
    /// </summary>
    /// <param name="optionType">옵션 그룹</param>
    /// <param name="filterType">리그/팀/포지션/오버롤</param>
    /// <param name="index">문자열 인덱스</param>
    /// <returns></returns>
    string GetOptionItemFilterName(byte optionType, ShopOptionFilterType filterType, byte index)
    {
        // Overall has no title string, so titleStrID stays 0 for it. That value is never used,
        // because overall skips the formatted path below.
        int titleStrID = 0;
        string resultData = string.Empty;
        string returnData = string.Empty;

        switch(filterType)
        {
            case ShopOptionFilterType.League:       titleStrID = 936450; break;
            case ShopOptionFilterType.Division:     titleStrID = 936451; break;
            case ShopOptionFilterType.Position:     titleStrID = 936452; break;
        }

        if(index == 0)      // Index가 0일 때, 전체값 
            returnData = Manage.Utility.GetString(936446);
        else
            returnData = Manage.Utility.GetShopPackageOptionText(optionType, (int)filterType, index);

        // A non-zero index is looked up within the option group, with the enum value passed as the
        // filter number. Example: position with index 2 gives that group's text for 2 wrapped in
        // the position title, while overall with index 2 gives the bare text.
        if(filterType == ShopOptionFilterType.Overall)          // 오버롤은 상단 텍스트 제외
            resultData = returnData;
        else                                                    // 나머지 리그/팀/포지션은 상단 텍스트 + 하단 텍스트
            resultData = Manage.Utility.GetStringFormat(titleStrID, returnData);

        return resultData;
    }

    //================================================================================
    //  Button Event Function
    //================================================================================
    public void OnClick_SelectOption(int filter, int Idx)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Filter 0 is the count selector and changes selSlotIndex. Filters from 1 up write
        // selOption[filter - 1]; for example, filter 3 with index 2 sets selOption[2] to 2.
        if(filter == 0)         // 건수 선택
        {
            if(m_goodsData.selSlotIndex != Idx)
            {
                m_goodsData.selSlotIndex = Idx;
            }
        }
        else if(m_goodsData.selOption != null)
            m_goodsData.selOption[filter - 1] = (byte)Idx;
        
        SetOptionItemName();

        // The price is recomputed on every click, so the total follows the new slot or option.
        uiFinalCostInfo.Apply(m_goodsData);
    }

    public void OnClick_Buy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (m_goodsData == null)
            return;

        switch (m_goodsData.eventType)
        {
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:
                // For count-limited events, buying stops once the current count reaches the limit,
                // for example 5 of 5.
                if (m_goodsData.limitNowCount >= m_goodsData.limitCount)
                {
                    MessageUI.Active(936350, 2.0f, true);
                    return;
                }
                break;
            default:
                break;
        }


        // The popup does not pay by itself: onClickBuy receives the GoodsData with the current
        // selections.
        if(onClickBuy != null)
        {
            onClickBuy(m_goodsData);
        }
    }

    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
        MainUI.RemoveUI(UI.ShopOptionProductBoxUI);
    }

    /// <summary>
    /// Shows the package icon, name and description, plus the bonus line of at most one slot.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 카드팩 정보 
    /// </summary>
    public class CardPackageInfoUI
    {
        public Unit.ItemUnitUI  itemUI;
        public UILabel          label_ItemName;
        public UILabel          label_Desc;
        public GameObject       go_BonusInfo;
        public UILabel          label_BonusCondition;
        public UILabel          label_BonusItemName;

        public void Apply(GoodsData goods, ItemTBLData itemData)
        {
            Apply_Item(goods, itemData);
            SetBonusInfo(goods);
        }

        void Apply_Item(GoodsData goods, ItemTBLData itemData)
        {
            UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(itemData.uID));
            UIUtil.SetLabel(label_Desc, itemData.itemDesc);

            if (null != itemUI)
            {
                itemUI.SetToolTip(null, false);
                itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                itemUI.Apply(new ItemUnit(goods.itemUID));
            }
        }

        void SetBonusInfo(GoodsData goods)
        {
            bool isBonus = false;

            string countText = string.Empty;
            string bonusText = string.Empty;

            for(int i = 0; i < goods.slotData.Count; i++)       // 보너스 정보가 있으면 ( 단, 건수는 첫번째 것 기준 ) - 리스트 표시
            {
                GoodsSlotData slotData = goods.slotData[i];

                if(slotData == null)
                    continue;

                // The loop stops at the first slot that has a bonus item, so only that slot's sale
                // count and bonus are shown. For example, a slot with no bonus followed by a
                // 10-count slot with a bonus shows the 10-count condition.
                if(0 < slotData.bonusItemUID )
                {
                    countText = Manage.Utility.GetStringFormat(936432, slotData.saleCount);
                    bonusText = Manage.Utility.GetItemName(slotData.bonusItemUID
                                                        , slotData.bonusCount);
                    isBonus = true;
                    break;
                }
            }

            // With no bonus on any slot, or with no slots at all, the bonus panel is hidden.
            if(isBonus == false)
                UIUtil.SetActive(go_BonusInfo, false);
            else
            {
                UIUtil.SetActive(go_BonusInfo, true);
                UIUtil.SetLabel(label_BonusCondition, countText);
                UIUtil.SetLabel(label_BonusItemName, bonusText);
            }
        }
    }

    /// <summary>
    /// Builds selector items into two grids from a shared pool and passes clicks upward.
    /// lstSaleCount holds each slot's sale count in slot order, and selectCountIndex remembers
    /// which slot the count selector last chose.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 옵션 설정 Item 
    /// </summary>
    public class OptionSettingUI
    {
        public Action<int, int >    onSelectOption;
    
        public UIGrid       uiGrid_Top;
        public UIGrid       uiGrid_Bottom;
        public UIBase       prefab_ListItem;

        GameObjectPool      pool_ListItem = null;

        List<int> lstSaleCount  = null;
        int selectCountIndex    = 0;

        public void Init(GameObject go)
        {
            if(pool_ListItem == null)
                pool_ListItem = GameObjectPool.MakeComponent(go, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);            

            lstSaleCount = new List<int>();
        }

        public void Apply(GoodsData goods)
        {
            // Pooled items are taken back from both grids before the rebuild.
            ClearListItem();

            // lstSaleCount 할당
            for(int i = 0; i < goods.slotData.Count; i++)
            {
                lstSaleCount.Add(goods.slotData[i].saleCount);
            }
            // end of [ lstSaleCount 할당]

            RulePlayerOptionData optionData = null;
            // If the option data or its filter list is missing, the method returns before any
            // selector is created, including the count selector, and before the grids are
            // repositioned.
            if(!Manage.Utility.GetShopPackageOptionData(goods.itemUID, out optionData))
                return;

            RulePlayerOptionListData optionListData = null;
            if(!Manage.Utility.GetShopPackageOptionList(optionData.optionType, out optionListData))
                return;

            byte[] saleInfo = Manage.Utility.GetShopPackageOptionSalePer(goods.itemUID);

            int filterType = 0;
            foreach(var filterInfo in optionListData.filterInfoList)
            {
                // Consecutive entries with the same filter type share one selector; for example,
                // types 1,1,2,3,3 build three items. filterType starts at 0, so a leading entry of
                // type 0 is also skipped.
                if(filterType == filterInfo.filterType)              // Option을 element하나만 가지고 있으므로
                    continue;

                filterType = filterInfo.filterType;
                
                UIGrid resultGrid = null;
                switch((ShopOptionFilterType)filterInfo.filterType)
                {
                    case ShopOptionFilterType.League:
                    case ShopOptionFilterType.Division:
                    case ShopOptionFilterType.Overall:       resultGrid = uiGrid_Top; break;
                    case ShopOptionFilterType.Position:      if(Config.isCPBL)
                                                                resultGrid = uiGrid_Top;
                                                            else
                                                                resultGrid = uiGrid_Bottom;
                                                          break;
                }

                ApplyItem(resultGrid, optionData.optionType, goods.buyMethod, filterInfo.filterType, saleInfo, null);
            }

            // The count selector gets filter type 0 and the slot list, and it is always added to
            // the bottom grid after the filter selectors.
            ApplyItem(uiGrid_Bottom, optionData.optionType, goods.buyMethod, 0, saleInfo, goods.slotData);

            uiGrid_Top.Reposition();
            uiGrid_Bottom.Reposition();
        }

        void ApplyItem(UIGrid grid, byte optionType, GoodsBuyMethod buyMethod, int filterType, byte[] saleInfo, List<GoodsSlotData> slotData)
        {
            GameObject go = pool_ListItem.AddChild(grid.gameObject);
            
            if(go != null)
            {
                SelectOptionProductItemUI uiItem = go.GetComponent<SelectOptionProductItemUI>();
                if(uiItem != null)
                {
                    // Every selector starts from the first slot's sale count, which matches the
                    // selSlotIndex of 0 that the popup's Apply sets.
                    uiItem.Apply(optionType, filterType, buyMethod, saleInfo, slotData, lstSaleCount[0]);
                    uiItem.onSelectOption = OnClickOption;
                }
            }
        }

        void ClearListItem()
        {
            if(pool_ListItem.Remove(uiGrid_Top.gameObject))
                uiGrid_Top.Reposition();
            if(pool_ListItem.Remove(uiGrid_Bottom.gameObject))
                uiGrid_Bottom.Reposition();
        }

        void OnClickOption(int filter, int index)
        {
            // Both grids are refreshed with the sale count of the last chosen slot. A count click
            // (filter 0) updates selectCountIndex before the refresh; for example, choosing slot 1
            // with counts 1 and 10 refreshes every item with 10.
            for(int i = 0; i < uiGrid_Top.transform.childCount; i++)
            {
                SelectOptionProductItemUI uiItem = uiGrid_Top.GetChild(i).GetComponent<SelectOptionProductItemUI>();
                if(uiItem != null)
                {
                    if(filter == 0)     // [ Count ]
                        selectCountIndex = index;
                    
                    uiItem.Refresh(filter, lstSaleCount[selectCountIndex]);
                }
            }

            for(int i = 0; i < uiGrid_Bottom.transform.childCount; i++)
            {
                SelectOptionProductItemUI uiItem = uiGrid_Bottom.GetChild(i).GetComponent<SelectOptionProductItemUI>();
                if(uiItem != null)
                {
                    if(filter == 0)     // [ Count ]
                        selectCountIndex = index;

                    uiItem.Refresh(filter, lstSaleCount[selectCountIndex]);
                }
            }

            // The popup's OnClick_SelectOption runs only after every selector has been refreshed.
            if(onSelectOption != null)
            {
                onSelectOption(filter, index);
            }
        }
    }

    /// <summary>
    /// Computes and shows the price of the current selection: the chosen slot's base prices plus
    /// per-option surcharges multiplied by the slot's sale count.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 우측 하단 최종 정보 
    /// </summary>
    public class FinalCostInfoUI
    {
        public UILabel      label_FinalCost;
        public UILabel      label_RealCost;     // 할인 전 정가
        public UISprite     sprite_CostIcon;

        GoodsData       goodsData = null;
        byte            optionType = 0;
        int             selectCount = 0;

        public void Apply(GoodsData data)
        {
            if(data == null)
                return;

            // Class Data 셋팅
            goodsData = data;
            // Option type 0 is used when the package has no option data.
            optionType = GetPackageOptionType(data.itemUID);

            // 최종금액
            long saleCost = 0;  // 할인율이 추가된 돈
            long realCost = 0;  // 할인율이 추가되기 이전의 돈

            // 시작가 
            CulcSelectedGoodsSlotCost(ref saleCost, ref realCost);

            // Filter에 의한 금액 합산 
            CulcSelectedOptionCost(ref saleCost, ref realCost);

            SetFinalCost(saleCost, realCost);
        }

        byte GetPackageOptionType(int itemUID)
        {
            RulePlayerOptionData optionData = null;
            
            if(Manage.Utility.GetShopPackageOptionData(itemUID, out optionData))
            {
                return optionData.optionType;
            }

            return 0;
        }

        /// <summary>
        /// 건수에 의한 금액 찾기
        /// </summary>
        void CulcSelectedGoodsSlotCost(ref long saleCost, ref long realCost)
        {
            // selSlotIndex must index slotData, and OnClick_SelectOption writes it straight from
            // the count selector.
            GoodsSlotData slotData = goodsData.slotData[goodsData.selSlotIndex];

            selectCount = slotData.saleCount;
            saleCost = slotData.salePrice;
            realCost = slotData.realPrice;
        }

        /// <summary>
        /// Filter 값에 따라 가중치 추가
        /// </summary>
        void CulcSelectedOptionCost(ref long saleCost, ref long realCost)
        {
            long addSaleCost = 0;
            long addRealCost = 0;

            // Filter numbers are i + 1, which matches the selOption[filter - 1] writes in
            // OnClick_SelectOption.
            for (int i = 0; i < goodsData.selOption.Length; i++)
            {
                int filterType = (i + 1);
                addSaleCost += Manage.Utility.GetShopPackageOptionCost(optionType, filterType, goodsData.selOption[i]);
                addRealCost += Manage.Utility.GetShopPackageOptionRealCost(optionType, filterType, goodsData.selOption[i]);
            }

            // 패키지 정가계산처리
            if (realCost == 0 && 0 < addRealCost && 0 < addSaleCost)
            {
                // When the slot has no list price but the options add both sale and list
                // surcharges, the slot's sale price becomes the list base.
                realCost = saleCost;
            }

            // Worked example: salePrice 1000, realPrice 0, saleCount 10, and option surcharges of
            // 50 sale and 60 list. realCost first becomes 1000, then saleCost = 1000 + 10 × 50 =
            // 1500 and realCost = 1000 + 10 × 60 = 1600.
            saleCost = saleCost + (selectCount * addSaleCost);
            realCost = realCost + (selectCount * addRealCost);
        }

        void SetFinalCost(long optionCost, long optionRealCost)
        {
            UIUtil.SetLabel(label_FinalCost, Manage.Utility.GetMoneyText(optionCost));

            // 할인 전 정가는 0원 보다 큰 경우만 명시합니다.
            if (0 < optionRealCost)
            {
                UIUtil.SetActive(label_RealCost, true);
                UIUtil.SetLabel(label_RealCost, Manage.Utility.GetMoneyText(optionRealCost));
            }
            else
            {
                UIUtil.SetActive(label_RealCost, false);
            }

            string iconKey = string.Empty;

            // Buy methods outside these five leave iconKey empty.
            switch (goodsData.buyMethod)
            {
                case GoodsBuyMethod.Gold:       iconKey = "CASH_GOLD_001"; break;
                case GoodsBuyMethod.Diamond:    iconKey = "CASH_GOLD_002"; break;
                case GoodsBuyMethod.Mileage:    iconKey = "CASH_GOLD_003"; break;
                case GoodsBuyMethod.Directly:   iconKey = "CASH_GOLD_004"; break;
                case GoodsBuyMethod.ClubGold:   iconKey = "CASH_GOLD_005"; break;
            }

            UIUtil.SetSprite(sprite_CostIcon, iconKey, true);
        }        
    }
}
