/// <summary>
/// A login-scene state that also exposes its LoginSceneSeq state manager and its LoginScene.
/// </summary>
public interface ILoginState : IState
{
    TStateManager<LoginSceneSeq> stateMgr { get; }
    LoginScene sceneMgr { get; }
}
