/*
 * Entry component for the player recruit scene. On Start it pushes itself onto the AppScene stack
 * and builds the protocol handler, the sub-scene manager and the main UI. It then switches to the
 * sub-scene type that AppScene last recorded. Every frame Update forwards to the manager, and
 * OnBack asks the manager first before falling back to the lobby. OnDestroy releases the protocol,
 * the manager and the UI, and clears the MainUI windows.
 */
using UnityEngine;

//===================================================================
// <summary>
// PlayerRecruitScene
// </summary>
//===================================================================
public class PlayerRecruitScene : MonoBehaviour, IScene
{
    #region -SingleTop (external)


    /// <summary>
    /// 씬 메인 창
    /// </summary>
    public PlayerRecruitSceneUI sceneUI { get; private set; }

    /// <summary>
    /// 씬 매니저
    /// </summary>
    public PlayerRecruitSceneManager sceneMgr { get; private set; }


    /// <summary>
    /// 프로토콜 매니저
    /// </summary>
    public PlayerRecruitSceneProtocol sceneProtocol { get; private set; }


    /// <summary>
    /// 현재 보고 있는 씬
    /// </summary>
    public PlayerRecruitSubScene.Type currType { get; private set; }

    #endregion

    #region -Unity (internal)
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
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    public bool OnBack()
    {
        // The active sub-scene, or else the manager's own back history, gets the first chance to
        // handle the back press.
        if (sceneMgr.OnBack())
            return true;

        // 최상위 씬이면 강제로 타입을 변경 시켜준다.
        if (Singleton<AppScene>.Inst.stackCount <= 1 && sceneMgr.stackCount <= 0 && sceneMgr.currentScene != PlayerRecruitSubScene.Type.Lobby)
        {
            sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);
            return true;
        }

        return false;
    }

    #endregion

    #region -External Methodes

    public bool OnMove(int subScene)
    {
        if (sceneMgr == null)
            return false;

        // The int is cast directly to the sub-scene enum, so 2 selects Scout.
        sceneMgr.Change((PlayerRecruitSubScene.Type)subScene);
        return true;
    }

    #endregion

    #region -Internal Methodes
    bool Initialize()
    {
        // Protocol and manager are created before the UI, and a failed Initialize does not stop
        // startup.
        sceneProtocol = new PlayerRecruitSceneProtocol();
        if (!sceneProtocol.Initialize(this))
        {

        }

        sceneMgr = new PlayerRecruitSceneManager();
        if (!sceneMgr.Initialize(this))
        {

        }

        sceneUI = MainUI.ActiveUI<PlayerRecruitSceneUI>(UI.PlayerRecruitScene, new UIResc("PlayerRecruit/PlayerRecruitSceneUI"), true, false);
        if (null == sceneUI)
        {

        }
        
        // Each sub-scene's Enter records its type through AppScene.Change, so re-entering the
        // scene restores the last sub-scene shown.
        currType = (PlayerRecruitSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
        
        OnChange(currType, true);
        MainTopUI.Active(true);

        return true;
    }

    void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
    
        if (null != sceneUI)
        {
            // MainUI.CleanUIs runs only when a scene UI was obtained.
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }
    #endregion
    #region -States

    /// <summary>
    /// 씬 체인지
    /// </summary>
    /// <param name="type"></param>
    /// <param name="bForce"></param>
    public void OnChange(PlayerRecruitSubScene.Type type, bool bForce = false)
    {
        sceneMgr.Change(type, bForce);
    }
    #endregion
}
