/*
 * Base class for the login sequence states, holding the state manager and the LoginScene through
 * which every subclass reaches its UI and protocol. Enter and Exit log the current sequence value,
 * and Execute does nothing, so subclasses override only the hooks they need. ChangeState is the
 * path subclasses use to move the TStateManager to another LoginSceneSeq.
 */
using Net;
using Manage;
using UnityEngine;

/// <summary>
/// 로그인 시퀀스 State
/// </summary>
public class LoginState : ILoginState
{
    /// <summary>
    /// Static, so one value is shared by all states; LoginSceneUI writes it when a login button is
    /// used.
    /// </summary>
    public static int platformType;

    //-------------------------------------------------
    /// <summary>
    /// 생성자.
    /// </summary>
    public LoginState(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
    {
        stateMgr = stateManager;
        sceneMgr = sceneManager;
    }

    public TStateManager<LoginSceneSeq> stateMgr { get; private set; }

    public LoginScene sceneMgr { get; private set; }

    //-------------------------------------------------
    protected LoginSceneUI sceneUI { get { return sceneMgr.sceneUI; } }

    /// <summary>
    /// Both helpers read through sceneMgr on each access, so they follow the scene's current UI and
    /// protocol objects.
    /// </summary>
    protected LoginSceneProtocol protocol { get { return sceneMgr.sceneProtocol; } }

    //-------------------------------------------------
    /// <summary>
    /// 상태 진입 메서드.
    /// </summary>
    public virtual void Enter()
    {
        Debug.Log(">>> LoginState :: Enter >>> LoginSceneSeq : " + stateMgr.currentState);
    }

    /// <summary>
    /// 상태 실행중 메서드.
    /// </summary>
    public virtual void Execute()
    {

    }

    /// <summary>
    /// 상태 이탈 메서드.
    /// </summary>
    public virtual void Exit()
    {
        Debug.Log(">>> LoginState :: Exit >>> LoginSceneSeq : " + stateMgr.currentState);
    }

    //-------------------------------------------------
    /// <summary>
    /// 상태 전이.
    /// </summary>
    protected bool ChangeState(LoginSceneSeq eState, bool forced = false)
    {
        // Returns false without acting when no manager is set; otherwise returns the manager's own
        // result, with forced passed on unchanged.
        return (null != stateMgr) && stateMgr.ChangeState(eState, forced);
    }
}
