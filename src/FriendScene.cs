/*
 * Runs the friend screen by registering with AppScene and then building three collaborators in
 * order: a FriendSceneProtocol for server replies, a FriendSceneMananger holding one state per
 * tab, and the FriendSceneUI whose button delegates are bound to this class. Sub-scenes and the
 * protocol handler reach back through the sceneProtocol, sceneMgr and sceneUI properties, so those
 * properties are the shared state. After setup it opens the tab stored in AppScene's subSceneType
 * and requests the friend list, whose reply comes back through Refresh.
 */
using UnityEngine;

//=====================================================================================
// priend scene main
//=====================================================================================
public class FriendScene : MonoBehaviour, IScene
{
    public FriendSceneProtocol sceneProtocol { get; private set; }
    public FriendSceneUI sceneUI { get; private set; }
    public FriendSceneMananger sceneMgr { get; private set; }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Update()
    {
        // Forwards each frame to the state manager, but only between Initialize creating it and
        // Destroy clearing it.
        if(sceneMgr != null) sceneMgr.Update();
    }

    public bool OnBack()
    {
        // With no manager, back is reported as not handled; otherwise the current sub-scene
        // decides.
        if(sceneMgr == null) return false;
        return sceneMgr.OnBack();
    }

    /// <summary>
    /// The int is cast to FriendSubScene.Type without a range check, and ChangeState gets false
    /// here where StateChange passes true.
    /// </summary>
    public bool OnMove(int subScene)
    {
        if(sceneMgr == null) return false;
        sceneMgr.ChangeState((FriendSubScene.Type)subScene, false);
        return true;
    }

    private bool Initialize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        sceneProtocol = new FriendSceneProtocol();
        // Initialize carries on whether or not this call or the manager's Initialize returns
        // false.
        if(!sceneProtocol.Initialize(this))
        {
        }

        sceneMgr = new FriendSceneMananger();
        if(!sceneMgr.Initialize(this))
        {
        }

        sceneUI = MainUI.ActiveUI<FriendSceneUI>(UI.FriendScene, new UIResc("Friend/FriendSceneUI"), true);
        // The delegates are bound only when the UI was activated; the later RefreshMileage and
        // RefreshFriendCount calls still go through sceneUI.
        if(null != sceneUI)
        {
            sceneUI.stateChange = StateChange;
            sceneUI.onSearchFriend = OnSearchFriend;
            sceneUI.onMileage = OnMileage;
        }

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(961000));

        // The opening tab is the subSceneType int that AppScene holds, cast to
        // FriendSubScene.Type.
        StateChange((FriendSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        // The A_FRIEND_LIST reply is handled by FriendSceneProtocol, which calls Refresh on
        // success.
        sceneProtocol.OnSend_R_FRIEND_LIST();
        // The byte casts keep only the low 8 bits, so a total of 300 is sent as 44.
        Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2));

        RefreshMileage();
        RefreshFriendCount();

        return true;
    }

    /// <summary>
    /// Tears down in order: the protocol first, which restores the global receive callback, then
    /// the manager, then the UI. Each field is nulled, so a second call does nothing.
    /// </summary>
    private void Destroy()
    {
        if(null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
        if(null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if(null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public void StateChange(FriendSubScene.Type type)
    {
        sceneMgr.ChangeState(type, true);
    }

    public void Refresh()
    {
        // Only the relation and List tabs are reapplied; on the Invite tab only the friend count
        // changes. The casts rely on each Type having been registered with its matching class in
        // FriendSceneMananger.Initialize.
        if(sceneMgr.currentScene.sceneType == FriendSubScene.Type.relation)
        {
            ((FriendRelationScene)sceneMgr.currentScene).Apply();
        }
        else if(sceneMgr.currentScene.sceneType == FriendSubScene.Type.List)
        {
            ((FriendListScene)sceneMgr.currentScene).Apply();
        }

        RefreshFriendCount();
    }

    public void RefreshMileage()
    {
        sceneUI.RefreshMileage();
    }

    public void RefreshFriendCount()
    {
        sceneUI.RefreshFriendCount();
    }

    void OnSearchFriend(string szName)
    {
        // An empty name is ignored. The name is kept in szSearchName because the message-box
        // callback receives only the MsgID.
        if(szName.Length <= 0) return;

        szSearchName = szName;

        MessageBoxUI.Open(MsgType.OkCancel, SendFriendSearch, NotiType.Notification, null, Manage.Utility.GetStringFormat(913031, szName));
    }

    string szSearchName = string.Empty;
    void SendFriendSearch(MsgID id)
    {
        // Only Ok sends the search; any other button drops it.
        if(id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_FRIEND_SEARCH(szSearchName);
        }
    }

    void OnMileage()
    {
        ShopPopUp.Open(5, 0);
    }
}
