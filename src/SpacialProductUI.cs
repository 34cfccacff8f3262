/*
 * Presents one item from the shop's special goods category in a purchase panel. The panel shows
 * its name, description, price, discount, time limit, per-person limit and a withdrawal notice.
 * Open shows a waiting indicator and asks GoodsManager to open the shop. On success OnOpen
 * activates the panel and applies the first special goods entry; on failure only the indicator is
 * hidden. Apply stores that entry, which Buy later hands to PurchaseManager, then updates the
 * item, buy-method and sale displays in turn.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class SpacialProductUI : UIBase
{
    [SerializeField]
    private GameObject group_Withdrawal;

    /// <summary>
    /// The entry being shown, which Buy passes on. Init and Clear reset it to null, and Buy does
    /// nothing while it is null. Apply sets it first, even when the item lookup then fails.
    /// </summary>
    private GoodsData m_goodsData;

    public UILabel label_ItemName;					//아이템 이름
    public UILabel label_Desc;							//아이템 설명
    public UISprite sprite_BuyIcon;				//구매방식 아이콘
    public UILabel label_Price;							//아이템 가격
    public UILabel label_Price_Org;					//아이템 원래가격 (할인가격아닌)

    public GameObject groupSaleUI;					// 할인 패널
    public UILabel label_SalePercent;				// 할인율		
    public UILabel label_SaleDesc;					// 할인 사유

    public GameObject groupTimeLimitUI;			// 기간 한정
    public UILabel label_TimeLimit_title;			// '종료까지'라는 표현
    public UILabel label_TimeLimit_Time;		// 남은 시간 텍스트(Ex:14일12시간12분20초)

    public UILabel label_PurchaseLimit;			// 1인 횟수 제한 구매 텍스트

    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    private string countryCode
    {
        get { return string.Empty; }
    }


    public override void Init()
    {
        base.Init();
        m_goodsData = null;
    }
    public override void Clear()
    {
        m_goodsData = null;
        base.Clear();
    }

    public override bool Shuts()
    {
        SetActive(false);

        return true;
    }

    #region APPLY
    public void Apply(GoodsData goods)
    {
        m_goodsData = goods;
        // Writes to the passed-in entry, so every later use of that GoodsData sees slot 0
        // selected.
        m_goodsData.selSlotIndex = 0; //항상 0번 슬롯

        ItemTBLData item = ItemTBL.GetData(goods.itemUID);
        // An unknown itemUID is logged and the panel keeps whatever an earlier Apply drew.
        // m_goodsData already points at the new entry at this point.
        if (item == null)
        {
            UnityEngine.Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return;
        }

        Apply_Item(goods, item);
        Apply_BuyMehtod(goods.buyMethod, item);
        Apply_Sale(goods);

    }
    #endregion

    #region UI_ACTION
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClick_Withdrawal()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        WithdrawalUI.Open();
    }

    public void OnClick_Buy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (m_goodsData == null)
            return;

        PurchaseManager.Purchase(m_goodsData);
    }

    #endregion

    #region UI_UPDATE
    private void Apply_Item(GoodsData goods, ItemTBLData itemData)
    {
        SmallBoxBaseFrameUI boxFrame = GetComponent<SmallBoxBaseFrameUI>();
        // The title is set only when a SmallBoxBaseFrameUI sits on the same GameObject.
        if (null != boxFrame) boxFrame.SetTitleString(goods.tagTitle);

        UIUtil.SetLabel(label_ItemName, Utility.GetItemName(itemData.uID));
        UIUtil.SetLabel(label_Desc, itemData.itemDesc);

        // The limit line appears only for PersonalCount goods with a positive limitCount; for
        // example, limitCount 3 puts 3 into the message. Otherwise the label is hidden.
        if (goods.eventType == GoodsEventType.PersonalCount && goods.limitCount > 0)
        {
            UIUtil.SetLabel(label_PurchaseLimit, string.Format("특별 할인 상품은 {0}회만 구매 가능합니다.", goods.limitCount));
        }
        else
        {
            UIUtil.SetActive(label_PurchaseLimit, false);
        }

        // Expired goods hide the whole time-limit group. Otherwise the remaining time is shown as
        // the expireTimer's string form.
        if (goods.expireTimer.isExpire)
        {
            UIUtil.SetActive(groupTimeLimitUI, false);
        }
        else
        {
            UIUtil.SetLabel(label_TimeLimit_title, "판매종료까지");
            UIUtil.SetLabel(label_TimeLimit_Time, goods.expireTimer.ToString());
        }

        if (null != itemUI)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            itemUI.Apply(new ItemUnit(goods.itemUID, 0));
        }
    }

    private void Apply_Sale(GoodsData goods)
    {
        // chargeTag is shown with a percent sign, so 30 becomes "30%".
        UIUtil.SetLabel(label_SalePercent, string.Format("{0}%", goods.chargeTag));
        UIUtil.SetLabel(label_SaleDesc, goods.tagText);

        // Buy methods not listed in this switch leave both price labels untouched.
        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                {
                    // For in-game currencies the original price starts hidden and comes back only
                    // when slot 0 has a positive realPrice. For example, realPrice 1000 and
                    // salePrice 700 show both amounts, while realPrice 0 shows only 700.
                    UIUtil.SetActive(label_Price_Org, false);
                    if (goods.slotData[0].realPrice > 0)
                    {
                        //할인율 표시 및 원가 표기
                        UIUtil.SetActive(label_Price_Org, true);
                        UIUtil.SetLabel(label_Price_Org, Utility.GetMoneyText(goods.slotData[0].realPrice)); //원래가
                    }
                    UIUtil.SetLabel(label_Price, Utility.GetMoneyText(goods.slotData[0].salePrice));   //할인가
                }
                break;
            case GoodsBuyMethod.Directly:
                {
                    // Store-billed goods take their display price from the product info cached for
                    // the charge row's itemID in the current market. If no product info is cached
                    // yet, the price label is left unchanged.
                    NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                    if (null != charge)
                    {
                        Garlania.IAP.Product product_sale = GoodsManager.Inst.ProductInfo(charge.itemID);
                        //이전에 상품 조회를 했으면 가격을 알수 있음
                        if (null != product_sale)
                        {
                            UIUtil.SetLabel(label_Price, product_sale.dispAmount);
                        }
                    }

                    // The original price is looked up using slot 0's realPrice as the charge key.
                    // With no matching row the original-price label is hidden; with a row but no
                    // cached product it is left as it was.
                    NewChargeData chargeOrg = ChargeTBL.GetData(goods.slotData[0].realPrice, AppConfig.goodsMarket);
                    if (null != chargeOrg)
                    {
                        Garlania.IAP.Product product_org = GoodsManager.Inst.ProductInfo(chargeOrg.itemID);
                        //이전에 상품조회를 했으면 가격을 알수 있음
                        if (null != product_org)
                        {
                            UIUtil.SetLabel(label_Price_Org, product_org.dispAmount);
                        }
                    }
                    else
                    {
                        UIUtil.SetActive(label_Price_Org, false);
                    }
                }
                break;
        }
    }

    private void Apply_BuyMehtod(GoodsBuyMethod buyMethod, ItemTBLData itemData)
    {
        SetBuyIcon(buyMethod);
        // The notice text is set for every buy method, even those that then hide the group.
        UIUtil.SetLabel(group_Withdrawal, "Label_Withdrawal", Utility.GetWithdrawalComment());

        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                group_Withdrawal.SetActive(false);
                break;
            case GoodsBuyMethod.Directly:
                {
                    //해외거래 고지를 넣어야 하는 상황인지 체크 
                    if (Config.isKBO)
                    {
                        // For store-billed goods, KBO builds show the notice only when countryCode
                        // equals "KR", and MLB builds only when the game language is English. All
                        // other builds hide it.
                        group_Withdrawal.SetActive(countryCode != null && countryCode == "KR");
                    }
                    else if (Config.isMLB && GameSetting.Language == GameSetting.LANGUAGE.ENG)
                    {
                        group_Withdrawal.SetActive(true);
                    }
                    else
                    {
                        group_Withdrawal.SetActive(false);
                    }
                }
                break;
        }
    }

    private void SetBuyIcon(GoodsBuyMethod buyMethod)
    {
        // The icon is shown first, so only the Directly case, which hides it, ends hidden.
        // ClubGold uses a 36 by 36 size and the other currencies 18 by 18.
        UIUtil.SetActive(sprite_BuyIcon, true);

        switch (buyMethod)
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
                //한국시장은 아이콘이 원이 돼어 나감
                UIUtil.SetActive(sprite_BuyIcon, false);
                break;
        }
    }
    #endregion


    #region STATIC
    public static void Open()
    {
        WaitingUI.Active(true);
        // OnOpen and OpenFail both clear the waiting indicator, so it stays up until GoodsManager
        // calls one of them.
        GoodsManager.Inst.ShopOpen(OnOpen, OpenFail);
    }

    public static void OnOpen(int mainCategory, int subCategory)
    {
        WaitingUI.Active(false);

        SpacialProductUI scriptUI = MainUI.ActiveUI<SpacialProductUI>(UI.SpacialProductUI, new UIResc("Shop/SpacialProductUI"), true);
        if (null != scriptUI)
        {
            // Only the category's first goods entry is applied. An empty list leaves the panel
            // open with nothing applied.
            List<GoodsData> list = GoodsManager.Inst.GetGoodsList(GoodsCategory.Spacial);
            if (list.Count > 0)
                scriptUI.Apply(list[0]);
        }

    }

    public static void Close()
    {
        MainUI.InactiveUI<SpacialProductUI>(UI.SpacialProductUI);
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }
    #endregion

}
