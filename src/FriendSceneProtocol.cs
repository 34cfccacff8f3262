/*
 * Handles friend-related server traffic for FriendScene. Initialize installs OnRecvMessage as the
 * network receive callback, and Destroy hands the callback back to GlobalProtocol.OnRecvMessage.
 * Each OnSend_ method forwards to Net.GProtocol. The matching OnRecv_ handler parses the reply
 * through Net.GProtocol. On success it reapplies the List or relation sub-scene fetched from the
 * scene's manager and updates the mileage or friend-count labels. On failure it shows a message
 * chosen by the result code. Packet types it does not handle fall through to GlobalProtocol.
 */
using System.Collections.Generic;
using UnityEngine;

#region internal
using Net;
#endregion

public class FriendSceneProtocol : IProtocol
{
    FriendScene scene { get; set; }
    FriendSceneUI sceneUI { get { return scene.sceneUI; } }
    FriendSceneMananger sceneMgr { get { return scene.sceneMgr; } }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }

    public bool Initialize(IScene obj)
    {
        // Any IScene that is not a FriendScene is rejected with a log, and the receive callback is
        // left unchanged.
        scene = obj as FriendScene;
        if(null == scene)
        {
            Debug.LogError("[PROTOCOL] FriendScene scene object failed!");
            return false;
        }
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Ten reply types are handled here; every other type goes to GlobalProtocol.OnRecvMessage,
        // so global packets are still processed while this scene owns the callback.
        switch(pType)
        {
        case PROTOCOL_TYPE.A_FRIEND_LIST: OnRecv_A_FRIEND_LIST(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_SEARCH: OnRecv_A_FRIEND_SEARCH(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_REQUEST: OnRecv_A_FRIEND_REQUEST(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_DELETE: OnRecv_A_FRIEND_DELETE(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE: OnRecv_A_FRIEND_SEND_MILEAGE(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE: OnRecv_A_FRIEND_RECV_MILEAGE(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL: OnRecv_A_FRIEND_REQUEST_CANCEL(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY: OnRecv_A_FRIEND_REQUEST_DENY(reader); break;
        case PROTOCOL_TYPE.A_FRIEND_CONFIRM: OnRecv_A_FRIEND_CONFIRM(reader); break;
        case PROTOCOL_TYPE.A_CLUB_INVITE_SEND: OnRecv_A_CLUB_INVITE_SEND(reader); break;
        default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void OnSend_R_FRIEND_DELETE(byte friendDivision, int friendIndex)
    {
        Net.GProtocol.OnSend_R_FRIEND_DELETE(friendDivision, friendIndex);
    }

    public void OnRecv_A_FRIEND_DELETE(PacketRead reader)
    {
        FriendData data = null;
        // A server code of 0 means success, and data supplies the removed friend's name for the
        // message. Any other code does nothing.
        if(Net.GProtocol.OnRecv_A_FRIEND_DELETE(reader, out data).server == 0)
        {
            // The List sub-scene is fetched from the manager and reapplied whatever tab is
            // current, so the cast depends on List being registered as a FriendListScene.
            FriendListScene scene = (FriendListScene)this.scene.sceneMgr.Find(FriendSubScene.Type.List);
            scene.Apply();

            this.scene.RefreshFriendCount();

            // Closes any open UserLineupViewBox before showing the 1.5-second message.
            MainUI.InactiveUI<UserLineupViewBoxUI>(UI.UserLineupViewBox);
            MessageUI.Active(Manage.Utility.GetStringFormat(991071, data.friendName), 1.5f);

            Singleton<UserBase>.Inst.InitPrevExchange();
        }
    }

    public void OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
    {
        Net.GProtocol.OnSend_R_FRIEND_CONFIRM(friendDivision, friendIndex);
    }

    public void OnRecv_A_FRIEND_CONFIRM(PacketRead reader)
    {
        // The parsed data is discarded. Success reapplies the relation tab and the friend count,
        // because a confirmed request changes both.
        if(Net.GProtocol.OnRecv_A_FRIEND_CONFIRM(reader, out _).server == 0)
        {
            FriendRelationScene scene = (FriendRelationScene)this.scene.sceneMgr.Find(FriendSubScene.Type.relation);
            scene.Apply();

            this.scene.RefreshFriendCount();

            Singleton<UserBase>.Inst.InitPrevExchange();
        }
    }

    public void OnSend_R_FRIEND_REQUEST_DENY(byte friendDevision, int friendIndex)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_DENY(friendDevision, friendIndex);
    }

    public void OnRecv_A_FRIEND_REQUEST_DENY(PacketRead reader)
    {
        // Deny and cancel (below) reapply only the relation tab without touching the friend count,
        // and a non-zero code is silently ignored.
        if(Net.GProtocol.OnRecv_A_FRIEND_REQUEST_DENY(reader, out _).server == 0)
        {
            FriendRelationScene scene = (FriendRelationScene)this.scene.sceneMgr.Find(FriendSubScene.Type.relation);
            scene.Apply();
        }
    }

    public void OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDevision, int friendIndex)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(friendDevision, friendIndex);
    }

    public void OnRecv_A_FRIEND_REQUEST_CANCEL(PacketRead reader)
    {
        if(Net.GProtocol.OnRecv_A_FRIEND_REQUEST_CANCEL(reader, out _).server == 0)
        {
            FriendRelationScene scene = (FriendRelationScene)this.scene.sceneMgr.Find(FriendSubScene.Type.relation);
            scene.Apply();
        }
    }

    public void OnSend_R_FRIEND_SEARCH(string name)
    {
        Net.GProtocol.OnSend_R_FRIEND_SEARCH(name);
    }

    public void OnRecv_A_FRIEND_SEARCH(PacketRead reader)
    {
        string camp_id = string.Empty;

        // Unlike the request reply, this reply is judged by isOK and code rather than server. On
        // success it chains straight into a friend request using the camp_id read from the reply.
        // As a result, one confirmation in FriendScene produces two server round trips.
        Result result = Net.GProtocol.OnRecv_A_FRIEND_SEARCH(reader, ref camp_id);
        if(result.isOK)
            OnSend_R_FRIEND_REQUEST(camp_id);
        else switch(result.code)
        {
            // Codes 1 and 2 each show their own notice; any other failure is only logged.
            case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961013)); break;
            case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961014)); break;
            default: Debug.LogErrorFormat("OnRecv_A_FRIEND_REQUEST Error : {0}", result.ToString()); break;
        }
    }

    public void OnSend_R_FRIEND_REQUEST(string szFriendName)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST(szFriendName);
    }

    void OnRecv_A_FRIEND_REQUEST(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST(reader, out _);

        // Code 0 reapplies the relation tab; codes 1 to 9 each map to their own notice string;
        // anything else is only logged.
        switch(result.server)
        {
        case 0:
            {
                FriendRelationScene scene = (FriendRelationScene)this.scene.sceneMgr.Find(FriendSubScene.Type.relation);
                scene.Apply();
            }
            break;
        case 1: // 요청대상자의 친구초과
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961015));
            break;
        case 2: // 요청자의 친구숫자초과
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961016));
            break;
        case 3: // 이미친구 관계가 존재
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961017));
            break;
        case 4: // 친구 요청자의 친구요청자 목록 가득참
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961018));
            break;
        case 5: // 내가 상대에게 요청한 리스트에 있음
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961019));
            break;
        case 6: // 내가 상대에게 요청한 리스트가 가득참
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961020));
            break;
        case 7: // 상대로부터 받은 리스트에 있음
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961021));
            break;
        case 8: // 상대로부터 받은 리스트가 가득참
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961022));
            break;
        case 9:// 받을 대상을 찾지 못했다.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961023));
            break;
        default: Debug.LogErrorFormat("OnRecv_A_FRIEND_REQUEST Error : {0}", result.ToString()); break;
        }
    }

    public void OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
    {
        Net.GProtocol.OnSend_R_FRIEND_SEND_MILEAGE(lstData);
    }

    void OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader)
    {
        // info is filled by the parse and read only on code 0.
        Net.FriendsGiftInfo info;
        Result result = Net.GProtocol.OnRecv_A_FRIEND_SEND_MILEAGE(reader, out info);
        switch(result.server)
        {
        case 0:
            // On success the mileage balance is set from info.remainMileage before the label
            // refresh, so the label shows the server's figure. The friends who were sent gifts and
            // the gift count then go to the List sub-scene.
            Singleton<UserBase>.Inst.InitPrevExchange();
            Singleton<UserBase>.Inst.Mileage_Change(info.remainMileage);
            this.scene.RefreshMileage();

            FriendListScene scene = (FriendListScene)this.scene.sceneMgr.Find(FriendSubScene.Type.List);

            scene.ReceiveSendMileage(info.friends, info.giftCount);
            break;
        case 1: // 선물보내기 제한 횟수 초과
            MessageUI.Active(961045, -1f, true);

            // Code 1 leaves the friend screen entirely by loading MainMenuScene after the message.
            AppScene.Load(SceneType.MainMenuScene,true);
            break;
        default: Debug.LogErrorFormat("OnRecv_A_FRIEND_SEND_MILEAGE Error : {0}", result.ToString()); break;
        }
    }

    public void OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
    {
        Net.GProtocol.OnSend_R_FRIEND_RECV_MILEAGE(lstData);
    }

    void OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader)
    {
        Net.FriendsGiftInfo info;
        Result result = Net.GProtocol.OnRecv_A_FRIEND_RECV_MILEAGE(reader, out info);

        // Same success path as sending, but judged by isOK and handed to ReceiveMileage; a failure
        // shows nothing.
        if(result.isOK)
        {
            Singleton<UserBase>.Inst.InitPrevExchange();
            Singleton<UserBase>.Inst.Mileage_Change(info.remainMileage);
            this.scene.RefreshMileage();

            FriendListScene scene = (FriendListScene)this.scene.sceneMgr.Find(FriendSubScene.Type.List);

            scene.ReceiveMileage(info.friends, info.giftCount);
        }
    }

    public void OnSend_R_FRIEND_LIST()
    {
        Net.GProtocol.OnSend_R_FRIEND_LIST();
    }

    void OnRecv_A_FRIEND_LIST(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_FRIEND_LIST(reader);
        if(result.isOK)
        {
            // Refresh reapplies whichever of the List or relation tabs is current and updates the
            // friend count.
            scene.Refresh();
        }
    }

    public void OnSend_R_CLUB_INVITE_SEND(string friendName)
    {
        Net.GProtocol.OnSend_R_CLUB_INVITE_SEND(friendName);
    }

    void OnRecv_A_CLUB_INVITE_SEND(PacketRead reader)
    {
        string camp_id;
        Result result = Net.GProtocol.OnRecv_A_CLUB_INVITE_SEND(reader, out camp_id);
        // Switches on code. Code 0 shows a message with camp_id and refreshes; codes 1 to 5 show
        // fixed messages; other codes do nothing.
        switch(result.code)
        {
        case 0: MessageUI.Active(Manage.Utility.GetStringFormat(970180, camp_id)); scene.Refresh(); break;
        case 1: MessageUI.Active(970181); break;
        case 2: MessageUI.Active(970182); break;
        case 3: MessageUI.Active(970183); break;
        case 4: MessageUI.Active(970184); break;
        case 5: MessageUI.Active(970188); break;
        }
    }
}
