/*
 * Mail box screen with three tabs (mail, inventory and exchange), each a child UI held in one of
 * three slots indexed by TapCategory. The Active methods open a tab's UI from its resource path
 * and check that tab's toggle. Tab button handlers only play a sound and report the chosen
 * sub-scene through stateChangeAction, which must be assigned before any tab is pressed.
 */
using UnityEngine;
using System;
using Manage;

public class MailBoxSceneUI : UIManager
{
    public Action<MailBoxSubScene.Type, bool> stateChangeAction;

    [SerializeField] private UILabel[] label;
    [SerializeField] private UIToggle[] toggle;

    public override void Init()
    {
        // Three slots are reserved before base initialization, one per TapCategory value.
        NewBases(3);
        base.Init();

        SetTapTitle(TapCategory.Mail);
        // Only the inventory tab starts with a count, taken from the item manager's total.
        SetTapTitle(TapCategory.Inven, Singleton<ItemManager>.Inst.totalCount);
        SetTapTitle(TapCategory.Exchange);
    }
    public void SetTapTitle(TapCategory type, int count = 0)
    {
        // label is indexed by TapCategory, so it needs at least three entries in that order.
        switch (type)
        {
            case TapCategory.Mail:
                UIUtil.SetLabel(label[(int)type], Manage.Utility.GetString(981009) + GetCountString(count));
                break;
            case TapCategory.Inven:
                UIUtil.SetLabel(label[(int)type], Manage.Utility.GetString(981002) + GetCountString(count));
                break;
            case TapCategory.Exchange:
                UIUtil.SetLabel(label[(int)type], Manage.Utility.GetString(981033) + GetCountString(count));
                break;
        }
    }
    private string GetCountString(int count)
    {
        // Example: 0 gives no suffix, 42 gives "(42)" and 150 gives "(99+)".
        if(count <= 0)
        {
            return string.Empty;
        }
        else if(count <= 99)
        {
            return string.Format("({0})", count);
        }
        return "(99+)";
    }
    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public InventoryGroupUI ActiveInventoryUI()
    {
        var ui = Active<InventoryGroupUI>((int)TapCategory.Inven,
            new UIResc("MailBox/InventoryGroupUI"), this.gameObject);

        // toggle is indexed the same way as label, by TapCategory value.
        toggle[(int)TapCategory.Inven].value = true;
        return ui;
    }
    public void InActiveInventoryUI() { Inactive<InventoryGroupUI>((int)TapCategory.Inven); }

    public MailGroupUI ActiveMailUI()
    {
        var ui = Active<MailGroupUI>((int)TapCategory.Mail,
            new UIResc("MailBox/MailGroupUI"), this.gameObject);

        toggle[(int)TapCategory.Mail].value = true;
        return ui;
    }
    public void InActiveMailUI() { Inactive<MailGroupUI>((int)TapCategory.Mail); }

    public ItemExchangeUI ActiveExchangeUI()
    {
        // Index 2 is TapCategory.Exchange; unlike the other tabs, this toggle is checked before
        // the UI is activated.
        toggle[2].value = true;

        return Active<ItemExchangeUI>((int)TapCategory.Exchange,
            new UIResc("MailBox/ItemExchangeUI"), this.gameObject);
    }
    public void InActiveExchangeUI() { Inactive<ItemExchangeUI>((int)TapCategory.Exchange); }

    public void OnMail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        stateChangeAction(MailBoxSubScene.Type.Mail, false);
    }
    public void OnInven()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        stateChangeAction(MailBoxSubScene.Type.Inventory, false);
    }
    public void OnExchange()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        stateChangeAction(MailBoxSubScene.Type.Exchange, false);
    }
    public enum TapCategory
    {
        Mail = 0,
        Inven = 1,
        Exchange = 2
    }
}
