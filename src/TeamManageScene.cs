/*
 * Hosts the team management area as a MonoBehaviour scene. On Start it registers with AppScene,
 * builds the protocol object, the sub-scene manager and the main UI, and then enters the sub-scene
 * given by AppScene's subSceneType. Back presses go to the sub-scene manager first; only when it
 * declines does the scene fall back to the lobby sub-scene. A Shop_Close refresh callback is
 * routed to whichever sub-scene object is current, and OnDestroy removes it and tears down the
 * protocol, manager and UI.
 */
using UnityEngine;
using System;

public class TeamManageScene : MonoBehaviour, IScene
{
    public TeamManageSceneUI sceneUI { get; private set; }
    public TeamManageSceneManager sceneMgr { get; private set; }
    public TeamManageSceneProtocol sceneProtocol { get; private set; }

    /// <summary>
    /// Reports Lobby whenever the manager is absent, for example after Destroy has cleared it.
    /// </summary>
    public TeamManageSubScene.Type curSceneType { get { return (null == sceneMgr) ? TeamManageSubScene.Type.Lobby : sceneMgr.currentScene; } }

    private void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    private void OnDestroy()
    { Destroy(); }

    public bool OnBack()
    {
        if(sceneMgr.OnBack())
        {
            return true;
        }

        // Jumps to Lobby only when this is the only app scene on the stack, the sub-scene stack
        // holds at most one entry and the current sub-scene is not already Lobby. In every other
        // case, false lets the caller handle the back press.
        if (1 >= Singleton<AppScene>.Inst.stackCount && 1 >= sceneMgr.stackCount && TeamManageSubScene.Type.Lobby != sceneMgr.currentScene)
        {
            sceneMgr.Change(TeamManageSubScene.Type.Lobby, true);
            return true;
        }

        return false;
    }

    public bool OnMove(int subScene)
    {
        if (null == sceneMgr) { return false; }

        // subScene is cast straight to the enum, so the int must follow TeamManageSubScene.Type's
        // declaration order.
        sceneMgr.Change((TeamManageSubScene.Type)subScene);
        return true;
    }

    bool Initialize()
    {
        sceneProtocol = new TeamManageSceneProtocol();
        if (!sceneProtocol.Initialize(this))
        { }

        // The manager must exist before the UI is opened, because the UI's onClickScene is wired
        // directly to sceneMgr.Change.
        sceneMgr = new TeamManageSceneManager();
        if(!sceneMgr.Initialize(this))
        { }

        sceneUI = MainUI.ActiveUI<TeamManageSceneUI>(UI.TeamManageScene, new UIResc("TeamManage/TeamManageSceneUI"), true);
        if(null != sceneUI)
        {
            sceneUI.onClickScene = sceneMgr.Change;
        }

        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
        {
            TutorialUI.Open(sceneMgr, true);
        }

        sceneMgr.Change((TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(curSceneType));
        // Registered under the same name that Destroy passes to RefreshUI.Remove.
        RefreshUI.Register("TeamManageScene", RefreshType.Shop_Close, Refresh);
        return true;
    }

    void Destroy()
    {
        RefreshUI.Remove("TeamManageScene");

        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
        MainTopUI.Active(false);
    }

    public void Refresh()
    {
        // Several types share one object in the manager: upgrade, enchant and training share one,
        // and the four equipment types share another. Each group therefore casts currentObject to
        // that shared class, and a failed cast is skipped without error.
        var tmScene = curSceneType;
        if (TeamManageSubScene.Type.Lobby == tmScene)
        {
            var lobbyScene = (sceneMgr.currentObject as TeamManageLobbyScene);
            if (null != lobbyScene) { lobbyScene.Refresh(); }
        }
        else if (TeamManageSubScene.Type.Roster_A == tmScene)
        {
            var rosterScene = (sceneMgr.currentObject as TeamManageRosterScene);
            if (null != rosterScene) { rosterScene.Apply();}
        }
        else if (TeamManageSubScene.Type.Roster_B == tmScene)
        {
            var rosterScene = (sceneMgr.currentObject as TeamManageRosterScene);
            if (null != rosterScene) { rosterScene.Apply();}
        }
        
        else if (TeamManageSubScene.Type.PlayerInven == tmScene)
        {
            var playerInvenScene = (sceneMgr.currentObject as PlayerInvenScene);
            if (null != playerInvenScene) { playerInvenScene.Apply(); }
        }
        
        else if (TeamManageSubScene.Type.PlayerTrade == tmScene)
        {
            var playerTrade = (sceneMgr.currentObject as PlayerTradeScene);
            if (null != playerTrade) { playerTrade.Apply(); }
        }
        else if (TeamManageSubScene.Type.PlayerUpgrade == tmScene 
               || TeamManageSubScene.Type.PlayerEnchant == tmScene
               || TeamManageSubScene.Type.PlayerTraining == tmScene)
        {
            var playerUpgradeScene = (sceneMgr.currentObject as PlayerUpgradeScene);
            if (null != playerUpgradeScene) { playerUpgradeScene.Apply(); }
        }
        else if (TeamManageSubScene.Type.EquipManage == tmScene
               || TeamManageSubScene.Type.PlayerEquip == tmScene
               || TeamManageSubScene.Type.EquipUpgrade == tmScene
               || TeamManageSubScene.Type.TeamUniform == tmScene)
        {
            var equipScene = (sceneMgr.currentObject as EquipManageScene);
            if (null != equipScene) { equipScene.Refresh();}
        }
    }
}
