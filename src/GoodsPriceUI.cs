/*
 * Shows either a price or a status notice for a goods entry. Apply stores the entry and lets
 * Apply_Notice decide, from the event type, limits and timer, whether a notice replaces the price.
 * Otherwise it sets the currency icon and the price labels from a slot entry. Store-charged goods
 * take their prices from the charge table and platform product info; other buy methods format the
 * slot's sale and real prices directly.
 */
using UnityEngine;

public class GoodsPriceUI : MonoBehaviour {

    [SerializeField]
    private UISprite sprite_BG;

    [SerializeField]
    private GameObject priceGroup;

    [SerializeField]
    private UISprite sprite_BuyIcon;

    [SerializeField]
    private UILabel label_BeforePrice;

    [SerializeField]
    private UILabel label_AfterPrice;
    
    [SerializeField]
    private GameObject noticeGroup;

    [SerializeField]
    private UISprite  sprite_NoticeLabel;

    [SerializeField]
    private UILabel   label_Notice;

    //************************************
    //          Property
    //************************************

    #region Property
    public GoodsData goods { get; protected set; }
    public GoodsEventType type
    {
        get
        {
            return goods == null ? GoodsEventType.None : goods.eventType;
        }
    }

    public UIColor bgColor { set { UIUtil.SetColor(sprite_BG, value); } }

    /// <summary>
    /// True only for the three free event types; false when no goods entry has been applied.
    /// </summary>
    public bool isFree { get {
            if (null == goods) return false;
            return goods.eventType == GoodsEventType.FreeNormal
                        || goods.eventType == GoodsEventType.FreeLuxury
                        || goods.eventType == GoodsEventType.FreeForce ? true : false; } }
    #endregion Property

    //************************************
    //          Public Method
    //************************************

    #region Public Method

    public void Apply(GoodsData goods, GoodsSlotData slotData)
    {
        bgColor = CustomColor.Color_08;

        // A null entry hides both groups and keeps the previously stored goods.
        if(goods == null)
        {
            UIUtil.SetActive(noticeGroup, false);
            UIUtil.SetActive(priceGroup, false);
            return;
        }
        
        this.goods = goods;

        if(Apply_Notice() == true)
        {
            //Notice 출력된 경우 가격 갱신하지 않습니다.
            return;
        }

        // The icon is set even when slotData is null. A missing slot entry still shows the buy
        // method's currency but leaves the price labels as they were.
        SetBuyIcon(goods.buyMethod, goods.chargeID);
        
        if(slotData == null)
        {
            return;
        }

        // Directly means a store charge, priced from product info; every other method is priced
        // from the slot's numbers.
        if(goods.buyMethod == GoodsBuyMethod.Directly)
        {
            SetPrice_Charge(slotData);
        }
        else
        {
            SetPrice(slotData);
        }
    }

    private void SetBuyIcon(GoodsBuyMethod buyMethod, int chargeID)
    {
        UIUtil.SetActive(sprite_BuyIcon, true);

        // A buy method without a case keeps whatever sprite was set before, now made active. The
        // ClubGold icon is drawn at twice the size of the others.
        switch(buyMethod)
        {
            case GoodsBuyMethod.Gold:
                sprite_BuyIcon.spriteName = "CASH_GOLD_001";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Diamond:
                sprite_BuyIcon.spriteName = "CASH_GOLD_002";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Mileage:
                sprite_BuyIcon.spriteName = "CASH_GOLD_003";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.ClubGold:
                sprite_BuyIcon.spriteName = "CASH_GOLD_006";
                sprite_BuyIcon.width = 36;
                sprite_BuyIcon.height = 36;
                break;

            case GoodsBuyMethod.Directly:
        
                UIUtil.SetActive(sprite_BuyIcon, false);
                break;
        }
    }

