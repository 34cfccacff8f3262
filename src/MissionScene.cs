/*
 * Owns the mission scene as a Unity component. Start pushes it onto the AppScene stack, and
 * Initialize creates the sub-scene manager, the scene UI and the protocol, loads the mission lists
 * and enters the sub-scene saved in AppScene. Sub-scenes reach the UI and protocol through this
 * object's properties. OnDestroy tears down the protocol, the manager and the UI, in that order.
 */
using UnityEngine;
using System;

public class MissionScene : MonoBehaviour, IScene
{
    public MissionSceneUI sceneUI { get; private set; }
    public MissionSceneProtocol sceneProtocol { get; private set; }
    public MissionSceneManager sceneMgr { get; private set; }

    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    private void OnDestroy()
    {
        if (this.sceneProtocol != null)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if (this.sceneMgr != null)
        {
            this.sceneMgr.Destroy();
            this.sceneMgr = null;
        }

        if (this.sceneUI != null)
        {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    private bool Initialize()
    {
        sceneMgr = new MissionSceneManager();
        if (!sceneMgr.Initialize(this)) { }

        // The UI is created after the manager, which registers the sub-scenes, and before any
        // sub-scene enters, since each one reads sceneUI.
        sceneUI = MainUI.ActiveUI<MissionSceneUI>(UI.MissionScene, new UIResc("Mission/MissionSceneUI"));
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951000), null);		
		MainTopUI.Active();

        sceneProtocol = new MissionSceneProtocol();
        sceneProtocol.Initialize(this);

        // The achievements, daily missions and Hall of Fame types of the tables, whose progress the
        // info replies then apply; built before the first sub-scene enters, as the achievement and
        // Hall of Fame screens list them.
        Singleton<AchievementManager>.Inst.InitAchievementList();
        Singleton<MissionDailyManager>.Inst.InitMissionDaily();
        HallofFameManager.Inst.InitList();
        // Enters the sub-scene type saved in AppScene.
        sceneMgr.Change((MissionSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);
        HallofFameManager.Inst.Clear();
        return true;
    }

    /// <summary>
    /// First lets the manager handle back. If it does not, and this is the only scene on the
    /// AppScene stack with an empty manager stack, back from any sub-scene other than the lobby
    /// goes to the lobby.
    /// </summary>
    public bool OnBack()
    {
        if (sceneMgr.OnBack())
            return true;

        if (Singleton<AppScene>.Inst.stackCount <= 1 && sceneMgr.stackCount <= 0)
        {
            if (sceneMgr.currentScene != MissionSubScene.Type.Lobby)
            {
                sceneMgr.Change(MissionSubScene.Type.Lobby);
                return true;
            }
        }
        return false;
    }

    public bool OnMove(int subScene)
    {
        // Moves requested before Initialize has created the manager are refused.
        if (sceneMgr == null)
            return false;
        
        sceneMgr.Change((MissionSubScene.Type)subScene, false);
        return true;
        
    }

    public void StateChange(MissionSubScene.Type type)
    {
        sceneMgr.Change(type);        
    }

    
}
