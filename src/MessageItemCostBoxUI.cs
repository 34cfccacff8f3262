/*
 * Modal dialog showing an item icon and name, a title and message, one or two buttons and a single
 * cost line. A static OpenDialog activates the panel through MainUI and passes everything to
 * Apply. Apply stores the callback, picks the button layout and fills default labels from string
 * IDs, then fills the item and cost areas. The stored callback is fired once, with Ok or Cancel,
 * by a button click or by Shuts, and is cleared afterwards.
 */
using UnityEngine;

public class MessageItemCostBoxUI : UIBase
{
    [SerializeField]
    Unit.ItemUnitUX uiItemUnit;
    [SerializeField]
    UILabel label_ItemName;
    [SerializeField]
    UILabel label_Title;
    [SerializeField]
    UILabel label_Message;
    [SerializeField]
    GameObject go_CostGroup;
    [SerializeField]
    GameObject OneBtn;
    [SerializeField]
    GameObject TwoBtn;

    /// <summary>
    /// Callback for the current dialog; it is set by Apply and cleared after it has been invoked,
    /// as well as in Init and in Clear.
    /// </summary>
    dgMsgInvoke onMessage
    {
        get;
        set;
    }

    // static
    public static MessageItemCostBoxUI OpenDialog(int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg,
        NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        MessageItemCostBoxUI ui = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc("BoxUI/MessageItemCostBox"), true);
        if (null != ui)
        {
            ui.Apply(itemId, itemcount, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
        }
        return ui;
    }

    /// <summary>
    /// The equipment overload shows the equipment's item with a count of 1.
    /// </summary>
    public static MessageItemCostBoxUI OpenDialog(EquipBase _eqBase, MsgType msgType, dgMsgInvoke onMsg,
        NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        MessageItemCostBoxUI ui = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc("BoxUI/MessageItemCostBox"), true);
        if (null != ui)
        {
            ui.Apply(_eqBase.itemID, 1, msgType, onMsg,  notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
        }
        return ui;
    }
    // super
    public override void Init()
    {
        base.Init();

        onMessage = null;

        //프리팹 생성
        uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ), true);
    }

    public override void Clear()
    {
        onMessage = null;

        base.Clear();
    }

    /// <summary>
    /// Closing from outside plays the cancel sound and answers the pending callback the same way
    /// OnBreak does.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnBreak();

        return true;
    }
    
    //
    public void Apply(int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, 
                        string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        if (null != onMessage)
            onMessage = null;
        onMessage = onMsg;

        // Message types other than Ok and OkCancel leave both button groups in whatever state the
        // last dialog left them.
        switch (msgType)
        {
            case MsgType.Ok:
                {
                    OneBtn.SetActive(true);
                    TwoBtn.SetActive(false);
                    ok = (string.IsNullOrEmpty(ok)) ? Manage.Utility.GetString(900081) : ok;
                    UIUtil.SetLabel(OneBtn, "Label_Ok", ok);
                }
                break;
            case MsgType.OkCancel:
                {
                    OneBtn.SetActive(false);
                    TwoBtn.SetActive(true);
                    ok = (string.IsNullOrEmpty(ok)) ? Manage.Utility.GetString(900081) : ok;
                    UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);
                    cancel = (string.IsNullOrEmpty(cancel)) ? Manage.Utility.GetString(900082) : cancel;
                    UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
                }
                break;
        }

        // Alert defaults the title to 900087, and Notification and Question to 900088; any other
        // type keeps the title as passed, even if null.
        switch (notiType)
        {
            case NotiType.Alert:
                title = (string.IsNullOrEmpty(title)) ? Manage.Utility.GetString(900087) : title;
                break;
            case NotiType.Notification:
                title = (string.IsNullOrEmpty(title)) ? Manage.Utility.GetString(900088) : title;
                break;
            case NotiType.Question:
                title = (string.IsNullOrEmpty(title)) ? Manage.Utility.GetString(900088) : title;
                break;
        }

        UIUtil.SetLabel(label_Title, title);
        UIUtil.SetLabel(label_Message, msg);

        SetItemInfo(itemId, itemcount);
        SetCostInfo(nCash, nGold, nMileage);

    }


    //MESSAGE
    void OnMessage(MsgID msgID)
    {
        // The box is hidden before the callback runs, and the callback is cleared after it, so a
        // later click or OnBreak does nothing.
        SetActive(false);

        if (null != onMessage)
        {
            onMessage(msgID);
            onMessage = null;
        }

    }

    // EventCallback    
    public void OnBreak()
    {
        // With a one-button layout a close counts as Ok, and with two buttons as Cancel; if both
        // were active, only the first answer reaches the callback because OnMessage clears it.
        if (null != OneBtn && OneBtn.activeSelf)
        {
            OnMessage(MsgID.Ok);
        }
        if (null != TwoBtn && TwoBtn.activeSelf)
        {
            OnMessage(MsgID.Cancel);
        }
    }

    public void OnClick_Ok()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnClick_Cancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    //Apply
    void SetItemInfo(int itemID, int itemCount)
    {        
        // The icon is filled even when ItemTBL has no row; in that case the name label keeps its
        // previous text.
        uiItemUnit.Apply(new ItemUnit(itemID, itemCount));


        var data = ItemTBL.GetData(itemID);
        if (null != data)
        {
            UIUtil.SetLabel(label_ItemName, data.itemName);     
        }
    }

    /// <summary>
    /// Each currency passed as -1 is skipped. All three branches write to the same label and icon,
    /// so when several are given the last one wins: cash 500 with gold 100 shows the gold amount
    /// and icon. With all three at -1, the cost group is left unchanged.
    /// </summary>
    void SetCostInfo(long cash, long gold, long mileage)
    {
        if (cash != -1)
        {
            UILabel label = null;
            if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(label, Manage.Utility.GetMoneyText(cash), CustomColor.Basic_Title);
            }
            UISprite sprite = null;
            if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
            {
                sprite.spriteName = "CASH_GOLD_002";
            }
            UIUtil.SetLabel(go_CostGroup, "Label_CostTitle", 900415);
        }

        if (gold != -1)
        {
            UILabel label = null;
            if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(label, Manage.Utility.GetMoneyText(gold), CustomColor.Basic_Title);
            }
            UISprite sprite = null;
            if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
            {
                sprite.spriteName = "CASH_GOLD_001";
            }
            UIUtil.SetLabel(go_CostGroup, "Label_CostTitle", 900415);
        }

        // Mileage does not set Label_CostTitle, so that label keeps whatever an earlier branch or
        // dialog wrote.
        if (mileage != -1)
        {
            UILabel label = null;
            if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(label, Manage.Utility.GetMoneyText(mileage), CustomColor.Basic_Title);
            }
            UISprite sprite = null;
            if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
            {
                sprite.spriteName = "MILEAGE";
            }
        }
    }

}
