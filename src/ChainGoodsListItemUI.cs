/*
 * Displays one step of the chain-goods list. Apply stores the goods and the click delegate, then
 * sets the icon, the step label, the locked or completed state and the price. Each of these is
 * decided by comparing the goods' order with the current step the caller passes. OnClick hands the
 * stored goods back through the delegate.
 */
using Garlania.IAP;
using Unit;
using UnityEngine;

public class ChainGoodsListItemUI : MonoBehaviour
{
    [SerializeField]
    Unit.ItemUnitUI itemUI;
    [SerializeField]
    UISprite sprite_NextArrow;

    [SerializeField]
    UISprite sprite_Level;
    [SerializeField]
    UILabel label_Level;
    [SerializeField]
    GameObject LockGroup;

    [SerializeField]
    GoodsPriceUI priceGroup;
    [SerializeField]
    ChainGoodsCompleteUI completeGroup;

    /// <summary>
    /// Set on each Apply; OnClick does nothing while it is null.
    /// </summary>
    dgOnClick dgGoodsClick;

    public delegate void dgOnClick(GoodsData data);

    public GoodsData goods
    {
        get;
        private set;
    }

    public void Apply(GoodsData goods, int currChainCnt, dgOnClick dg)
    {
        // A null goods leaves the item's previous data and delegate in place.
        if (goods == null)
            return;

        dgGoodsClick = dg;
        this.goods = goods;

        Apply_Item();
        // The highlight colors go only to the current step's label and sprite.
        Apply_Level(goods.order == currChainCnt ? true : false);
        Apply_State(goods, currChainCnt);
        Apply_Price(this.goods);
    }

    private void Apply_Item()
    {
        if (null != itemUI)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            itemUI.Apply(new ItemUnit(goods.itemUID, 0));
        }
    }

    private void Apply_Level(bool state)
    {
        if (null != label_Level)
        {
            UIUtil.SetLabel(label_Level, string.Format(Manage.Utility.GetString(936333), goods.order));
            UIUtil.SetColor(label_Level, state ? CustomColor.Color_13 : CustomColor.Color_11);
            UIUtil.SetColor(sprite_Level, state ? CustomColor.Color_21 : CustomColor.Color_09);
        }
    }

    private void Apply_State(GoodsData goods, int currChainCnt)
    {
        // Example with current step 3: order 4 is locked, order 3 shows its price, order 2 hides
        // the price and shows the completed marker.
        bool chainLock = currChainCnt < goods.order ? true : false;
        UIUtil.SetActive(LockGroup, chainLock);

        // Locked items hide the completed marker and leave the price group as it is.
        if (chainLock)
        {
            UIUtil.SetActive(completeGroup, false);
            return;
        }

        if (this.goods.order == currChainCnt)
        {
            UIUtil.SetActive(completeGroup, false);
            Apply_Price(this.goods);
        }
        else if (this.goods.order < currChainCnt)
        {
            UIUtil.SetActive(priceGroup, false);
            UIUtil.SetActive(completeGroup, true);
            completeGroup.Setup();
        }
    }

    private void Apply_Price(GoodsData goods)
    {
        // Prices always come from the first slot of the goods.
        priceGroup.Apply(goods, goods.slotData[0]);
    }

    private void Set_ChargeSale()
    {
        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if (null != charge)
        {
            Product product = Singleton<GoodsManager>.Inst.ProductInfo(charge.itemID);
        }
    }

    private void Apply_BuyIcon()
    {
    }

    public void ActiveNextArrow(bool active)
    {
        if (null != sprite_NextArrow)
            UIUtil.SetActive(sprite_NextArrow, active);
    }

    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != dgGoodsClick)
            dgGoodsClick(goods);
    }
}
