/*
 * Shows one buff row with the buff's icon, name and price. When the player turns the row's toggle
 * on, it checks that the running total of selected buff costs still fits the player's money before
 * reporting the choice. Apply stores the data row that later clicks read, so it must run before
 * OnClickSelectBuff. A rejected selection resets the toggle and offers the shop instead of
 * reporting.
 */
using UnityEngine;
using Homerun;

public class HomerunBuffListItem : UIBase
{
    #region property
    [SerializeField]
    private UISprite sprite_BuffIcon;

    [SerializeField]
    private UILabel label_BuffEffect;

    [SerializeField]
    private UISprite sprite_CostIcon;

    [SerializeField]
    private UILabel label_CostValue;

    [SerializeField]
    private UIToggleEx tog_SelectBuff;

    public dgOnClickBuffItem onClickSelectBuff;
    public dgOnEventBuffItem onClickBuffToolTip;

    private HomerunBuffItemData buffData;
    #endregion

    public void Apply(HomerunBuffItemData data)
    {
        // A null row leaves the previous buffData and display untouched.
        if (data == null)
            return;

        buffData = data;
        SetBuffInfo();
        SetCostInfo();
    }

    private void SetBuffInfo()
    {
        UIUtil.SetSprite(sprite_BuffIcon, buffData.buffIcon, false);
        UIUtil.SetLabel(label_BuffEffect, Manage.Utility.GetString(buffData.buffNameStringID));
    }

    private void SetCostInfo()
    {
        string itemID = string.Empty;
        int cost = 0;

        // A buff priced in both currencies shows only buffMoney. If neither value is positive, the
        // label shows 0 and the icon gets an empty name.
        if (0 < buffData.buffMoney)  //포인트
        {
            itemID = "CASH_GOLD_001";
            cost = buffData.buffMoney;
        }
        else if (0 < buffData.buffCash) //캐시
        {
            itemID = "CASH_GOLD_002";
            cost = buffData.buffCash;
        }

        UIUtil.SetLabel(label_CostValue, cost);
        UIUtil.SetSprite(sprite_CostIcon, itemID, true);
        // The scale is set again after every SetSprite, so the cost icon is always drawn at 70%
        // width and height.
        sprite_CostIcon.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
    }

    public void OnClickSelectBuff()
    {
        // The checks run only when turning a buff on; turning it off skips them and reports false
        // straight away.
        if (tog_SelectBuff.value)
        {
            var data = HomerunBuffItemTBL.GetData(buffData.buffID);
            if (data == null)
                return;

            if (0 < data.buffCash)
            {
                int usedCash = Singleton<HomerunManager>.Inst.GetBuffItemCost(E_GAME_MONEY.eGM_CASH);
                // The cost of the cash buffs already chosen plus this one must not exceed the
                // player's cash. For example, with 30 used, a cost of 20 and 40 owned, the total
                // of 50 is more than 40, so the pick is rejected.
                int tempCash = usedCash + data.buffCash;
                if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < tempCash)
                {
                    // Resetting the toggle before returning keeps the row unselected, and the
                    // outer handler is not told.
                    tog_SelectBuff.value = false;
                    MessageBoxUI.Open(MsgType.OkCancel, OnChangeCashShopScene, NotiType.Question, 0, 900305, 0, 0);
                    return;
                }
            }
            if (0 < data.buffMoney)
            {
                int usedMoney = Singleton<HomerunManager>.Inst.GetBuffItemCost(E_GAME_MONEY.eGM_POINT);
                int tempMoney = usedMoney + data.buffMoney;
                if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < tempMoney)
                {
                    tog_SelectBuff.value = false;
                    MessageBoxUI.Open(MsgType.OkCancel, OnChangeGoldShopScene, NotiType.Question, 0, 900306, 0, 0);
                    return;
                }
            }
        }

        if (onClickSelectBuff != null)
            onClickSelectBuff(buffData.buffID, tog_SelectBuff.value);
    }

    void OnChangeGoldShopScene(MsgID id)
    {
        // Only Ok opens the shop. The two handlers differ only in the second ShopPopUp argument,
        // which is 1 here and 0 for the cash handler.
        if (id == MsgID.Ok)
            ShopPopUp.Open(6, 1);
    }

    void OnChangeCashShopScene(MsgID id)
    {
        if (id == MsgID.Ok)
            ShopPopUp.Open(6, 0);
    }
}
