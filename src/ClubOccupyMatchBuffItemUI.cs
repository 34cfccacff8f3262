/*
 * Shows one selectable buff row: Apply shows the buff name with its effect value and a cash or
 * gold price. OnClickBuff checks the matching currency before passing the buff and the toggle's
 * current value to onClickBuff.
 */
using Club;
using Manage;
using Utility = Manage.Utility;
using System;
using UnityEngine;

public class ClubOccupyMatchBuffItemUI : UIBase
{
    [SerializeField]
    private UISprite sprite_Bg;
    [SerializeField]
    private UISprite sprite_Money;
    [SerializeField]
    private UILabel label_Name;
    [SerializeField]
    private UILabel label_Money;
    [SerializeField]
    private UIToggleEx toggle;

    private ClubOccupyBuffData data;
    public Action<ClubOccupyBuffData, bool> onClickBuff;

    public void Apply(ClubOccupyBuffData _data)
    {
        // A null buff is ignored, and the row keeps showing its previous data.
        if (_data == null)
        {
            return;
        }

        data = _data;

        SetBuff();
        SetMoney();
    }

    private void SetBuff()
    {
        UIUtil.SetLabel(label_Name, Utility.GetStringFormat(data.nameID, data.buffEffValue));
    }

    private void SetMoney()
    {
        // isCashUse picks both the icon and the price shown, either cashValue or goldValue.
        if (data.isCashUse)
        {
            UIUtil.SetSprite(sprite_Money, "CASH_GOLD_002", true);
            UIUtil.SetLabel(label_Money, Utility.GetMoneyText(data.cashValue));
        }
        else
        {
            UIUtil.SetSprite(sprite_Money, "CASH_GOLD_001", true);
            UIUtil.SetLabel(label_Money, Utility.GetMoneyText(data.goldValue));
        }
    }

    public void OnClickBuff()
    {
        if (toggle == null || data == null)
        {
            return;
        }

        // When IsLakeMoney reports true for the buff's currency (cash for cash buffs, point
        // otherwise), a notice is shown and onClickBuff is not called.
        if (data.isCashUse)
        {
            var isOver = Singleton<ClubManager>.Inst.occupyMgr.IsLakeMoney(E_GAME_MONEY.eGM_CASH);
            if (isOver)
            {
                MessageUI.Active(970660);
                return;
            }
            if (onClickBuff != null)
                onClickBuff(data, toggle.value);
        }
        else
        {
            var isOver = Singleton<ClubManager>.Inst.occupyMgr.IsLakeMoney(E_GAME_MONEY.eGM_POINT);
            if (isOver)
            {
                MessageUI.Active(970659);
                return;
            }
            if (onClickBuff != null)
                onClickBuff(data, toggle.value);
        }
    }
}
