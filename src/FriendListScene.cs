/*
 * Controller for the accepted-friends list. On Enter it activates the list UI, routes every UI
 * callback to its own handlers and builds the rows; on Exit it deactivates that UI. The handlers
 * turn user actions into server requests through sceneProtocol or DataGlobalProtocol and read
 * friends from the FriendManager Accept list. ReceiveMileage and ReceiveSendMileage refresh the
 * rows' button states and open a summary message box; both use this.ui, so they rely on Enter
 * having run.
 */
using System;
using System.Collections.Generic;

public class FriendListScene : FriendSubScene 
{
    private FriendListSceneUI ui;

    public FriendListScene(FriendScene root)
        : base(root, FriendSubScene.Type.List)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // The cast yields null if the active UI is not a FriendListSceneUI, and in that case no
        // callbacks are wired.
        this.ui = (this.sceneUI.ActiveUI(FriendSubScene.Type.List) as FriendListSceneUI);
        if (null != this.ui)
		{
			this.ui.match = new Action<int>(this.OnMatchStart);
			this.ui.onSend = new Action<FriendData>(this.OnSend);
			this.ui.onReceive = new Action<FriendData>(this.OnReceive);
			this.ui.onInvite = new Action<FriendData>(this.OnInvite);
			this.ui.onReceiveAll = new Action(this.OnReceiveAll);
			this.ui.onSendAll = new Action(this.OnSendAll);
			this.ui.onRefresh = new Action(this.OnRefresh);
            this.ui.onUserLineupView = new Action<int, byte, bool>(this.OnUserLineupView);
		}

        this.Apply();
        this.scene.RefreshFriendCount();
    }

    public override void Exit()
    {
        this.sceneUI.InActiveUI(FriendSubScene.Type.List);

        base.Exit();
    }

    public void Apply()
    {
        this.ui.Apply();
    }

    public void OnMatchStart(int index)
    {
        // index is the friendIndex passed up from a row; a friend missing from the Accept list
        // trips an assert, and no invite is sent.
        FriendData friend = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, index);
        if (friend == null)
        {
            App.Utility.Assert(false);
            return;
        }
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(friend.friendIndex, friend.friendName);
    }

    public void OnSend(FriendData data)
    {
        // A single send reuses the batch request by wrapping the one friend in a list.
        List<FriendData> list = new List<FriendData>();
        list.Add(data);
        this.sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(list);
    }

    public void OnRefresh()
    {
        this.sceneProtocol.OnSend_R_FRIEND_LIST();
    }

    public void OnReceive(FriendData data)
    {
        List<FriendData> list = new List<FriendData>();
        list.Add(data);
        this.sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(list);
    }

    public void OnInvite(FriendData data)
    {
        this.sceneProtocol.OnSend_R_CLUB_INVITE_SEND(data.friendName);
    }

    public void OnSendAll()
    {
        // Collects every accepted friend whose isSendOK flag is set; when none qualify, a
        // notification is shown and no request goes out.
        FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
        List<FriendData> list = new List<FriendData>();

        for (int i = 0; i < friends.friendCount; i++)
        {
            if (friends[i].isSendOK)
                list.Add(friends[i]);
        }

        if (list.Count == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961030), null, null, -1L, -1L, -1L);
            return;
        }

        this.sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(list);
    }

    public void OnReceiveAll()
    {
        // Same as OnSendAll, but filtered on isRecvOK and with its own notice text.
        FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
        List<FriendData> list = new List<FriendData>();
        
        for (int i = 0; i < friends.friendCount; i++)
        {
            if (friends[i].isRecvOK)
                list.Add(friends[i]);
        }

        if (list.Count == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961029), null, null, -1L, -1L, -1L);
            return;
        }

        this.sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(list);
    }

    public void ReceiveMileage(List<FriendData> dataList, int nRecvCount )
    {
        // ui.Refresh re-reads the flags of the FriendData each existing row holds; it does not
        // rebuild the rows.
        this.ui.Refresh();
        string msgString = null;

        // One entry names the friend, looked up again in the Accept list by friendIndex; more than
        // one uses a table format with the count. An empty list matches neither branch, so the box
        // opens with msgString still null.
        if (dataList.Count == 1)
        {
            FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);

            // {4}/{5} shows nRecvCount against the FriendGiftGiveMax value, e.g. ( 3/10 ) for 3
            // with a max of 10; {2} puts the red color's string inside square brackets.
            msgString = string.Format("{0}{1}\n[{2}]{3} ( {4}/{5} )",   CustomColor.Color_20.ToString(data.friendName),
                                                                        Manage.Utility.GetString(961025),
                                                                        CustomColor.ETC_Red.ToString(),
                                                                        Manage.Utility.GetString(961026),
                                                                        nRecvCount,
                                                                        GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
        }
        else if (dataList.Count > 1)
        {
            // The table format receives, in order: the list count, a text, the count again, a
            // text, the red color string, nRecvCount and the FriendGiftGiveMax value.
            msgString = string.Format(Manage.Utility.GetString(961024),
                dataList.Count, 
                Manage.Utility.GetString(961027), 
                dataList.Count,
                Manage.Utility.GetString(961028),
                CustomColor.ETC_Red.ToString(),
                nRecvCount,
                GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax) );
        }

        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msgString, null, null, -1L, -1L, -1L);
    }

    public void ReceiveSendMileage(List<FriendData> dataList, int nRecvCount)
    {
        // Mirrors ReceiveMileage, with the send-side text ids in both branches.
        this.ui.Refresh();
        string msgString = null;

        if (dataList.Count == 1)
        {
            FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);

            msgString = string.Format("{0}{1}\n[{2}]{3} ( {4}/{5} )", CustomColor.Color_20.ToString(data.friendName),
                                                                        Manage.Utility.GetString(961038),
                                                                        CustomColor.ETC_Red.ToString(),
                                                                        Manage.Utility.GetString(961039),
                                                                        nRecvCount,
                                                                        GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
        }
        else if (dataList.Count > 1)
        {
            msgString = string.Format(Manage.Utility.GetString(961040),
                dataList.Count,
                Manage.Utility.GetString(961041),
                dataList.Count,
                Manage.Utility.GetString(961028),
                CustomColor.ETC_Red.ToString(),
                nRecvCount,
                GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
        }

        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msgString, null, null, -1L, -1L, -1L);
    }

    private void OnUserLineupView(int userIndex, byte division, bool bFriend)
    {
        // The friend's stored division is sent one lower, e.g. 3 goes out as 2; bFriend is not
        // used here.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userIndex, (byte)(division - 1));
    }
}
