/*
 * Routes mail box network traffic. OnSend methods forward requests to GProtocol, and OnRecvMessage
 * sends each reply type to a handler that parses it through GProtocol. The handlers then update
 * the mail, inventory or exchange sub-scene, user balances and dialogs. Initialize must run first,
 * since it stores the scene and installs OnRecvMessage as the receive callback; Destroy puts
 * GlobalProtocol's handler back. Packet types not listed fall through to GlobalProtocol, so global
 * messages are still handled while this scene is active.
 */
using Net;

public class MailBoxSceneProtocol : IProtocol
{
    /// <summary>
    /// Set by Initialize and cleared by Destroy; handlers use it to reach sub-scenes through
    /// scene.sceneMgr.
    /// </summary>
    private MailBoxScene scene { get; set; }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    ///  [프로토콜 이벤트] 이니셜라이즈
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as MailBoxScene;
        if (null == scene)
        {
            UnityEngine.Debug.LogError("[PROTOCOL] MailBox scene object failed!");
            return false;
        }

        // Replaces the current receive callback, so replies come to this class until Destroy.
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    /// <summary>
    ///  [프로토콜 이벤트] 파괴
    /// </summary>
    public void Destroy()
    {
        scene = null;
        // Restoring the global handler stops replies from reaching this class once the scene is
        // released.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    /// <summary>
    ///  [프로토콜 이벤트] 메세지 수신
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            // 메일함 리스트
            case PROTOCOL_TYPE.A_MAIL_LIST:
                OnRecv_A_MAIL_LIST(reader);
                break;

            // 메일 삭제
            case PROTOCOL_TYPE.A_MAIL_DELETE:
                OnRecv_A_MAIL_DELETE(reader);
                break;

            // 메일 수령
            case PROTOCOL_TYPE.A_MAIL_RECV:
                OnRecv_A_MAIL_RECV(reader);
                break;

            // 아이템 사용
            case PROTOCOL_TYPE.A_ITEM_USE:
                OnRecv_A_ITEM_USE(reader);
                break;

            // 아이템 버리기(삭제)
            case PROTOCOL_TYPE.A_ITEM_DELETE:
                OnRecv_A_ITEM_DELETE(reader);
                break;

            // 아이템 교환
            case PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO:
                OnRecv_A_ITEM_EXCHANGE_INFO(reader);
                break;

            // 아이템 교환 요청
            case PROTOCOL_TYPE.A_ITEM_EXCHANGE:
                OnRecv_A_ITEM_EXCHANGE(reader);
                break;

            case PROTOCOL_TYPE.E_PIECEBOX_OPEN:
                OnRecv_E_PIECEBOX_OPEN(reader);
                break;
            case PROTOCOL_TYPE.A_TEAM_CHANGE:
                OnRecv_A_TEAM_CHANGE(reader);
                break;
            default:
                // Any type not handled here still gets global handling.
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    #region 메일박스
    public void OnSend_R_MAIL_LIST(byte btPage)
    {
        GProtocol.OnSend_R_MAIL_LIST(btPage);
    }
    /// <summary>
    /// Parses the reply through GProtocol and hands the list to the mail sub-scene only on success.
    /// </summary>
    private void OnRecv_A_MAIL_LIST(PacketRead reader)
    {
        MailRecvInfo info = null;
        Result result = GProtocol.OnRecv_A_MAIL_LIST(reader, out info);
        if (result.isOK)
        {
            // The reply is dropped if the scene, its manager or the mail sub-scene is missing.
            if (null == scene || scene.sceneMgr == null)
                return;
            MailGroupScene mailScene = scene.sceneMgr.Find(MailBoxSubScene.Type.Mail) as MailGroupScene;
            if (mailScene == null) return;
            // Passes the total count and the received mail entries to the mail sub-scene.
            mailScene.RecvMailList(info.totalCount, info.lstMail);
        }
    }

    // 메일 삭제 요청
    public void OnSend_MAIL_DELETE(int nMailUID)
    {
        GProtocol.OnSend_R_MAIL_DELETE(nMailUID);
    }
    public void OnRecv_A_MAIL_DELETE(PacketRead reader)
    {
        int nMailUID = 0;
        // The deleted mail's UID is read from the reply and passed to the mail sub-scene for
        // removal.
        Result result = GProtocol.OnRecv_A_MAIL_DELETE(reader, ref nMailUID);
        if (result.isOK)
        {
            ((MailGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Mail)).RecvDeleteMail(nMailUID);
        }
        else
        {
            // Failures are only logged.
            UnityEngine.Debug.LogErrorFormat("OnRecv_A_MAIL_DELETE Error : {0}", result.ToString());
        }
    }

    // 메일 수령 요청
    public void OnSend_MAIL_RECV(System.Collections.Generic.List<MailData> maillist)
    {
        GProtocol.OnSend_R_MAIL_RECV(maillist);
    }
    public void OnRecv_A_MAIL_RECV(PacketRead reader)
    {
        MailOpenInfo info = null;
        Result result = GProtocol.OnRecv_A_MAIL_RECV(reader, ref info);
        // Dispatches on the server result code: 0 is success, 96 to 99 each open a fixed message,
        // and any other code is only logged.
        switch (result.server)
        {
            // 보너스 수령 완료 (저장된 유저 정보도 갱신되었음)
            case 0:
                // 보상 아이템 획득 결과 오픈
                MessageItemBoxUI.OpenDialog(info.ShowobtainItems.items, info.ShowobtainPlayers, MsgType.Ok, null
                    , NotiType.Notification, null, Manage.Utility.GetString(981024), null, null);
                MainTopUI.RefreshMyMoney();

                // 보상자 정보 갱신
                System.Collections.Generic.List<MailData> mailList = null;
                ((MailGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Mail)).ReceiveMail(info.openMailUIDs, out mailList);

                // The obtained point, cash and mileage totals are subtracted from the stored user
                // values, before the loop below adds money-type mail items one by one.
                userBase.Point_Add(-info.obtainPoint);
                userBase.Cash_Add(-info.obtainCash);
                userBase.Mileage_Add(-info.obtainMileage);

                int logType = 0;//저장로그타입
                int popup = 0;

                if (mailList != null)
                {
                    // Stays 0 unless a mail type has a popup value above 0; when several do, the
                    // last one in the list wins. ShowReview receives the result after the loop.
                    int reviewPopup = 0;
                    for(int loop=0;loop<mailList.Count; loop++)
                    {
                        // The log type and popup value come from the mail type table for each
                        // received mail.
                        logType = CommonMailTypeTBL.GetMailLogType(mailList[loop].nMailType);
                        popup = CommonMailTypeTBL.GetMailPopup(mailList[loop].nMailType);
                        if(popup>0)
                        {
                            reviewPopup = popup;
                        }
                        // Called once for each received mail, before its item category is checked.
                        userBase.InitPrevExchange();
                        // The category decides whether the item count goes to points, cash or
                        // mileage. The three checks are independent, and a matched entry has its
                        // item UID and count set to 0.
                        var category = Manage.Utility.GetItemCategoryByID(mailList[loop].nItemUID);

                        if (category == ITEM_EFFECT_CATEGORY.GameMoney)
                        {
                            userBase.Point_Add(mailList[loop].nItemCount);
                            mailList[loop].nItemUID = 0;
                            mailList[loop].nItemCount = 0;
                        }
                        if (category == ITEM_EFFECT_CATEGORY.Cash)
                        {
                            userBase.Cash_Add(mailList[loop].nItemCount);
                            mailList[loop].nItemUID = 0;
                            mailList[loop].nItemCount = 0;
                        }
                        if (category == ITEM_EFFECT_CATEGORY.Mileage)
                        {
                            userBase.Mileage_Add(mailList[loop].nItemCount);
                            mailList[loop].nItemUID = 0;
                            mailList[loop].nItemCount = 0;
                        }
                    }
                    Singleton<ServiceModule>.Inst.ShowReview(reviewPopup);
                }
                break;

            case 96:
                // Opens the same question box and callback as ERR_REACH_INVENMAX in item use.
                MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025));
                break;
            case 97:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981026));
                break;
            case 98:
                MessageUI.Active(Manage.Utility.GetString(981027), -1f, true, false, null, true);
                break;
            case 99:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028));
                break;

            default:
                // Codes not listed above are only logged.
                UnityEngine.Debug.LogErrorFormat("OnRecv_A_MAIL_RECV Error : {0}", result.ToString());
                break;
        }
    }
    #endregion

    #region 메일박스 - 인벤토리 항목

    /// <summary>
    /// 인벤토리 아이템 사용 요청
    /// </summary>
    /// <param name="nItemUniqueID"> 인벤토리 고유번호</param>
    /// <param name="nUseCount"> 사용 횟수 </param>
    public void OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount)
    {
        GProtocol.OnSend_R_ITEM_USE(nItemUniqueID, nUseCount);
    }
    private void OnRecv_A_ITEM_USE(PacketRead reader)
    {
        ItemUseInfo info = null;
        Result result = GProtocol.OnRecv_A_ITEM_USE(reader, ref info);

        switch (result.server)
        {
            // 아이템 사용 성공
            case (ushort)ITEM_RESULT_CODE.ERR_NONE:
            case (ushort)ITEM_RESULT_CODE.ERR_REACH_OWNMAX:
                // The inventory refreshes only when the reply data exists and is valid.
                if (info != null && info.isValid == true)
                {
                    ItemTBLData itemTbl = ItemTBL.GetData(info.useItemID);
                    // The table lookup only gates InitPrevExchange; the refresh below runs either
                    // way.
                    if (itemTbl != null)
                    {
                        userBase.InitPrevExchange();
                    }
                    ((InventoryGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory)).RefreshInven();
                }
                break;

            // 0 보유량보다 많은 아이템 사용 시도
            case (ushort)ITEM_RESULT_CODE.ERR_VALUE_OVER:
                // Uses the same message text as code 99 in mail receive.
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028));
                break;
            case (ushort)ITEM_RESULT_CODE.ERR_REACH_INVENMAX:
                MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025));
                break;
            default:
                UnityEngine.Debug.LogErrorFormat("OnRecv_A_ITEM_USE Error : {0}", result.ToString());
                break;
        }
    }

    // 아이템 버리기(삭제) 요청
    public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
    {
        GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
    }
    private void OnRecv_A_ITEM_DELETE(PacketRead reader)
    {
        ItemUseInfo info = null;
        Result result = GProtocol.OnRecv_A_ITEM_DELETE(reader, ref info);

        if (result.isOK)
        {
            // InitPrevExchange runs on any successful delete, before the validity check.
            userBase.InitPrevExchange();
            if (info != null && info.isValid == true)
            {
                // itemTbl supplies the item name shown at the start of the completion message.
                ItemTBLData itemTbl = ItemTBL.GetData(info.useItemID);
                ((InventoryGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory)).RefreshInven();

                // 아이템 버리기(삭제) 완료 !!
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, info.useItemID, info.useCount, MsgType.Ok, null
                    , NotiType.Notification, null, string.Format("{0} {1}", Manage.Utility.GetString(itemTbl.itemName), Manage.Utility.GetString(981019)), null, null);
            }
        }
        else
        {
            // A failure shows an alert with the result text formatted into the message.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(981022), Manage.Utility.GetStringFormat(981029, result.ToString()));
        }
    }

    private void OnRecv_E_PIECEBOX_OPEN(PacketRead reader)
    {
        ItemOpenInfo info = null;
        Result result = GProtocol.OnRecv_E_PIECEBOX_OPEN(reader, out info);
        // A failed open is ignored without a message.
        if (result.isOK)
        {
            userBase.InitPrevExchange();
            // Each balance is replaced only when the reply's remaining value is above 0; a value
            // of 0 leaves the stored balance unchanged.
            if (info.remainPoint > 0) userBase.Point_Change(info.remainPoint);
            if (info.remainCash > 0) userBase.Cash_Change(info.remainCash);
            if(info.remainMileage > 0) userBase.Mileage_Change(info.remainMileage);

            // Plays the open effect with the opened item and the obtained items, then refreshes
            // the money display.
            EffectItemOpen.Open(info.openItemID, info.obtainItems);
            MainTopUI.RefreshMyMoney();
        }
    }

    public void OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int iteminvenuid)
    {
        GProtocol.OnSend_R_TEAM_CHANGE(SelectTeamNo, iteminvenuid);
    }

    public void OnRecv_A_TEAM_CHANGE(PacketRead reader)
    {
        // The out value is discarded; only success or failure is used.
        Result result = GProtocol.OnRecv_A_TEAM_CHANGE(reader, out _);
        if (result.isOK)
        {
            // Clears and resets the season state before the main menu scene is loaded.
            Singleton<SeasonManager>.Inst.Cleanup();
            Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.None);
            MessageUI.Active(920075, 3f, true, false, null, true);
            AppScene.Load(SceneType.MainMenuScene, true);

        }
        else
        {
            // A failure shows an alert with the result text formatted into the message.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(920070), Manage.Utility.GetStringFormat(920074, result.ToString()));
        }
    }

    #endregion

    #region 아이템 교환
    // 전체 교환 항목 정보
    public void OnSend_R_ITEM_EXCHANGE_INFO()
    {
        GProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
    }
    public void OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_ITEM_EXCHANGE_INFO(reader);
        // On success the exchange sub-scene's Apply runs; a failure is ignored.
        if (result.isOK)
        {
            (scene.sceneMgr.Find(MailBoxSubScene.Type.Exchange) as ItemExchangeScene).Apply();
        }
    }

    // 아이템 교환 요청
    public void OnSend_R_ITEM_EXCHANGE(byte isevent, int exchangeUID, int count, int[] invenid)
    {
        GProtocol.OnSend_R_ITEM_EXCHANGE(isevent, exchangeUID, count, invenid);
    }
    public void OnRecv_A_ITEM_EXCHANGE(PacketRead reader)
    {
        // The out value is discarded; only the result is used.
        Result result = GProtocol.OnRecv_A_ITEM_EXCHANGE(reader, out _);
        if (result.isOK)
        {
            (scene.sceneMgr.Find(MailBoxSubScene.Type.Exchange) as ItemExchangeScene).Refresh();
            MainTopUI.RefreshMyMoney();

            // The message opens after the exchange sub-scene and the money display are refreshed.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981047, 0, 0, -1, -1, -1);
        }
        else
        {
            // Codes 1 to 3 each open their own message; any other failure code shows nothing.
            if (result.code == 1)
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981044, 0, 0, -1, -1, -1);
            else if (result.code == 2)
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981045, 0, 0, -1, -1, -1);
            else if (result.code == 3)
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981046, 0, 0, -1, -1, -1);
        }
    }

    #endregion
}
