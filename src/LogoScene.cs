/*
 * Runs the logo sequence that opens the app. Start registers the scene and builds both the UI and
 * a step manager, and this MonoBehaviour's Update drives that manager every frame. Each logo step
 * reports its end through LogoSceneUI back to OnNextStep. Reaching End, either after the last step
 * or through goNextScene, shows the background and loads the login scene.
 */
using UnityEngine;

public class LogoScene : MonoBehaviour, IScene
{
    public LogoScene() { }

    public TStateManager<LogoSceneSeq> stepMgr { get; private set; }

    public LogoSceneUI sceneUI { get; private set; }

    void Awake()
    {
        AppConfig.Setting();
    }

    void Start()
    {
        Debug.Log(9);

        AppScene.Push(this);

        Initialize();
    }

    void Update()
    {
        if (stepMgr != null)
        {
            stepMgr.Update();
        }
    }

    void OnDestroy()
    {
        Destroy();
    }

    public bool OnBack()
    {
        return true;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    bool Initialize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameSetting.LoadSetting();

        sceneUI = MainUI.ActiveUI<LogoSceneUI>(UI.LogoScene, new UIResc("Login/LogoSceneUI"));
        if (sceneUI != null)
        {
            sceneUI.onNextStep = OnNextStep;

            System.Collections.Generic.List<AudioSource> soundList = new System.Collections.Generic.List<AudioSource>();
            // Every AudioSource under the UI root takes the saved effect volume, which
            // GameSetting.LoadSetting above must have read first.
            GameObjectUtil.FindChildInComponents<AudioSource>(sceneUI.transform, soundList);
            if (soundList != null && 0 < soundList.Count)
            {
                foreach (var sound in soundList)
                {
                    sound.volume = GameSetting.fVolume_EFFECT;
                }
            }
        }

        stepMgr = new TStateManager<LogoSceneSeq>();
        if (stepMgr != null)
        {
            stepMgr.Initialize();

            stepMgr.Add(LogoSceneSeq.FenreTo, sceneUI.uiFenretoLogo);
            stepMgr.Add(LogoSceneSeq.Google, sceneUI.uiGoogleLogo);
            
            // Starts at the first logo step; LogoSceneUI.Init chains it to the second, and the
            // second to End.
            stepMgr.ChangeState(LogoSceneSeq.Google, true);
        }

        return true;
    }

    void Destroy()
    {
        if (stepMgr != null)
        {
            stepMgr.Destroy();
        }

        if (sceneUI != null)
        {
            // MainUI.CleanUIs runs only when Initialize got a UI back.
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    /// <summary>
    /// The platform's own logo finished (GPListener): go on to the next scene.
    /// </summary>
    public void goNextScene()
    {
        // Jumps straight to End, skipping any logo step not yet shown.
        OnNextStep(LogoSceneSeq.End);
    }

    void OnNextEndScene()
    {
        WaitingUI.Active(true);
        AppScene.Load(SceneType.LoginScene, false);
    }

    void OnNextStep(LogoSceneSeq next)
    {
        // For End, the background is turned on and the waiting indicator shown while the login
        // scene loads.
        stepMgr.ChangeState(next, false);

        if (next == LogoSceneSeq.End)
        {
            sceneUI.goBackground.SetActive(true);
            OnNextEndScene();
        }
    }
}