    /// <summary>
    /// Sale price alone uses Color_05. A nonzero realPrice marks a discount: the sale price is
    /// recoloured to Color_12 and realPrice is shown beside it. E.g. sale 800 with real 1000 shows
    /// both, while real 0 shows only 800.
    /// </summary>
    private void SetPrice(GoodsSlotData slotData)
    {
        UIUtil.SetLabel(label_AfterPrice, Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_05);

        if (slotData.realPrice == 0) 
        {
            UIUtil.SetActive(label_BeforePrice, false);

            return;
        }

        UIUtil.SetLabel(label_AfterPrice, Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_12);
        UIUtil.SetActive(label_BeforePrice, true);
        UIUtil.SetLabel(label_BeforePrice, Manage.Utility.GetMoneyText(slotData.realPrice));
    }

    private void SetPrice_Charge(GoodsSlotData slotData)
    {
        // Reads the goods stored by Apply. Without a charge entry or product info, the labels keep
        // their earlier text.
        NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if(null == chargeData) return;

        Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
        if (null == product)
        {
            return;
        }

        // As in SetPrice, a nonzero realPrice shows the original price beside the sale price. For
        // a direct purchase realPrice is the charge ID of the original-price product, as in
        // SpacialProductUI.
        NewChargeData chargeOrg = (slotData.realPrice == 0) ? null : ChargeTBL.GetData(slotData.realPrice, AppConfig.goodsMarket);
        Garlania.IAP.Product productOrg = (null == chargeOrg) ? null : Singleton<GoodsManager>.Inst.ProductInfo(chargeOrg.itemID);
        // Any break in the lookup chain for the original price falls back to showing only the
        // current product price in Color_05.
        if (null == productOrg)
        {
            UIUtil.SetActive(label_BeforePrice, false);
            UIUtil.SetLabel(label_AfterPrice, product.GetUseMoney(Config.isKBO), CustomColor.Color_05);
        }
        else
        {
            UIUtil.SetActive(label_BeforePrice, true);
            UIUtil.SetLabel(label_BeforePrice, productOrg.GetUseMoney(Config.isKBO));
            UIUtil.SetLabel(label_AfterPrice, product.GetUseMoney(Config.isKBO), CustomColor.Color_12);
        }
    }

    #endregion Public Method

    #region Private Method

    /// <summary>
    /// Returns true when a notice or fixed text replaces the price, which makes Apply stop before
    /// the price labels are touched. A type without a case, or a case whose condition fails, shows
    /// the price group and returns false.
    /// </summary>
    private bool Apply_Notice()
    {
        switch (type)
        {
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
                // A free entry whose timer has run out while uses remain shows string 936324 in
                // Color_16. An entry with all uses taken falls through to the price.
                if (goods.expireTimer.totalSeconds <= 0 && goods.limitNowCount < goods.limitCount)  //무료초기화 시간 대기 노출
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);
                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_16);
                    UIUtil.SetLabel(label_Notice, Manage.Utility.GetString(936324)); // 재화 충전 대기로 변경
                    return true;
                }
                break;
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:    //제한 걸려 있을 경우
                // E.g. limitCount 3 and limitNowCount 3 give 3 <= 3, so the price is replaced by
                // string 936328 in Color_14.
                if (goods.limitCount <= goods.limitNowCount)
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);
                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_14);
                    UIUtil.SetLabel(label_Notice, Manage.Utility.GetString(936328)); // 판매종료로 변경
                    return true;
                }
                break;

            case GoodsEventType.Period:
                if (goods.expireTimer.totalSeconds <= 0)         //시간기간 제한 걸려 있을 경우
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);
                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_14);
                    UIUtil.SetLabel(label_Notice, Manage.Utility.GetString(936328)); // 판매종료로 변경
                    return true;
                }
                break;

            // Forced free goods always show the price group, but with string 936121 in the sale
            // label and no icon or original price.
            case GoodsEventType.FreeForce:
                UIUtil.SetActive(noticeGroup, false);
                UIUtil.SetActive(priceGroup, true);
                UIUtil.SetActive(sprite_BuyIcon, false);
                UIUtil.SetActive(label_BeforePrice, false);
                UIUtil.SetLabel(label_AfterPrice, Manage.Utility.GetString(936121));
                return true;
        }

        UIUtil.SetActive(noticeGroup, false);
        UIUtil.SetActive(priceGroup, true);

        return false;
    }

    #endregion Private Method
}
