/*
 * Root of the mail box scene. It owns the scene manager, the main UI and the protocol object that
 * the sub scenes reach through their root. Start registers it with AppScene and then builds the
 * parts in order. Entering the first sub scene comes last, using the sub scene type stored on
 * AppScene. OnDestroy releases the protocol and the manager and cleans up the main UIs.
 */
using UnityEngine;
using Manage;

public class MailBoxScene : MonoBehaviour, IScene
{
    public MailBoxSceneUI sceneUI { get; private set; }
    public MailBoxSceneProtocol sceneProtocol { get; private set; }
    public MailBoxSceneManager sceneMgr { get; private set; }

    private void Start()
    {
        AppScene.Push(this);

        this.Initialize();
    }

    private void OnDestroy()
    {
        if(null != this.sceneProtocol)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if(null != this.sceneMgr)
        {
            this.sceneMgr.Destroy();
            this.sceneMgr = null;
        }

        if(null != this.sceneUI)
        {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    private bool Initialize()
    {
        this.sceneMgr = new MailBoxSceneManager();
        // The result is not checked. Setup goes on even if the manager reports failure.
        if(false == this.sceneMgr.Initialize(this))
        {
        }

        this.sceneUI = MainUI.ActiveUI<MailBoxSceneUI>(UI.MailBoxScene, new UIResc("MailBox/MailBoxSceneUI"));
        // UI tab changes call StateChange with force left at true, so they always reach the
        // manager.
        this.sceneUI.stateChangeAction = this.StateChange;

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981009));
        MainTopUI.Active(true);
        // The protocol is created before the first state change, because entering a sub scene can
        // send requests through it straight away.
        this.sceneProtocol = new MailBoxSceneProtocol();
        this.sceneProtocol.Initialize(this);

        StateChange((MailBoxSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
        return (true);
    }

    public bool OnBack()
    {
        return(false);
    }

    public bool OnMove(int subScene)
    {
        if(null == sceneMgr)
        {
            return(false);
        }

        sceneMgr.ChangeState((MailBoxSubScene.Type)subScene, false);
        return(true);
    }

    public void StateChange(MailBoxSubScene.Type type, bool force = true)
    { 
        // Only a non-forced call with the current type is skipped. A forced call re-enters the
        // same state.
        if( false == force && this.sceneMgr.currentState == type )
        {
            return;
        }
        sceneMgr.ChangeState(type, true);
    }
}
