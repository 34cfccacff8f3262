/*
 * Shows one monthly-pass entry in a shop list: its title, its icon, and either the price or a
 * countdown for a pass the user already holds. Setup clears the entry. Apply then stores the goods
 * and looks up the matching pass timer in the user's monthly pass list. Update redraws the price
 * label every frame from that stored timer. Clicks and drags are passed to the owner through the
 * two delegates, and the click carries the tag value.
 */
using UnityEngine;

public class MonthlyPassItemUI : UIBase
{
    public delegate void dgOnClickItem(int order);
    public delegate void dgOnDarag();

    public dgOnClickItem onClick_Item;
    public dgOnDarag onDrag;

    [SerializeField] private UITexture texture_item;
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UISprite sprite_Select;
    [SerializeField] private UILabel label_Price;
    [SerializeField] private UISprite sprite_Price;
    [SerializeField] private GoodsPriceUI priceUI;

    private GoodsData goodsData;
    /// <summary>
    /// Index reported to onClick_Item; it stays -1 unless the owner sets it.
    /// </summary>
    public int tag = -1;
    private ExpireTimer timer = default(ExpireTimer);

    /// <summary>
    /// Once the stored timer has expired, the price view is applied again on every frame. Otherwise
    /// the countdown unit follows the remaining time: 1.5 days shows days and hours, 3 hours shows
    /// hours and minutes, and 40 minutes shows minutes and seconds.
    /// </summary>
    private void Update()
    {
        if (timer.isExpire && goodsData != null)
        {
            UIUtil.SetColor(sprite_Price, CustomColor.Color_08);
            priceUI.Apply(goodsData, goodsData.slotData[0]);
        }
        else if (timer.totalDays >= 1d)
        {
            UIUtil.SetLabel(label_Price, string.Format(Manage.Utility.GetString(936411), timer.days, timer.hours));
        }
        else if (timer.totalHours >= 1d)
        {
            UIUtil.SetLabel(label_Price, string.Format(Manage.Utility.GetString(936418), timer.hours, timer.minutes));
        }
        else
        {
            UIUtil.SetLabel(label_Price, string.Format(Manage.Utility.GetString(936419), timer.minutes, timer.seconds));
        }
    }

    /// <summary>
    /// 기본 세팅
    /// </summary>
    public void Setup(int stringID)
    {
        UIUtil.SetEnable(sprite_Select, false);
        UIUtil.SetLabel(label_Title, stringID);
        UIUtil.SetColor(sprite_Price, CustomColor.Color_08);
        UIUtil.SetLabel(label_Price, string.Empty);
        UIUtil.SetTexture(texture_item, (Texture2D)null, false);
    }

    /// <summary>
    /// 월정액 상품 세팅
    /// </summary>
    public void Apply(GoodsData data, ChargeMonthData monthlyData)
    {
        if (data == null)
            return;

        goodsData = data;
        UIUtil.SetTexture(texture_item, Manage.Utility.GetItemIcon(monthlyData.itemIcon), false);

        // Passes are matched by the goods' chargeTag. A positive remaining time keeps the
        // countdown running in Update, while zero or no match shows the purchase price of the
        // first slot.
        ExpireTimer passTimer = GetMonthlyPassDay(goodsData.chargeTag);
        if (passTimer.totalSeconds > 0d)
        {
            UIUtil.SetColor(sprite_Price, CustomColor.Color_14);
            timer = passTimer;
        }
        else
        {
            UIUtil.SetColor(sprite_Price, CustomColor.Color_08);
            timer = default(ExpireTimer);
            priceUI.Apply(goodsData, goodsData.slotData[0]);
        }
    }

    private ExpireTimer GetMonthlyPassDay(int UID)
    {
        foreach (MonthlyPassData passData in Singleton<UserBase>.Inst.lstMonthlyData)
        {
            if (UID == passData.monthlyPassID)
                return passData.timer;
        }

        // When no pass matches, the default timer is returned.
        return default(ExpireTimer);
    }

    public void OnReleaseItem()
    {
        UIUtil.SetEnable(sprite_Select, false);
    }

    public void OnClickItem()
    {
        // The select mark is only switched on here; OnReleaseItem is what turns it off.
        UIUtil.SetEnable(sprite_Select, true);

        if (onClick_Item != null)
            onClick_Item(tag);
    }

    public void OnDrag()
    {
        if (onDrag != null)
            onDrag();
    }
}
