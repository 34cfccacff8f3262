/*
 * Fills the detail panel of a monthly pass goods: the package contents, an optional bonus item,
 * the description and the price of the first sale slot. Init sets the fixed labels and initializes
 * every info widget. Apply then runs the package step, the bonus step and the price in that order.
 * It shows the bonus widget first so that Apply_Bonus can hide it again when the first slot has no
 * bonus.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

public class MonthlypassDescUI : UIBase
{
    [SerializeField] private List<MonthlyPassItemInfoUI> itemInfoList;
    [SerializeField] private MonthlyPassItemInfoUI bonusItemInfo;
    [SerializeField] GoodsPriceUI priceUI;

    [SerializeField] private UILabel label_PackageTitle;
    [SerializeField] private UILabel label_BonusTitle;
    [SerializeField] private UILabel label_PackageDesc;
    [SerializeField] private UILabel label_Discount;
    [SerializeField] private UILabel label_BuyBtn;
    [SerializeField] private UIGrid uiGrid;

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_PackageTitle, 936422);
        UIUtil.SetLabel(label_BonusTitle, 936423);
        UIUtil.SetLabel(label_Discount, 936425);
        UIUtil.SetLabel(label_BuyBtn, 936426);

        foreach (MonthlyPassItemInfoUI data in itemInfoList)
        {
            data.Init();
        }
        bonusItemInfo.Init();
    }

    /// <summary>
    /// 월정액 요금제 세팅
    /// </summary>
    /// <param name="data"></param>
    public void Apply(GoodsData data)
    {
        if (data == null)
            return;
        bonusItemInfo.SetActive(true);
        Apply_Package(data);
        Apply_Bonus(data);

        priceUI.Apply(data, data.slotData[0]);
    }

    /// <summary>
    /// 패키지 구성 세팅
    /// </summary>
    public void Apply_Package(GoodsData data)
    {
        ItemTBLData itemData = ItemTBL.GetData(data.itemUID);

        // A package item lists its contents from the rule package table, one detail entry per info
        // widget, in the order of itemInfoList.
        if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
        {
            RulePackageData packgeData = RulePackageTBL.GetData(itemData.itemEffectValue);

            // With fewer than two detail entries the method returns here, so the grid is not
            // repositioned and the description label keeps its previous text.
            if (packgeData.lstDetailsItem.Count < 2)
            {
                return;
            }

            int _i = 0;
            foreach(MonthlyPassItemInfoUI _info in itemInfoList)
            {
                _info.SetActive(true);
                _info.Init();
                _info.Apply(packgeData.lstDetailsItem[_i].uID, packgeData.lstDetailsItem[_i].itemCount);
                _i++;
            }
        }
        else
        {
            // A non-package item is shown only in the first widget, so itemInfoList needs at least
            // two entries.
            itemInfoList[1].SetActive(false);
            itemInfoList[0].SetActive(true);
            itemInfoList[0].Init();
            itemInfoList[0].Apply(data);
        }

        // Runs after the widgets' active states are set, so the layout reflects which ones are
        // shown.
        uiGrid.Reposition();

        UIUtil.SetLabel(label_PackageDesc, itemData.itemDesc);
    }

    /// <summary>
    /// 보너스 세팅
    /// </summary>
    public void Apply_Bonus(GoodsData data)
    {
        // A bonus UID of zero or less counts as no bonus.
        if (data.slotData[0].bonusItemUID > 0)
        {
            bonusItemInfo.Apply(data.slotData[0].bonusItemUID, data.slotData[0].bonusCount);
        }
        else
        {
            bonusItemInfo.SetActive(false);
        }
    }
}
