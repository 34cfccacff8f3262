/*
 * Drives one purchasable price option row. Setup puts it in an empty, unselected state and stores
 * its index. Apply fills in the amount text, bonus and price from a goods entry and one of its
 * slot entries, and hands the price display to the child GoodsPriceUI. A click plays a sound and
 * sends the stored index through onClickSlot. A toggle change recolours the amount label to match
 * selection.
 */
using UnityEngine;

public class Element_PriceSlot : MonoBehaviour
{
    [SerializeField] private UIToggle toggle;
    [SerializeField] private UISprite sprite_BG;
    [SerializeField] private UILabel label_ItemCnt;
    [SerializeField] private GoodsPriceUI priceUI;

    [SerializeField] private GameObject bonusGroup;
    [SerializeField] private UISprite sprite_Bonus;
    [SerializeField] private UILabel label_Bonus;

    public dgOnUIEventArg1 onClickSlot;

    public int slotIdx { get; private set; }
    public int itemCount { get; private set; }

    /// <summary>
    /// Called once per slot before any Apply. Passing null to priceUI hides its notice and price
    /// groups, so an unfilled slot shows no price.
    /// </summary>
    public void Setup(int slotIdx)
    {
        UIUtil.SetActive(label_ItemCnt, false);
        UIUtil.SetColor(sprite_BG, CustomColor.Color_09);

        UIUtil.SetToggle(toggle, false);

        UIUtil.SetColor(sprite_Bonus, CustomColor.Color_10);
        UIUtil.SetActive(label_Bonus, false);

        this.slotIdx = slotIdx;
        this.priceUI.Apply(null, null);
    }

    /// <summary>
    /// With the day-limit flag the count is followed by string 936355; otherwise it is prefixed
    /// with x, e.g. saleCount 5 gives x5.
    /// </summary>
    private void SetAmountText(GoodsSlotData slotData, bool isDayLimit)
    {
        UIUtil.SetActive(label_ItemCnt, true);
        
        if(isDayLimit == true)
        {
            UIUtil.SetLabel(label_ItemCnt,string.Format("{0}{1}", slotData.saleCount, Manage.Utility.GetString(936355)));
        }
        else
        {
            UIUtil.SetLabel(label_ItemCnt, string.Format("{0}{1}", "x", slotData.saleCount));
        }
    }

    public void Apply(GoodsData goods, GoodsSlotData slotData, bool isDayLimit, bool isSelect = false)
    {
        UIUtil.SetColor(sprite_BG, CustomColor.Color_07);
        UIUtil.SetToggle(toggle, true);

        ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);

        // SetGoodsType runs after SetAmountText and replaces the label text whenever itemProperty
        // is 1 or 2. The earlier text stays only for other values. goods and slotData must be
        // non-null here.
        SetAmountText(slotData,isDayLimit);
        SetGoodsType(goods.itemUID, slotData.saleCount);

        SetBonus(slotData.bonusItemUID, slotData.bonusCount);
        priceUI.Apply(goods, slotData);

        UIUtil.SetColor(label_ItemCnt, isSelect ? CustomColor.Color_07 : CustomColor.Color_10);

        if(null != toggle)
        {
            toggle.Set(isSelect,true);
        }
    }

    /// <summary>
    /// For property 1, the three currency-type effect categories always show x1 and other items
    /// show x, a space and the count. Property 2 shows the count followed by string 936355.
    /// </summary>
    private void SetGoodsType(int goodsUID, int itemCount)
    {
        ItemTBLData item = ItemTBL.GetData(goodsUID);
        if(item.itemProperty == 1)
        {
            switch(item.effectCategory)
            {
                case ITEM_EFFECT_CATEGORY.GameMoney:
                case ITEM_EFFECT_CATEGORY.Cash:
                case ITEM_EFFECT_CATEGORY.Mileage:
                    UIUtil.SetLabel(label_ItemCnt,"x1");
                    break;

                default:
                UIUtil.SetLabel(label_ItemCnt,string.Format("{0} {1}", "x", itemCount));
                    break;
            }
        }
        else if(item.itemProperty == 2)
        {
            UIUtil.SetLabel(label_ItemCnt, string.Format("{0} {1}", itemCount, Manage.Utility.GetString(936355)));
        }
    }

    private void SetBonus(int bonusItemUID, int bonusItemCount)
    {
        // A bonus UID of 0 means no bonus and leaves the bonus label and colour untouched.
        if (bonusItemUID == 0) 
            return;

        ItemTBLData itemData = ItemTBL.GetData(bonusItemUID);

        if (itemData != null)
        {
            UIUtil.SetColor(sprite_Bonus, CustomColor.Color_16);
            UIUtil.SetActive(label_Bonus, true);

            UIUtil.SetLabel(label_Bonus, Manage.Utility.GetItemName(bonusItemUID, bonusItemCount));
        }
    }

    public void OnClickSlot()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickSlot)
        {
            onClickSlot(slotIdx);
        }
    }

    /// <summary>
    /// Uses the same two colours as Apply's isSelect choice, so the amount label follows the toggle
    /// when it changes.
    /// </summary>
    public void OnChangeValue()
    {
        UIUtil.SetColor(label_ItemCnt, toggle.value ? CustomColor.Color_07 : CustomColor.Color_10);
    }
}
