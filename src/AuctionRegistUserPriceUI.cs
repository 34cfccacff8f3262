/*
 * Shows the price fields of the registration box: the chosen price, the previous price, and the
 * minimum and maximum. Apply switches between the new-registration and re-registration groups and
 * fills every field. SetPriceColor is also called on its own whenever the chosen price changes,
 * and writes the same text into both price labels so whichever group is active shows it.
 */
using UnityEngine;

public class AuctionRegistUserPriceUI : UIBase
{
	[SerializeField] GameObject goRegist;
	[SerializeField] GameObject goReregist;
	[SerializeField] UILabel label_Price;
	[SerializeField] UILabel label_PrevPrice;
	[SerializeField] UILabel label_RePrice;
	[SerializeField] UILabel label_MinPrice;
	[SerializeField] UILabel label_MaxPrice;

    public void Apply(bool isReregist, long price, long minPrice, long maxPrice, long unitPrice, long prevPrice)
    {
        SetActiveRegistObj(isReregist);
        SetPriceColor(price, unitPrice);
        SetMinMaxPrice(minPrice, maxPrice);
        SetPrevPrice(prevPrice);
    }

    public void SetPriceColor(long price, long unit)
    {
        string text = Manage.Utility.GetMoneyText(price);
        string unitText = Manage.Utility.GetMoneyText(unit);
        int textLength = text.Length;
        // The price's last unitText.Length - 1 characters get the Color_07 tag and the rest the
        // Color_13 tag. For example, if GetMoneyText gives 3500 and 100, length is 4 - 2 = 2,
        // producing the Color_13 tag, 35, the Color_07 tag, then 00. The price text must be at
        // least that long, or Insert throws.
        int minusLength = unitText.Length - 1;
        int length = textLength - minusLength;

        // The tag inserted at 0 goes in second, so it does not shift the position computed for
        // this one.
        text = text.Insert(length, string.Format("[{0}]", CustomColor.Color_07.ToString()));
        text = text.Insert(0, string.Format("[{0}]", CustomColor.Color_13.ToString()));

        UIUtil.SetLabel(label_Price, text);
        UIUtil.SetLabel(label_RePrice, text);
    }

    void SetPrevPrice(long prevPrice)
    {
        UIUtil.SetLabel(label_PrevPrice, Manage.Utility.GetMoneyText(prevPrice));
    }

    void SetMinMaxPrice(long minPrice, long maxPrice)
    {
        UIUtil.SetLabel(label_MinPrice, Manage.Utility.GetMoneyText(minPrice));
        UIUtil.SetLabel(label_MaxPrice, Manage.Utility.GetMoneyText(maxPrice));
    }

    void SetActiveRegistObj(bool isReregist)
    {
        // Exactly one of the two groups is active at a time.
        UIUtil.SetActive(goRegist, !isReregist);
        UIUtil.SetActive(goReregist, isReregist);
    }
}
