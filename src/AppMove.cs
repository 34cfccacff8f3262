using System;
using UnityEngine;

/// <summary>
/// Moves to a screen given by its link code and sub code (as banners, missions and events name
/// them): AppMoveTBL tells the scene and its sub screen. A move inside the current scene is handed
/// to the scene's OnMove; any other loads the scene at that sub screen.
/// </summary>
public static class AppMove
{
    static bool Find(int code, int subCode, out SceneType scene, out int subScene)
    {
        scene = SceneType.None;
        subScene = 0;

        AppMoveData data = AppMoveTBL.GetData(code, subCode);
        if (null == data || !Enum.TryParse(data.sceneName, out scene))
            return false;

        subScene = data.subScene;
        return true;
    }

    public static bool Action(int code, int subCode)
    {
        SceneType scene;
        int subScene;
        if (!Find(code, subCode, out scene, out subScene))
        {
            Debug.LogWarningFormat("[MOVE] no screen for ({0}, {1})", code, subCode);
            return false;
        }

        if (scene == AppScene.sceneType && null != AppScene.scene)
            return AppScene.scene.OnMove(subScene);

        return AppScene.Load(scene, subScene);
    }

    /// <summary>
    /// Whether the link code and sub code lead to that scene and sub screen.
    /// </summary>
    public static bool IsEqualScene(int code, int subCode, SceneType scene, int subScene)
    {
        SceneType target;
        int targetSub;
        return Find(code, subCode, out target, out targetSub) && target == scene && targetSub == subScene;
    }
}
