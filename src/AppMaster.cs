using UnityEngine;

/// <summary>
/// The app's master switches: start-up of the app-wide systems, the back key, and leaving the app.
/// </summary>
public static class AppMaster
{
    static GameObject goMaster;

    /// <summary>
    /// Sets up, once, what lives for the whole run: the persistent object that takes the back key
    /// (g_AppManager), the app's own strings and its sounds, the managers of the game modes and the
    /// notice marks.
    /// </summary>
    public static void Initialize()
    {
        if (null != goMaster)
            return;

        goMaster = new GameObject("AppMaster");
        Object.DontDestroyOnLoad(goMaster);
        goMaster.AddComponent<g_AppManager>();

        AppString.Initialize();
        // The volumes AppSound applies come from the sound group table.
        Singleton<TableManager>.Inst.Register(Singleton<SoundGroupTBL>.Inst);
        Singleton<TableManager>.Inst.Initialize();
        AppSound.Initialize(goMaster);
        Singleton<SeasonManager>.Inst.Initialize();
        Singleton<AuctionManager>.Inst.Initialize();
        Singleton<ScoutManager>.Inst.Initialize();
        Singleton<TurnVersusManager>.Inst.Initialize();
        Singleton<HomerunManager>.Inst.Initialize();
        Singleton<GoodsManager>.Inst.Initialize();
        Singleton<PlayerPieceManager>.Inst.Initialize();
        Singleton<NoticeMarkManager>.Inst.InitNoticeMarkManager();
    }

    /// <summary>
    /// The back key: the open screens that close on back are closed first; when none is, the
    /// current scene handles it, and a scene that does not returns to the last scene.
    /// </summary>
    public static void OnBack()
    {
        if (null != UIManager.uiMainMgr && UIManager.uiMainMgr.ShutsAll())
            return;

        if (null != AppScene.scene && !AppScene.scene.OnBack())
            AppScene.Back();
    }

    /// <summary>
    /// Asks whether to leave the game, and leaves on Ok.
    /// </summary>
    public static void ShowGameExit()
    {
        MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(999044), OnGameExit, NotiType.Question);
    }

    static void OnGameExit(MsgID id)
    {
        if (id == MsgID.Ok)
            ForceQuit();
    }

    /// <summary>
    /// Message box answer that always leaves the game.
    /// </summary>
    public static void OnForceQuit(MsgID id)
    {
        ForceQuit();
    }

    /// <summary>
    /// Message box answer for a version that must update: opens the market's page, then leaves.
    /// </summary>
    public static void OnUpdateVersion(MsgID id)
    {
        if (null != LoginStateCDNCheck.marketConfig && !string.IsNullOrEmpty(LoginStateCDNCheck.marketConfig.url))
            Application.OpenURL(LoginStateCDNCheck.marketConfig.url);

        ForceQuit();
    }

    public static void ForceQuit()
    {
        Debug.Log("[APP] quit");
        Application.Quit();
    }
}
