/*
 * Holds the three home run sub-screen UIs in indexed slots, one per UI enum value, and opens or
 * removes each one by loading its prefab path through UIManager. Each Active method returns the
 * screen, and logs an error when that screen is null. Each Inactive method removes its screen and
 * returns null.
 */
using UnityEngine;

/// <summary>
/// (내부씬) 홈런관련 UI Main,Start,Result
/// </summary>
public class HomerunSceneUI : UIManager
{
    /// <summary>
    /// Max is not a screen; its value of 3 sizes the slots in Init, so any new screen must be added
    /// before Max.
    /// </summary>
    public enum UI { HomerunMain, HomerunStart, HomerunResult, Max, }

    public override void Init()
    {
        // The slots are created before base.Init runs.
        NewBases((int)UI.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public HomerunMainSceneUI ActiveHomerunMainUI()
    {
        var ui = Active<HomerunMainSceneUI>((int)HomerunSceneUI.UI.HomerunMain, new UIResc("Homerun/HomerunMainSceneUI"));
        if (ui == null)
            Debug.LogErrorFormat("[HOMERUN] mainUI active is failed!");
        return ui;
    }

    public HomerunMainSceneUI InactiveHomerunMainUI()
    {
        Remove((int)HomerunSceneUI.UI.HomerunMain);
        // Returning null lets a caller clear its stored reference in the same assignment.
        return null;
    }

    public HomerunStartSceneUI ActiveHomerunStartUI()
    {
        var ui = Active<HomerunStartSceneUI>((int)HomerunSceneUI.UI.HomerunStart, new UIResc("Homerun/HomerunStartSceneUI"));
        if (ui == null)
            Debug.LogErrorFormat("[HOMERUN] startUI active is failed!");
        return ui;
    }

    public HomerunStartSceneUI InactiveHomerunStartUI()
    {
        Remove((int)HomerunSceneUI.UI.HomerunStart);
        return null;
    }

    public HomerunResultSceneUI ActiveHomerunResultUI()
    {
        var ui = Active<HomerunResultSceneUI>((int)HomerunSceneUI.UI.HomerunResult, new UIResc("Homerun/HomerunResultSceneUI"));
        if (ui == null)
            Debug.LogErrorFormat("[HOMERUN] resultUI active is failed!");
        return ui;
    }

    public HomerunResultSceneUI InactiveHomerunResultUI()
    {
        Remove((int)HomerunSceneUI.UI.HomerunResult);
        return null;
    }
}
