using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The app's scene flow: each SceneType is an engine scene of the same name, loaded through the
/// engine. The history stands on TSceneManager: Load changes to a scene (force reloads the one
/// already shown), Back returns to the last scene kept in the history. The scene's own object
/// registers itself with Push from its Start, and OnBack/OnMove are asked of it.
/// </summary>
public class AppScene
{
    /// <summary>
    /// One engine scene in the history. Entering it loads the engine scene unless the scene is the
    /// one already running (the first scene, or a scene that registers itself by Push).
    /// </summary>
    class Entry : TSceneManager<SceneType>.IScene
    {
        public SceneType type;
        public bool isRootScene { get; set; }
        public bool isBackScene { get; set; }

        public void Enter()
        {
            if (Singleton<AppScene>.Inst.pushing)
                return;
            SceneManager.LoadScene(type.ToString());
        }
        public void Execute() { }
        public void Exit() { }
    }

    TSceneManager<SceneType> sceneMgr = new TSceneManager<SceneType>();
    Dictionary<SceneType, int> subSceneTypes = new Dictionary<SceneType, int>();
    Action<SceneType, int> onChangeScene;
    bool pushing;

    /// 현재 씬 객체
    public IScene current { get; private set; }
    public int subSceneType { get; private set; }
    public int stackCount { get { return sceneMgr.stackCount; } }

    public AppScene()
    {
        foreach (SceneType type in Enum.GetValues(typeof(SceneType)))
        {
            if (SceneType.None == type)
                continue;
            // Logo, login and the main menu start a new history; the logo, login, team creation,
            // a match and the break screen are never returned to.
            Entry entry = new Entry();
            entry.type = type;
            entry.isRootScene = SceneType.LogoScene == type || SceneType.LoginScene == type || SceneType.MainMenuScene == type;
            entry.isBackScene = !(SceneType.LogoScene == type || SceneType.LoginScene == type || SceneType.TeamCreateScene == type
                                  || SceneType.GamePlayScene == type || SceneType.BreakScene == type);
            sceneMgr.Add(type, entry);
        }
    }

    public static IScene scene { get { return Singleton<AppScene>.Inst.current; } }
    public static SceneType sceneType { get { return Singleton<AppScene>.Inst.sceneMgr.currentScene; } }

    /// <summary>
    /// Called by a scene's own object when it starts. A scene the engine started by itself (the
    /// first one) is entered into the history here without loading it again.
    /// </summary>
    public static void Push(IScene scene)
    {
        AppScene app = Singleton<AppScene>.Inst;
        app.current = scene;

        SceneType type;
        if (null != scene && Enum.TryParse(scene.GetType().Name, out type) && type != app.sceneMgr.currentScene)
        {
            app.pushing = true;
            app.sceneMgr.Change(type, true);
            app.pushing = false;
            app.subSceneType = 0;
        }
        Debug.Log(string.Format("[SCENE] push {0}({1}), stack {2}", sceneType, app.subSceneType, app.stackCount));
    }

    public static bool Load(SceneType type, bool force)
    {
        return Load(type, 0, force);
    }

    /// <summary>
    /// Loads the engine scene of type, to open at subScene (the scene reads subSceneType when it
    /// starts). Loading the scene already shown does nothing unless forced.
    /// </summary>
    public static bool Load(SceneType type, int subScene = 0, bool force = false)
    {
        AppScene app = Singleton<AppScene>.Inst;
        SceneType prev = app.sceneMgr.currentScene;
        int prevSub = app.subSceneType;

        app.subSceneType = subScene;
        if (!app.sceneMgr.Change(type, force))
        {
            app.subSceneType = prevSub;
            return false;
        }
        app.subSceneTypes[prev] = prevSub;
        app.current = null;
        app.Notify();
        return true;
    }

    /// <summary>
    /// Returns to the last scene in the history, at the sub scene it was left on. With an empty
    /// history nothing happens, unless force is set: then the main menu is loaded.
    /// </summary>
    public static bool Back(bool force = false)
    {
        AppScene app = Singleton<AppScene>.Inst;
        if (!app.sceneMgr.Return())
        {
            return force && Load(SceneType.MainMenuScene, 0, true);
        }

        int sub;
        app.subSceneType = app.subSceneTypes.TryGetValue(sceneType, out sub) ? sub : 0;
        app.current = null;
        app.Notify();
        return true;
    }

    /// <summary>
    /// The current scene moved to another of its sub scenes.
    /// </summary>
    public static void Change(int subScene)
    {
        Singleton<AppScene>.Inst.ChangeSubSceneType(subScene);
        Singleton<AppScene>.Inst.Notify();
    }

    public void ChangeSubSceneType(int subScene)
    {
        subSceneType = subScene;
    }

    /// <summary>
    /// Registers a listener told of every scene or sub scene change; the same handler is kept once.
    /// </summary>
    public static void OnChangeScene(Action<SceneType, int> onChange)
    {
        AppScene app = Singleton<AppScene>.Inst;
        app.onChangeScene -= onChange;
        app.onChangeScene += onChange;
    }

    void Notify()
    {
        if (null != onChangeScene)
            onChangeScene(sceneMgr.currentScene, subSceneType);
    }
}
