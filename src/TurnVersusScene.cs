/*
 * Unity entry component for the turn-versus scene. On Start it registers itself with AppScene,
 * then creates the protocol handler, the sub-scene manager and the scene UI, in that order, since
 * the protocol and the sub-scenes reach one another through this object. Update calls and back
 * presses are forwarded to the manager, and OnDestroy tears all three down. OnMatchStart leaves
 * for the gameplay scene.
 */
using System;
using UnityEngine;

public class TurnVersusScene : MonoBehaviour, IScene
{
    public TurnVersusSceneProtocol sceneProtocol { get; private set; }
    public TurnVersusSceneUI sceneUI { get; private set; }
    public TurnVersusSceneManager sceneMgr { get; private set; }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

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
        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    bool Initialize()
    {
        // Keeps the device screen awake while this scene is active.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        sceneProtocol = new TurnVersusSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneMgr = new TurnVersusSceneManager();
        sceneMgr.Initialize(this);

        sceneUI = MainUI.ActiveUI<TurnVersusSceneUI>(UI.TurnVersusScene, new UIResc("TurnVersus/TurnVersusSceneUI"));

        // Sets the game's maximum inning count from the extension-inning entry of the turn-versus
        // table.
        Config.OnGameMaxInning( TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.ExtentionInningCount));

        // User info is requested before the first sub-scene opens; a successful answer refreshes
        // the Main sub-scene.
        sceneProtocol.OnSend_R_TURNVERSUS_USER_INFO();
        MainTopUI.Active(true, -1);
        sceneMgr.Change((TurnVersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);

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

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public void StateChange(TurnVersusSubScene.Type type)
    {
        sceneMgr.Change(type);
    }

    public void OnMatchStart()
    {
        // Stores Main as the sub-scene type, so Initialize opens Main when this scene loads again.
        Singleton<AppScene>.Inst.ChangeSubSceneType((int)TurnVersusSubScene.Type.Main);

        GameData.OnMatchMode(Match.GameMode.TurnVersus);
        AppScene.Load(SceneType.GamePlayScene, false);
        AppSound.StopBGMSound();
    }
}
