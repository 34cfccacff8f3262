/*
 * Defines the base class for each team management sub-scene and the manager that owns them. A
 * sub-scene reaches the root scene's UI, manager and protocol through its scene reference, and the
 * shared game managers through Singleton. Enter reports its type to AppScene, opens the
 * direct-charge event box and updates the bottom menu for that type. The manager registers one
 * object per type, except that the three player upgrade types share one PlayerUpgradeScene and the
 * four equipment types share one EquipManageScene, so entering any of them reuses the same
 * instance.
 */
using UnityEngine;
using System;

public class TeamManageSubScene : IState, TSceneManager<TeamManageSubScene.Type>.IScene
{
    public TeamManageSubScene(TeamManageScene root, Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public TeamManageScene scene { get; private set; }    
    public TeamManageSceneUI sceneUI { get { return scene.sceneUI; } }
    public TeamManageSceneManager sceneMgr { get { return scene.sceneMgr; }  }
    public TeamManageSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst;  } }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public Type sceneType { get; private set; }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[TeamManage] sub.scene.{0} enter!", sceneType.ToString()));
        // The enum's int value is passed here, so reordering Type changes this value and the
        // meaning of ints that TeamManageScene casts back to the enum.
        AppScene.Change((int)sceneType);

        DirectChargeEventBoxUI.Open(SceneType.TeamManageScene, (int)sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));
    }

    public virtual void Exit()
    { Debug.Log(string.Format("[TeamManage] sub.scene.{0} exit!", sceneType.ToString())); }

    public virtual void Execute()
    { }

    /// <summary>
    /// The default declines, so TeamManageSceneManager.OnBack falls through to Return().
    /// </summary>
    public virtual bool OnBack()
    { return false; }

    public virtual void Adjust()
    { }

    /// <summary>
    /// Order matters because values are exchanged as ints with AppScene and OnMove.
    /// </summary>
    public enum Type : int
    {
        Lobby, Roster_A, Roster_B, PlayerInven, PlayerTrade,
        PlayerUpgrade, PlayerEnchant, PlayerTraining,
        EquipManage, PlayerEquip, EquipUpgrade, TeamUniform,
    }
}


public class TeamManageSceneManager : TSceneManager<TeamManageSubScene.Type>
{
    public TeamManageScene scene { get; private set; }
    public TeamManageSceneUI sceneUI { get { return scene.sceneUI; } }

    public bool isLobby { get; private set; }

    public bool Initialize(TeamManageScene obj)
    {
        scene = obj;

        if(null == scene)
        {
            Debug.LogError("[TeamManage] scene object is not!");
            return false;
        }

        // Runs only after the null check, so a missing scene leaves nothing registered and returns
        // false.
        Initialize();

        // Shared instances: every type added with one of these two objects is handled by the same
        // object.
        TeamManageSubScene cSwitchScene_Upgrade = new PlayerUpgradeScene(scene, false, false);
        TeamManageSubScene cSwitchScene_Equip = new EquipManageScene(scene, false, false);

        // Only the lobby is created as a root scene; all types here except the shared upgrade and
        // equipment groups are marked as back scenes.
        Add(TeamManageSubScene.Type.Lobby, new TeamManageLobbyScene(scene, true, true));
        Add(TeamManageSubScene.Type.Roster_A, new TeamManageRosterScene(scene, TeamManageSubScene.Type.Roster_A, false, true));
        Add(TeamManageSubScene.Type.Roster_B, new TeamManageRosterScene(scene, TeamManageSubScene.Type.Roster_B, false, true));
        Add(TeamManageSubScene.Type.PlayerInven, new PlayerInvenScene(scene, false, true));
        Add(TeamManageSubScene.Type.PlayerTrade, new PlayerTradeScene(scene, false, true));

        Add(TeamManageSubScene.Type.PlayerUpgrade, cSwitchScene_Upgrade);
        Add(TeamManageSubScene.Type.PlayerEnchant, cSwitchScene_Upgrade);
        Add(TeamManageSubScene.Type.PlayerTraining, cSwitchScene_Upgrade);
        Add(TeamManageSubScene.Type.EquipManage, cSwitchScene_Equip);
        Add(TeamManageSubScene.Type.PlayerEquip, cSwitchScene_Equip);
        Add(TeamManageSubScene.Type.EquipUpgrade, cSwitchScene_Equip);
        Add(TeamManageSubScene.Type.TeamUniform, cSwitchScene_Equip);

        return true;
    }

    new public void Destroy()
    {
        // Guarded by scene, so a second call does nothing and the base cleanup runs only once.
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        TeamManageSubScene tmBase = (currentObject as TeamManageSubScene);
        // The current sub-scene handles back first; if it declines or is not a TeamManageSubScene,
        // the manager's own Return() decides the result.
        if ((null != tmBase) && (tmBase.OnBack())) { return true; }
        return Return();
    }

    /// <summary>
    /// Only stores the flag; nothing in this class reads isLobby.
    /// </summary>
    public void SetActiveRobby(bool isActive)
    { isLobby = isActive; }
}
