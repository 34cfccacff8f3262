/// <summary>
/// Keeps one MissionSubScene per Type for the mission scene. Initialize stores the scene and
/// returns false if it is null; otherwise it registers Lobby as the root scene and the others as
/// back scenes. OnBack lets the current sub-scene handle back before falling back to Return.
/// Destroy only runs once a scene is set.
/// </summary>
public class MissionSceneManager : TSceneManager<MissionSubScene.Type>
{
    public MissionScene scene { get; set; }
    public MissionSceneUI sceneUI { get { return scene.sceneUI; } }

    public bool Initialize(MissionScene obj)
    {
        scene = obj;
        if (null == scene)
            return false;

        Initialize();
        Add(MissionSubScene.Type.Lobby, new MissionLobby(scene, true, true));
        Add(MissionSubScene.Type.Mission, new DailyMission(scene, false, true));
        Add(MissionSubScene.Type.Achievement, new Achievement(scene, false, true));
        Add(MissionSubScene.Type.Collection, new Collection(scene, false, true));
        Add(MissionSubScene.Type.HallofFame, new HallofFame(scene, false, true));
        Add(MissionSubScene.Type.ClubMission, new ClubMission(scene, false, true));

        return true;
    }

    public void Destroy()
    {
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        MissionSubScene subScene = currentObject as MissionSubScene;
        if (subScene != null && subScene.OnBack())
            return true;
        return Return();
    }
}
