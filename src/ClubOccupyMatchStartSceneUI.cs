/*
 * Match-start screen with two panels, a main part and a bottom part, each loaded from its own
 * resource path into the slot for its UIType when Apply runs.
 */
using UnityEngine;

public class ClubOccupyMatchStartSceneUI : UIManager
{
    private ClubOccupyMatchStartMainUI mainUI;
    private ClubOccupyMatchStartBotUI botUI;

    public enum UIType
    {
        MatchStartMain,
        MatchStartBot,

        Max,
    }

    public override void Init()
    {
        // Two slots, one per panel, are allocated before base.Init.
        NewBases((int)UIType.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Each panel is applied only if it was activated; a failed activation is logged by
        // ActiveSceneUI and skipped here.
        mainUI = ActiveSceneUI<ClubOccupyMatchStartMainUI>(UIType.MatchStartMain);
        if(mainUI != null)
        {
            mainUI.Apply();
        }

        botUI = ActiveSceneUI<ClubOccupyMatchStartBotUI>(UIType.MatchStartBot);
        if (botUI != null)
        {
            botUI.Apply();
        }
    }

    public T ActiveSceneUI<T>(UIType type) where T : UIBase
    {
        UIResc resc = this.GetResc(type);
        T obj = this.Active<T>((int)type, resc, null, false);
        if (obj == null)
            Debug.LogErrorFormat("[CLUB] UI Active is failed! ( {0}, {1} )", type.ToString()
                , typeof(T).ToString());

        return obj;
    }

    public T InactiveSceneUI<T>(UIType type) where T : UIBase
    {
        return this.Inactive<T>((int)type);
    }

    /// <summary>
    /// Maps each panel to its prefab path; Max or any other value returns a default UIResc.
    /// </summary>
    UIResc GetResc(UIType type)
    {
        switch (type)
        {
            case UIType.MatchStartMain: return new UIResc("Club/Occupy/Match/ClubOccupyMatchStartMainUI");
            case UIType.MatchStartBot: return new UIResc("Club/Occupy/Match/ClubOccupyMatchStartBotUI");
        }

        return default(UIResc);
    }
}
