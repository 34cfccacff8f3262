/*
 * Hosts the options scene as a Unity component. Start registers the scene with AppScene and
 * builds, in order, the sub-scene manager, the scene UI and the protocol. It then enters the
 * sub-scene stored in AppScene's subSceneType. The UI's SceneChangeAction is routed to
 * StateChange, so sub-scene changes raised by the UI and by outside callers both go through
 * OptionSceneManager.Change. OnDestroy releases the protocol and the manager and cleans up MainUI.
 */
using System;
using UnityEngine;


public class OptionScene : MonoBehaviour, IScene
{
    public OptionSceneUI sceneUI { get; private set; }
    public OptionSceneProtocol sceneProtocol { get; private set; }
    public OptionSceneManager sceneMgr { get; private set; }

    //--------------------------------------------------------------------------------------------------------------------
    // 생명 주기.
    //--------------------------------------------------------------------------------------------------------------------
    private void Start()
    {
        AppScene.Push(this);
        Initialize();
    }


    private void OnDestroy()
    {
        // Each part is released only if it exists, so destroying the scene before Initialize has
        // finished does not hit a null reference.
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


    bool Initialize()
    {
        sceneMgr = new OptionSceneManager();
        if (sceneMgr.Initialize(this) == false)
        {
        }

        Singleton<TutorialManager>.Inst.init();


        //------------------
        // Init
        //------------------
        sceneUI = MainUI.ActiveUI<OptionSceneUI>(UI.OptionScene, new UIResc("Option/OptionSceneUI"));
        sceneUI.SceneChangeAction = StateChange;

        sceneProtocol = new OptionSceneProtocol();
        if (sceneProtocol.Initialize(this) == false)
        {
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(991030));
        MainTopUI.Active(true);
        // Runs only after sceneUI and sceneProtocol are set, because sub-scenes reach both through
        // this scene; OptionEnvironment.Enter, for one, calls sceneUI.ActiveUI.
        StateChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        sceneUI.OnChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
        sceneProtocol.OnSend_R_TUTORIAL_USER_INFO();
        WaitingUI.Active(false);
        return true;
    }

    //--------------------------------------------------------------------------------------------------------------------
    // 콜백 함수.
    //--------------------------------------------------------------------------------------------------------------------
    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    //--------------------------------------------------------------------------------------------------------------------
    // IScene 인터페이스 구현
    //
    // Option 씬의 상태 변환.
    // 하위 씬 목록에 대한 정보를 외부에서 즉시 변경하고 싶을 때 사용한다.
    //
    // 예)
    // 옵션 씬의 AAA 서브 씬 상태로 변경할 때 사용
    //--------------------------------------------------------------------------------------------------------------------
    public void StateChange(OptionSubScene.Type type)
    {
        sceneMgr.Change(type, true);
    }

    //--------------------------------------------------------------------------------------------------------------------
    // IScene 인터페이스 구현
    //
    // UI 상태 데이터 갱신.
    //--------------------------------------------------------------------------------------------------------------------
    public void Refresh()
    {
        sceneUI.Refresh();
    }
}
