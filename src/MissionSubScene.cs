/// <summary>
/// Base class for mission sub-scenes. It holds the owning scene, its Type and the root and back
/// flags, and reaches the UI and protocol through that scene. Enter records the type with AppScene
/// and opens the direct-charge event box for it. Unless overridden, Exit and Execute do nothing and
/// OnBack returns false.
/// </summary>
public class MissionSubScene : IState, TSceneManager<MissionSubScene.Type>.IScene
{
    public enum Type
    {
        Lobby,
        Mission,
        Achievement,
        Collection,
        HallofFame,
        ClubMission,
        Max
    }

    public MissionScene scene { get; private set; } 
    public MissionSceneUI sceneUI { get { return scene.sceneUI; } }
    public MissionSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public MissionSubScene(MissionScene root, Type eType, bool bRootScene, bool bBackScene)
    {
        this.scene = root;
        this.sceneType = eType;
        this.isRootScene = bRootScene;
        this.isBackScene = bBackScene;
    }
    public virtual void Enter()
    {
        AppScene.Change((int)sceneType);
        DirectChargeEventBoxUI.Open(SceneType.MissionScene, (int)sceneType);
    }

    public virtual void Exit() { }
    public virtual void Execute() { }
    public virtual bool OnBack() { return false; }
}
