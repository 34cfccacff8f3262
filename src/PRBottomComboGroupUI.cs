/*
 * Shows a bottom-panel description, a cost title that Init sets once from string 931013, and a
 * cost amount with an icon chosen by cost type. Callers fill it with either SetComboGroupInfo
 * overload; the two differ only in whether the amount is an int or a long.
 */
using Manage;
using UnityEngine;

public class PRBottomComboGroupUI : UIBase
{
    [SerializeField]
    UILabel label_Desc;
    [SerializeField]
    UILabel label_CostTitle;
    [SerializeField]
    UILabel label_CostValue;
    [SerializeField]
    UISprite sprite_CostIcon;

    ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_CostTitle, Utility.GetString(931013));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }

    public void SetComboGroupInfo(int costType, int costValue, string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
        UIUtil.SetLabel(label_CostValue, Utility.GetMoneyText(costValue));
        // The cost type number is appended to a fixed prefix to name the sprite, so cost type 1
        // gives "CASH_GOLD_001" and type 12 gives "CASH_GOLD_0012".
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costType));
    }

    public void SetComboGroupInfo(int costType, long costValue, string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
        UIUtil.SetLabel(label_CostValue, Utility.GetMoneyText(costValue));
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costType));
    }
}
