/*
 * Scrolling mail list built from six pooled rows placed in a UIWrapContent. The rows are reused as
 * the user scrolls, and InitailizeItem maps each row slot to a mail index. maildatalist is the
 * UI's own deduplicated copy of the mails. It is filled by Refresh or Adjust, and shrunk by
 * ReceiveMail and DeleteMail. When scrolling reaches the last held mail, listAction asks the scene
 * to load the next page. Init must run before Apply, because Apply indexes the six rows that Init
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MailGroupUI : UIBase
{
    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private UILabel label_Empty;

    [SerializeField]
    private UIButton btn_AllRecive;

    [SerializeField]
    private GameObjectPool pool;
    [SerializeField]
    private UIWrapContent wrapcontent;
    [SerializeField]
    private UIScrollView scroll;

    private System.Action<int> listAction;
    private System.Action<List<MailData>> ReceiveAction;

    private List<MailListItem> maillistItem = new List<MailListItem>();
    private List<MailData> maildatalist = new List<MailData>();

    public int totalMailCount { get; private set; }

    public override void Init()
    {
        base.Init();

        // The row count here must match the fixed 6 used in Apply and Refresh, which index
        // maillistItem directly.
        int max_MailCount = 6;
        for( int i = 0; i < max_MailCount; i ++ )
        {
            this.maillistItem.Add(this.pool.AddChild(this.wrapcontent.gameObject).GetComponent<MailListItem>());
            this.maillistItem[i].gameObject.SetActive(false);
        }
    }

    public override bool Shuts()
    {
        return(base.Shuts());
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Start()
    {
        UIUtil.SetLabel(this.label[0]  ,981002);
        UIUtil.SetLabel(this.label[1]  ,981003);
        UIUtil.SetLabel(this.label_Empty ,981001);
    }

    public void Apply( System.Action<int> MailListAction, System.Action<List<MailData>> MailRecvAction, System.Action<int> MailDeleteAction)
    {
        this.listAction = MailListAction;
        this.ReceiveAction = MailRecvAction;
        for ( int i = 0; i < 6; i++ )
        {
            this.maillistItem[i].RecvAction = MailRecvAction;
            this.maillistItem[i].DeleteAction = MailDeleteAction;
        }

        // The wrap content reports each reused row through InitailizeItem. Real indices run from 0
        // downward, so minIndex 0 allows no scrolling until a list is loaded.
        this.wrapcontent.onInitializeItem = this.InitailizeItem;
        this.wrapcontent.minIndex = 0;
    }

    public void Adjust(MailGroupScene.RecvMailDatas recvDatas)
    {
        this.totalMailCount = recvDatas.totalCount;
        for(int i = 0 ; i < recvDatas.lstMail.Count ; i++)
        {
            if( false == this.IsEqurlsData(recvDatas.lstMail[i]) )
            {
                this.maildatalist.Add(recvDatas.lstMail[i]);
            }
        }

        // Real indices are the negated mail index, so with 7 mails minIndex is -6 and indices 0 to
        // -6 are reachable. Rows are not redrawn here; new mails appear as the user scrolls to
        // them.
        this.wrapcontent.minIndex = -(this.maildatalist.Count-1);
    }
	
    private bool IsEqurlsData(MailData data)
    {
        if (null != data && null != this.maildatalist && 0 < this.maildatalist.Count)
        {
            foreach ( MailData item in this.maildatalist )
            {
                if ( item.nMailUID == data.nMailUID )
                {
                    return(true);
                }
            }
        }
        return(false);
    }

    public void Refresh(MailGroupScene.RecvMailDatas recvDatas)
    { 
        // The list is cleared even when recvDatas is null. In that case the rows are not redrawn.
        this.maildatalist.Clear();
        if( null != recvDatas && null != recvDatas.lstMail )
        {
            this.totalMailCount = recvDatas.totalCount;
            for ( int i = 0; i < recvDatas.lstMail.Count; i ++ )
            {
                if ( false == this.IsEqurlsData(recvDatas.lstMail[i]) )
                {
                    this.maildatalist.Add(recvDatas.lstMail[i]);
                }
            }

            this.Refresh();
        }
    }

    public void Refresh()
    {
        // The receive-all button is usable only when at least one mail is held.
        this.btn_AllRecive.isEnabled = (0 == this.maildatalist.Count) ? false : true;
        this.wrapcontent.minIndex = -(this.maildatalist.Count-1);
        // Only the first six mails are drawn here. Later ones are filled in through InitailizeItem
        // as rows wrap during scrolling.
        for ( int i = 0; i < 6; i ++ )
        {
            if ( this.maildatalist.Count <= i )
            {
                this.maillistItem[i].gameObject.SetActive(false);
            }
            else
            {
                this.maillistItem[i].gameObject.SetActive(true);
                if ( this.maildatalist.Count > i )
                {
                    this.maillistItem[i].Apply(this.maildatalist[i]);
                }
            }
        }

        // Repositioning the grid and resetting the scroll puts the list back at the top before the
        // wrap content re-sorts the rows for that position.
        this.wrapcontent.GetComponent<UIGrid>().Reposition();
        scroll.ResetPosition();
        wrapcontent.SortBasedOnScrollMovement();
        this.label_Empty.gameObject.SetActive(0 == this.maildatalist.Count);
    }

    public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo)
    {
        openMailInfo = new List<MailData>();
        // Each requested UID is matched to the first held mail with that UID, which is moved into
        // openMailInfo. UIDs not held are skipped, so openMailInfo can be shorter than
        // openMailUIDs.
        for ( int i = 0; i < openMailUIDs.Count; i ++ )
        {
            for ( int j = 0; j < maildatalist.Count; j ++ )
            {
                if ( openMailUIDs[i] == maildatalist[j].nMailUID )
                {
                    openMailInfo.Add(maildatalist[j]);
                    this.maildatalist.Remove(maildatalist[j]);
                    break;
                }
            }
        }
        this.Refresh();
    }

    public void DeleteMail( int mailUID )
    { 
        for ( int i = 0; i < maildatalist.Count; i ++ )
        {
            if ( mailUID == maildatalist[i].nMailUID )
            {
                // The deleted mail's contents are shown in an Ok dialog before the mail is
                // removed. Category 104 items use the player dialog, with nItemCount and
                // btConditionValue as its arguments.
                ItemTBLData item = Utility.GetItemData(maildatalist[i].nItemUID);
                if(null != item)
                {
                    if ( 104 == item.itemEffectCategory )
                    {
                        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Player, maildatalist[i].nItemCount, maildatalist[i].btConditionValue, MsgType.Ok, null, NotiType.Question, string.Format("{0} {1}", Utility.GetString(981016), Utility.GetString(981017)), Utility.GetString(981019));
                    }
                    else
                    {
                        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, maildatalist[i].nItemUID, maildatalist[i].nItemCount, MsgType.Ok, null, NotiType.Question, string.Format("{0} {1}", Utility.GetString(981016), Utility.GetString(981017)), Utility.GetString(981019));
                    }
                }
                this.maildatalist.Remove(maildatalist[i]);
                this.Refresh();
                break;
            }
        }
    }

    public void InitailizeItem( GameObject go, int wrapIndex, int realIndex )
    {
        // This fires for any row whose index reaches the last held mail. For example, with 10 held
        // mails, realIndex -9 gives orgIdx 9 and 10 <= 10, so listAction(10) runs. The scene sends
        // nothing once it holds the full total.
        if ( this.IsRefreshMailList(realIndex) )
        {
            listAction(this.maildatalist.Count);
        }

        if ( this.IsVilidMail(realIndex) )
        {
            // realIndex is zero or negative, so negating it gives the index into maildatalist.
            // wrapIndex picks which of the six pooled rows to fill.
            this.maillistItem[wrapIndex].Apply(this.maildatalist[-realIndex]);
        }
    }

    private bool IsRefreshMailList(int realIndex)
    {
        int orgIdx = -realIndex;
        if (this.maildatalist.Count <= orgIdx+1)
        {
            return(true);
        }
        return(false);
    }

    private bool IsVilidMail(int realIndex)
    {
        int orgIdx = -realIndex;
        if(0 <= orgIdx && orgIdx < this.maildatalist.Count)
        {
            return(true);
        }
        return(false);
    }

    public void OnRecive5()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if ( 0 == this.maildatalist.Count )
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(981023));
            return;
        }

        List<MailData> lstMail = new List<MailData>();
        // Takes at most the first five held mails. With 3 held, all 3 are sent in one request.
        for ( int i = 0; i < ( this.maildatalist.Count >= 5 ? 5 : this.maildatalist.Count ); i ++ )
        {
            lstMail.Add(maildatalist[i]);
        }
        this.ReceiveAction(lstMail);
    }
}
