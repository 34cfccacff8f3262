/*
 * Mail tab logic. It keeps a paged, deduplicated copy of the received mails and the server's total
 * count, and asks the server for pages as the list UI scrolls. Enter resets the data and requests
 * page 1. Responses arrive through RecvMailList, ReceiveMail and RecvDeleteMail, which update the
 * local data, then the MailGroupUI rows, then the tab title count. The Send methods are handed to
 * the UI as callbacks and forward user actions to the protocol.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MailGroupScene : MailBoxSubScene
{
    /// <summary>
    /// Page size used to turn the number of held mails into the next page number, and the threshold
    /// that decides whether new data is appended or redrawn in RecvMailList.
    /// </summary>
    public static int MAIL_PAGE_COUNT = 50;
    public class RecvMailDatas
    {
        /// <summary>
        /// Total reported by the server, which can exceed the number of mails actually held in
        /// lstMail.
        /// </summary>
        public int totalCount { get; private set; }
        public List<MailData> lstMail { get; private set; }
        public int lstCount { get { return (null == lstMail) ? 0 : lstMail.Count; } }

        public RecvMailDatas()
        { }

        /// <summary>
        /// The list instance is kept and only emptied, so totalCount drops to 0 and lstCount to 0.
        /// </summary>
        public void Reset()
        {
            this.totalCount = 0;
            if( null != this.lstMail )
                this.lstMail.Clear();
        }

        public void SetTotalCount( int count )
        {
            this.totalCount = count;
        }

        public void AddData( List<MailData> lstData )
        {
            if( null != lstData && 0 < lstData.Count )
            {
                foreach(MailData data in lstData)
                {
                    this.AddData(data);
                }
            }
        }

        /// <summary>
        /// The list is created on first add. A mail whose nMailUID is already held is ignored, so
        /// the same page arriving twice adds nothing.
        /// </summary>
        public void AddData( MailData data )
        {
            if( null == this.lstMail )
            {
                this.lstMail = new List<MailData>();
            }

            if( null != this.lstMail )
            {
                if( false == this.IsEqurlsData(data) )
                {
                    this.lstMail.Add(data);
                }
            }
        }

        /// <summary>
        /// Only the first mail with the matching UID is removed. The loop stops right after Remove,
        /// which keeps the enumerator from being advanced over a changed list.
        /// </summary>
        public void RemoveData( int uID )
        {
            foreach(MailData data in this.lstMail)
            {
                if( uID == data.nMailUID )
                {
                    this.lstMail.Remove(data);
                    break;
                }
            }
        }

        public void RemoveData(List<int> removeUIDs)
        {
            if(null != removeUIDs && 0 < removeUIDs.Count)
            {
                foreach( int data in removeUIDs )
                {
                    this.RemoveData(data);
                }
            }
        }

        private bool IsEqurlsData(MailData data)
        {
            if (null != data && null != this.lstMail && 0 < this.lstCount)
            {
                    foreach( MailData item in this.lstMail )
                {
                    if( item.nMailUID == data.nMailUID )
                    {
                        return(true);
                    }
                }
            }
            return(false);
        }
    }

    public RecvMailDatas recvMailData { get; private set; }
    public int totalCount { get { return(null != this.recvMailData ? this.recvMailData.totalCount : 0); } }
    public int recvCount { get { return(null != this.recvMailData ? this.recvMailData.lstCount : 0); } }

    private MailGroupUI MailSceneUI = null;

    public MailGroupScene( MailBoxScene root )
        : base( root, MailBoxSubScene.Type.Mail )
    { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981000));

        this.MailSceneUI = this.sceneUI.ActiveMailUI();
        if ( null != this.MailSceneUI )
        {
            this.MailSceneUI.Apply(this.SendMailList, this.SendMailRecv, this.SendMailDelete);
        }

        Utility.CheckNoticeMark_Mail( 0 );

        if( null == this.recvMailData )
        {
            this.recvMailData = new RecvMailDatas();
        }

        // Reset makes totalCount 0, so SendMailList(-1) passes its check (0 > -1) and requests
        // page 0/50+1 = 1.
        this.recvMailData.Reset();
        this.SendMailList(-1);
    }

    public override void Exit()
    {
        this.sceneUI.InActiveMailUI();
        this.MailSceneUI = null;

        base.Exit();
    }

    public void SendMailList(int ncount) //서버에 수령할 메일 리스트을 보낸다
    {
        // Nothing is sent once the held count reaches the total. When a request is made, the page
        // is recvCount / MAIL_PAGE_COUNT + 1. For example, with 60 total and 50 held,
        // SendMailList(50) sends page 2.
        if( totalCount > ncount )
        {
            ncount = ( this.recvCount / MAIL_PAGE_COUNT ) +1 ;
            this.sceneProtocol.OnSend_R_MAIL_LIST((byte)ncount);
        }
    }

    public void RecvMailList(int totalCnt, List<MailData> lstData) //메일 리스트 정보 수신
    {
        if(null != this.recvMailData)
        {
            this.recvMailData.SetTotalCount(totalCnt);
            this.recvMailData.AddData(lstData);

            // Up to the first page's worth, the rows are fully redrawn. Past 50 held mails, Adjust
            // only appends new mails and extends the scroll range, so the current scroll position
            // is kept.
            if (MAIL_PAGE_COUNT < this.recvCount)
                this.MailSceneUI.Adjust(this.recvMailData);
            else
                this.MailSceneUI.Refresh(this.recvMailData);

            this.sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, this.recvMailData.totalCount);
        }
    }

    public void SendMailRecv(List<MailData> maillist) //서버에 해당 메일을 수령을 요청한다.
    {
        this.sceneProtocol.OnSend_MAIL_RECV(maillist);
    }

    public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo) //받은 메일을 리스트에서 제거한다.
    {
        // The total is lowered by the number of requested UIDs. RemoveData and the UI then drop
        // the matching mails, and the UI reports which MailData were actually found in
        // openMailInfo.
        this.recvMailData.SetTotalCount(this.totalCount - openMailUIDs.Count);
        this.recvMailData.RemoveData(openMailUIDs);
        this.MailSceneUI.ReceiveMail(openMailUIDs, out openMailInfo);

        this.sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, this.recvMailData.totalCount);
        // Received mail adds to the inventory, so the inventory tab count is refreshed as well.
        this.sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Singleton<ItemManager>.Inst.totalCount);
    }

    public void SendMailDelete(int nMailUID) //서버에 해당 메일 삭제를 요청한다.
    {
        this.sceneProtocol.OnSend_MAIL_DELETE(nMailUID);
    }

    public void RecvDeleteMail(int nMailUID) //메일 리스트에 해당 메일을 제거
    {
        this.recvMailData.SetTotalCount(this.totalCount - 1);
        this.recvMailData.RemoveData(nMailUID);
        this.MailSceneUI.DeleteMail(nMailUID);

        this.sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, this.recvMailData.totalCount);
    }
}
