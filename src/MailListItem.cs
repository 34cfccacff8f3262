/*
 * One row of the mail list. Apply fills the sender-type, contents and remaining-time labels and
 * picks between an item icon and a player texture. The buttons on the row call RecvAction with a
 * one-mail list, or confirm through a dialog and then call DeleteAction with the mail UID.
 * MailGroupUI.Apply sets both callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MailListItem : UIDragScrollView
{
    [SerializeField]
    private Unit.ItemUnitUI itemUI = null;
    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private UITexture texture_Player;

    private MailData maildata;
    public System.Action<List<MailData>> RecvAction;
    public System.Action<int> DeleteAction;

    public void Awake()
    {
        UIUtil.SetLabel(this.label[3], 981008);
    }

    public bool Apply( MailData _maildata )
    {
        // The mail is stored before any lookup, so the row's receive and delete buttons act on
        // this mail even if Apply returns false below.
        this.maildata = _maildata;
        ItemTBLData item = ItemTBL.GetData(this.maildata.nItemUID);
        if(null == item)
        {
            Debug.LogError("Find Error mailItem : " + this.maildata.nItemUID);
            return(false);
        }

        // For category 104, nItemCount is used as the PlayerTBL key rather than a quantity, and
        // btConditionValue is shown as the plus value.
        if ( 104 == item.itemEffectCategory )
        {
            PlayerData data = PlayerTBL.GetData(this.maildata.nItemCount);
            if ( null == data )
            {
                Debug.LogError("Find Error PlayerUID : " + this.maildata.nItemCount);
                return(false);
            }

            UIUtil.SetLabel(this.label[1], string.Format("{0} {1} (+{2})", Utility.GetPlayerSubYear(data.year), data.name, this.maildata.btConditionValue));
        }
        else
        {
            UIUtil.SetLabel(this.label[1], Utility.GetString(item.itemName)+"x"+this.maildata.nItemCount.ToString());
        }


        // Negative hours get a fixed label. 24 or more is split into days and hours, so 50 shows
        // as 2 and 2. From 13 to 23 hours a second fixed label is used, and 0 to 12 is shown as a
        // count of hours.
        if( this.maildata.wRemainHour < 0 )
        {
            UIUtil.SetLabel(this.label[2], 981006);
        }
        else if( this.maildata.wRemainHour >= 24 )
        {
            UIUtil.SetLabel(this.label[2], Utility.GetStringFormat(912006, new object[]{this.maildata.wRemainHour / 24, (this.maildata.wRemainHour%24)}));
        }
        else if ( 12 < this.maildata.wRemainHour && this.maildata.wRemainHour < 24 )
        {
            UIUtil.SetLabel(this.label[2], 981005);
        }
        else
        {
            UIUtil.SetLabel(this.label[2], Utility.GetStringFormat(981004, new object[]{Utility.GetStringFormat(912007, new object[]{this.maildata.wRemainHour})}));
        }

        this.Apply_Icon(item);

        UIUtil.SetLabel(this.label[0], CommonMailTypeTBL.GetMailTypeName(this.maildata.nMailType));

        return(true);
    }

    private void Apply_Icon(ItemTBLData data)
    {
        // Player rows hide the item unit and show a fixed icon texture instead. Non-player rows
        // are drawn only when itemUI is assigned.
        if ( 104 == data.itemEffectCategory )
        {
            UIUtil.SetActive(this.itemUI, false);
            UIUtil.SetActive(this.texture_Player, true);
            UIUtil.SetTexture(this.texture_Player, Utility.GetItemIcon("Item40600001"), false);
        }
        else if ( null != this.itemUI )
        {
            UIUtil.SetActive(this.itemUI, true);
            UIUtil.SetActive(this.texture_Player, false);
            this.itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            this.itemUI.SetItemIconPrefab( new UIResc(AppResc.uiItemIcon64), false);
            this.itemUI.Apply(new ItemUnit(data.uID, 0), false);
        }
    }

    public void OnReceive()
    {	
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        List<MailData> lstMail = new List<MailData>();
        lstMail.Add(this.maildata);
        this.RecvAction(lstMail);
    }
    public void OnDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        // No dialog opens if the item lookup fails, so the mail cannot be deleted from this row.
        ItemTBLData item = Utility.GetItemData(this.maildata.nItemUID);
        if(null == item)
        {
            return;
        }

        string title = string.Format("{0} {1}", Utility.GetString(981016), Utility.GetString(981017));
        if(104 == item.itemEffectCategory)
        {
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Player, this.maildata.nItemCount, this.maildata.btConditionValue, MsgType.OkCancel, OnClick_MailDeleteOk, NotiType.Question, title, Utility.GetString(981021));
        }
        else
        {
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, this.maildata.nItemUID, this.maildata.nItemCount, MsgType.OkCancel, OnClick_MailDeleteOk, NotiType.Question, title, Utility.GetString(981021));
        }
    }

    public void OnClick_MailDeleteOk(MsgID id)
    {
        // Cancel or any other result leaves the mail in place. Only Ok passes the UID on to the
        // delete request.
        if ( MsgID.Ok != id )
        {
            return;
        }

        this.DeleteAction(this.maildata.nMailUID);
    }
}
