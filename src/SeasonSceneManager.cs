/*
 * Sub-scene state machine of the season screen, built on TStateManager and keyed by
 * SeasonSubScene.Type. Initialize takes the owning scene, runs the base setup and registers one
 * state object for each handled type. No state is registered for MatchStart or HRDerbyStart.
 * Destroy runs the base teardown and then forgets the scene.
 */
using UnityEngine;

public class SeasonSceneManager :  TStateManager<SeasonSubScene.Type>
{
    private SeasonScene scene { get; set; }
    private SeasonSceneUI sceneUI { get { return scene.sceneUI; } }
    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public bool Initialize(IScene obj)
    {
        // Any IScene other than SeasonScene fails the cast. The error is logged and false returned
        // before any state is registered.
        scene = obj as SeasonScene;
        if (null == scene) 
        {
            Debug.LogError("[SEASON] scene object is not!");
            return false;
        }

        // The base setup runs before any Add call.
        Initialize();

        // Each state gets the scene, so it can reach the UI, the protocol and this manager.
        Add(SeasonSubScene.Type.SeasonCreate, new SeasonCreateScene(scene));
        Add(SeasonSubScene.Type.SeasonFinish, new SeasonFinishScene(scene));
        Add(SeasonSubScene.Type.SeasonResult, new SeasonResultScene(scene));
        Add(SeasonSubScene.Type.SeasonMain, new SeasonMainScene(scene));
        Add(SeasonSubScene.Type.SeasonLoad, new SeasonLoadScene(scene));
        Add(SeasonSubScene.Type.SeriesFinish, new SeriesFinishScene(scene));

        Add(SeasonSubScene.Type.MatchSimul, new SeasonMatchSimulScene(scene));
        Add(SeasonSubScene.Type.MatchFinish, new SeasonMatchFinishScene(scene));
        Add(SeasonSubScene.Type.MatchResult, new SeasonMatchResultScene(scene));

        Add(SeasonSubScene.Type.HRDerbySimul, new SeasonHRDerbySimulScene(scene));
        Add(SeasonSubScene.Type.HRDerbyFinish, new SeasonHRDerbyFinishScene(scene));
        Add(SeasonSubScene.Type.HRDerbyResult, new SeasonHRDerbyResultScene(scene));

        Add(SeasonSubScene.Type.AllStarGame, new SeasonAllStarGameScene(scene));

        return true;
    }

    public void Destroy()
    {
        // Clearing scene makes a second call a no-op. A call after a failed Initialize does
        // nothing either.
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }
}
