/*
 * Shows the special user package popup for new or returning users. Setup records the returning
 * flag and picks the withdrawal notice and the banner. Apply then loads the comeback package
 * goods, fills the cost labels and keeps the goods that Purchase later buys. Closing plays the
 * cancel sound and deactivates the popup, and a successful purchase also deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialUserPakageBoxUI : UIBase
{
    /// <summary>
    /// Set by Setup; it decides which banner image is shown.
    /// </summary>
    public bool isReturnUser { get; private set; }

    [SerializeField]
    protected GameObject        withdrawalGroup;
    [SerializeField]
    protected UILabel           label_withdrawal;

    [SerializeField]
    protected UISprite          sprite_CostType;
    [SerializeField]
    protected UISprite          sprite_CostType_Shadow;
    [SerializeField]
    protected UILabel           label_Cost;
    [SerializeField]
    protected UISprite          sprite_Banner;

    private GoodsData           goodsData;

    string countryCode
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Closing through Shuts runs OnClose before the base handling.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return base.Shuts();
    }

    protected void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        UIUtil.SetActive(this, false);
    }

    public void Setup(bool isReturnUser = false)
    {
        this.isReturnUser = isReturnUser;
        
        Setup_Withdrawal();
        Setup_Banner();
    }

    private void Setup_Withdrawal()
    {
        // Outside KBO, the notice shows only for MLB with language value 0. Under KBO its
        // visibility depends on countryCode equalling "KR", and the label is set either way.
        if (Config.isKBO == false)
        {
            if(Config.isMLB == true && (int)GameSetting.Language == 0)
            {
                UIUtil.SetActive(withdrawalGroup, true);
                UIUtil.SetLabel(label_withdrawal, 936331);
            }
            else
            {
                UIUtil.SetActive(withdrawalGroup, false);
            }
        }
        else
        {
            UIUtil.SetActive(withdrawalGroup, countryCode != null && countryCode == "KR");

            UIUtil.SetLabel(label_withdrawal, 936331);
        }
    }

    private void Setup_Banner()
    {
        // Image ID 1 is used for new users and 2 for returning users, looked up together with the
        // current language.
        AppAtlas.Utility.SetEventBanner(sprite_Banner, CommonShopImageTBL.GetImageName(isReturnUser == false ? 1 : 2, (int)GameSetting.Language));
    }

    public void Apply()
    {
        // A null list leaves the popup as it is, while an empty list shows a message and closes
        // it.
        List<GoodsData> result = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ComebackPakage);
        if (result == null)
            return;

        if (result.Count < 1)
        {
            MessageUI.Active(936390, -1, true, false, null);
            OnClose();

            return;
        }

        // Each goods overwrites the cost labels and goodsData, so the last entry in the list is
        // the one that is displayed and bought.
        foreach (GoodsData data in result)
        {
            Apply_CostType(data);
            Apply_Cost(data);

            goodsData = data;
        }
    }

    private void Apply_CostType(GoodsData goods)
    {
        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if (charge == null)
            return;

        // Finding store product information hides both cost-type sprites; without it they keep
        // their current state.
        Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(charge.itemID);
        if(product != null)
        {
            UIUtil.SetActive(sprite_CostType, false);
            UIUtil.SetActive(sprite_CostType_Shadow, false);
        }
    }
    
    private void Apply_Cost(GoodsData goods)
    {
        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if (charge == null)
            return;

        Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(charge.itemID);
        if (product == null)
            return;
        // The cost text comes from the store product, with the KBO flag passed through.
        UIUtil.SetLabel(label_Cost, product.GetUseMoney(Config.isKBO));
    }

    protected void Purchase()
    {
        // Without goods from Apply nothing happens, and the popup closes only when
        // PurchaseManager.Purchase returns true.
        if (goodsData == null)
            return;

        if (PurchaseManager.Purchase(goodsData))
        {
            UIUtil.SetActive(this, false);
        }
    }
}
