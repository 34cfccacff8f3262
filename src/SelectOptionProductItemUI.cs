/*
 * Shows one option row of a selectable shop package: a title, a set of choices, a cost and an
 * optional sale notice. Apply stores the option type, filter, buy method, sale table and slots,
 * and resets the choice to the first entry. It then fills the title, the choices, the sale notice
 * and the cost in that order. The filter decides whether up to three toggles or an overall picker
 * are used. Choices are reported to the owner through onSelectOption, and Refresh redraws the cost
 * for a new count.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectOptionProductItemUI : UIBase
{
    /// <summary>
    /// These fields hold the values given to Apply. selectedIndex is the current choice, shared by
    /// the toggles, the overall picker, the sale notice and the cost.
    /// </summary>
    private System.Byte optionType;
    private int optionFilter;
    private GoodsBuyMethod buyMethod;
    private System.Byte selectedIndex = 0;
    /// <summary>
    /// Sale values per filter, read at the filter value minus one; Apply replaces this array with
    /// the one it is given.
    /// </summary>
    private byte[] optionSaleInfo = new byte[4] { 0, 0, 0, 1 };
    private List<GoodsSlotData> slotData = new List<GoodsSlotData>();

    [SerializeField]
    private UILabel label_OptionTitle;
    [SerializeField]
    private ToolTip uiTooltip;

    [SerializeField]
    private GameObject go_CommonGroup; // 리그/디비전/포지션)
    [SerializeField]
    private GameObject go_OverallGroup; // 종합

    [SerializeField]
    private UIToggleEx[] tog_CommonOption; //밑에 Label이랑 인덱스 같음
    [SerializeField]
    private UILabel[] label_CommonOption;

    [SerializeField]
    private Unit.MenuListUI combo_OverallOption;
    [SerializeField]
    private UILabel label_SelectOverall;

    [SerializeField]
    private UISprite sprite_CostIcon;
    [SerializeField]
    private UILabel label_BeforeCost;
    [SerializeField]
    private UILabel label_AfterCost;

    [SerializeField]
    private GameObject go_EventGroup;
    [SerializeField]
    private UILabel label_EventDesc;

    /// <summary>
    /// Called with the filter and the chosen index; for the overall picker the index is one higher
    /// than the picker row.
    /// </summary>
    public System.Action<int, int> onSelectOption;

    /// <summary>
    /// 옵션 타입을 반환
    /// </summary>
    public int OPTION_TYPE { get { return optionType; } }

    /// <summary>
    /// 옵션 필터 타입을 반환
    /// </summary>
    public int OPTION_FILTER { get { return optionFilter; } }

    /// <summary>
    /// 상품 정보 세팅
    /// </summary>

    public void Apply(byte optionType, int optionFilter, GoodsBuyMethod buyMethod,
                        byte[] saleInfo, List<GoodsSlotData> slotData,int saleCount)
    {
        this.optionType = optionType;
        this.optionFilter = optionFilter;
        this.buyMethod = buyMethod;
        this.optionSaleInfo = saleInfo;
        this.slotData = slotData;
        // The choice is reset before the fill steps because SetEventGroup and SetCostInfo read the
        // slot or table entry at selectedIndex.
        this.selectedIndex = 0;

        SetBaseInfo();
        SetOptionInfo();
        SetEventGroup();
        SetCostInfo(saleCount);
    }

    /// <summary>카운트당 Picker 새로고침</summary>
    public void Refresh(int optionFilter, int saleCount)
    {
        // Only filter value 4 redraws the overall picker marks, while every filter redraws the
        // cost for the new saleCount.
        if (optionFilter == 4) RefreshOverallOption();

        SetCostInfo(saleCount);
    }

    /// <summary> 기본 정보 세팅 </summary>
    private void SetBaseInfo()
    {
        // A filter outside the five listed keeps the title ID at 0.
        int titleStrID = 0;

        if (optionFilter == (int)ShopOptionFilterType.Count) titleStrID = 936440;
        else if (optionFilter == (int)ShopOptionFilterType.League) titleStrID = 936436;
        else if (optionFilter == (int)ShopOptionFilterType.Division) titleStrID = 936437;
        else if (optionFilter == (int)ShopOptionFilterType.Position) titleStrID = 936438;
        else if (optionFilter == (int)ShopOptionFilterType.Overall) titleStrID = 936439;

        UIUtil.SetLabel(label_OptionTitle, titleStrID);

        // The tooltip is optional and is shown only for the Division filter.
        if (uiTooltip != null)
        {
            if (optionFilter == (int)ShopOptionFilterType.Division)
            {
                UIUtil.SetActive(uiTooltip, true);
                uiTooltip.SetString(Manage.Utility.GetString(936442));
            }
            else
            {
                UIUtil.SetActive(uiTooltip, false);
            }
        }
    }

    /// <summary> 옵션 정보 세팅(리스트 타입에 따라서 멤버 분류) </summary>
    private void SetOptionInfo()
    {
        List<RulePlayerOptionListData.OptionFilterInfo> optionList = null;
        // The list comes back through the out parameter. A null list leaves the choice widgets
        // untouched for League, Division, Position and Overall. Count needs no list because its
        // choices come from the slots.
        Manage.Utility.GetShopPackageOptionListByFilter(optionType, optionFilter, out optionList);

        if (optionFilter == (int)ShopOptionFilterType.League ||
            optionFilter == (int)ShopOptionFilterType.Division ||
            optionFilter == (int)ShopOptionFilterType.Position)
        {
            if (optionList != null) SetCommonOptionGroupInfo(optionList);
        }

        if (optionFilter == (int)ShopOptionFilterType.Overall)
        {
            if (optionList != null) SetOverallGroupInfo(optionList);
        }

        if (optionFilter == (int)ShopOptionFilterType.Count)
        {
            SetCountGroupInfo();
        }
    }

    /// <summary> 카운트에 따른 그룹별 정보 세팅 </summary>
    private void SetCountGroupInfo()
    {
        UIUtil.SetActive(go_CommonGroup, true);
        UIUtil.SetActive(go_OverallGroup, false);

        if (slotData == null) return;

        // Up to three toggles, one per slot. With two slots the third toggle is hidden, and the
        // first two show "x" followed by each slot's saleCount.
        for (int i = 0; i < 3; i++)
        {
            if (slotData.Count <= i)
            {
                UIUtil.SetActive(tog_CommonOption[i], false);
            }
            else
            {
                UIUtil.SetActive(tog_CommonOption[i], true);
                // Every toggle of this row gets the same group number, the filter value plus 20.
                tog_CommonOption[i].group = this.optionFilter + 20;
                UIUtil.SetLabel(label_CommonOption[i], string.Format("x {0}", slotData[i].saleCount));
            }
        }

        // The first toggle is turned on to match the selectedIndex of 0 set by Apply.
        tog_CommonOption[0].value = true;
    }

    /// <summary> 리그, 디비전, 포지션에 따른 그룹별 정보 세팅 </summary>
    private void SetCommonOptionGroupInfo(List<RulePlayerOptionListData.OptionFilterInfo> lst)
    {
        UIUtil.SetActive(go_CommonGroup, true);
        UIUtil.SetActive(go_OverallGroup, false);

        for (int i = 0; i < 3; i++)
        {
            tog_CommonOption[i].group = this.optionFilter + 20;
            // The first toggle shows a fixed string, and toggles two and three show lst[0] and
            // lst[1], so lst needs at least two entries.
            UIUtil.SetLabel(label_CommonOption[i], i == 0 ? 936446 : lst[i - 1].optionStringID);
        }

        tog_CommonOption[0].value = true;
    }

    /// <summary> 종합 옵션 관련 정보 세팅 </summary>
    private void SetOverallGroupInfo(List<RulePlayerOptionListData.OptionFilterInfo> lst)
    {
        UIUtil.SetActive(go_CommonGroup, false);
        UIUtil.SetActive(go_OverallGroup, true);

        if (combo_OverallOption == null) return;

        // The picker gets one row per option. Row i shows the two values of lst[i] and reports i
        // back to OnSelectOverall.
        combo_OverallOption.count = lst.Count;
        combo_OverallOption.Apply();

        string text = string.Empty;

        for (int i = 0; i < combo_OverallOption.count; i++)
        {
            ShopOverallSelectItemUI item = combo_OverallOption.Get<ShopOverallSelectItemUI>(i);
            if (null != item)
            {
                text = string.Format(Manage.Utility.GetString(936447), lst[i].optionValue1, lst[i].optionValue2);
                item.Apply(i, text);

                item.onSelectOption = OnSelectOverall;
            }
        }

        // Marks the row that matches selectedIndex and copies its text to the selected label.
        RefreshOverallOption();
    }

    /// <summary> 이벤트 그룹 작료 입력 </summary>
    private void SetEventGroup()
    {
        // The discount for Count is the price cut as a percent of realPrice, truncated, for example
        // 800/1000 gives 20; other filters read the fixed table.
        byte saleValue = 0;

        if(optionFilter == (int)ShopOptionFilterType.Count)
        {
            float _salePrice = (float)slotData[(int)selectedIndex].salePrice;
            float _realPrice = (float)slotData[(int)selectedIndex].realPrice;

            if(_realPrice > 0)
            {
                // A salePrice above realPrice gives a negative value for the byte cast.
                saleValue = (byte)(((_realPrice - _salePrice) * 100) / _realPrice);
            }

            UIUtil.SetActive(go_EventGroup, saleValue > 0);
        }
        else
        {
            // Other filters read the fixed table at the filter value minus one, so the filter must
            // be at least 1 and within the saleInfo array given to Apply.
            saleValue = optionSaleInfo[optionFilter - 1];
            UIUtil.SetActive(go_EventGroup, saleValue > 0);
        }


        // With no sale the description label is left as it was; only the group is hidden.
        if (saleValue > 0)
        {
            UIUtil.SetLabel(label_EventDesc, Manage.Utility.GetStringFormat(936326, saleValue));
        }
    }

    /// <summary> 부가정보 세팅(비용/갯수/할인) </summary>
    private void SetCostInfo(int saleCount)
    {
        long cost = 0;
        long beforCost = 0;

        if (optionFilter == (int)ShopOptionFilterType.Count)
        {
            // Count slots carry their own final prices, so saleCount is not applied in this
            // branch.
            cost = slotData[(int)selectedIndex].salePrice;
            beforCost = slotData[(int)selectedIndex].realPrice;
        }
        else
        {
            // Picker row 0 maps to table index 1, matching the index+1 that OnSelectOverall
            // reports; for example, the second row reads index 2. For the toggle filters, index 0
            // has no pre-discount cost, which hides the before-cost label.
            int _i = optionFilter == (int)ShopOptionFilterType.Overall ? selectedIndex + 1 : selectedIndex; // overall이면 셀렉터상표기 예외처리

            // Both the discounted and the pre-discount costs are multiplied by saleCount.
            cost = Manage.Utility.GetShopPackageOptionCost(optionType, optionFilter, _i) * saleCount;
            // For example, a table cost of 100 with a saleCount of 3 shows 300.
            beforCost = _i == 0 ? 0 : Manage.Utility.GetShopPackageOptionRealCost(optionType, optionFilter, _i) * saleCount;
        }

        UIUtil.SetLabel(label_AfterCost, Manage.Utility.GetMoneyText(cost));


        // 할인 전 비용 표시 후 라인
        if (beforCost == 0)
        {
            UIUtil.SetActive(label_BeforeCost, false);
        }
        else
        {
            UIUtil.SetActive(label_BeforeCost, true);
            UIUtil.SetLabel(label_BeforeCost, Manage.Utility.GetMoneyText(beforCost));
        }

        string iconString = string.Empty;

        // A buy method not listed here leaves the icon name empty.
        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold:
                iconString = "CASH_GOLD_001";
                break;
            case GoodsBuyMethod.Diamond:
                iconString = "CASH_GOLD_002";
                break;
            case GoodsBuyMethod.Mileage:
                iconString = "CASH_GOLD_003";
                break;
            case GoodsBuyMethod.Directly:
                iconString = "CASH_GOLD_004";
                break;
            case GoodsBuyMethod.ClubGold:
                iconString = "CASH_GOLD_005";
                break;
        }

        UIUtil.SetSprite(sprite_CostIcon, iconString);
    }

    /// <summary>종합 Picker 새로고침</summary>
    private void RefreshOverallOption()
    {
        if (null != combo_OverallOption)
        {
            for (int i = 0; i < combo_OverallOption.count; i++)
            {
                ShopOverallSelectItemUI item = combo_OverallOption.Get<ShopOverallSelectItemUI>(i);
                if (null != item)
                {
                    bool selected = false;
                    // Rows are matched by their own INDEX, and every row is told whether it
                    // matches, so the mark follows the current choice.
                    if (item.INDEX == selectedIndex)
                    {
                        selected = true;
                        SetOverallOption(item.TEXT);
                    }

                    item.OnSelectOption(selected);
                }
            }
        }
    }

    private void SetOverallOption(string text)
    {
        UIUtil.SetLabel(label_SelectOverall, text);
    }

    public void OnSelectTog1()
    {
        // Picking the current toggle again does nothing. These handlers update selectedIndex and
        // notify the owner, but the cost labels change only when SetCostInfo runs again through
        // Refresh or Apply.
        if (selectedIndex == 0)
            return;

        selectedIndex = 0;

        if (onSelectOption != null)
            onSelectOption(optionFilter, 0);
    }

    public void OnSelectTog2()
    {
        if (selectedIndex == 1)
            return;

        selectedIndex = 1;

        if (onSelectOption != null)
            onSelectOption(optionFilter, 1);
    }

    public void OnSelectTog3()
    {
        if (selectedIndex == 2)
            return;

        selectedIndex = 2;

        if (onSelectOption != null)
            onSelectOption(optionFilter, 2);
    }

    public void OnSelectOverall(int index)
    {
        if (index == selectedIndex)
            return;

        // Reported as index+1 because SetCostInfo maps picker row 0 to table index 1. The menu is
        // closed after the owner has been notified.
        selectedIndex = (byte)index;

        if (onSelectOption != null)
            onSelectOption(optionFilter, (index + 1));

        if (combo_OverallOption != null)
        {
            combo_OverallOption.OnCloseMenu();
        }
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
