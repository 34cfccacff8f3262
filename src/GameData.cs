/*
 * Holds the match mode in effect and the Match.DataManager that goes with it. OnMatchMode is the
 * only code that changes either property, so other code reads both as a pair after that call.
 */
using UnityEngine;

using Match;

public static class GameData
{
    public static GameMode matchMode { get; private set; }
    public static DataManager matchDataMgr { get; private set; }

    /// <summary>
    /// GameMode가 변할 때 호출 필요
    /// </summary>
    public static void OnMatchMode(GameMode gMode)
    {
        Debug.LogFormat("[GAME MODE] Match.GameMode change! ({0} > {1})", matchMode, gMode);
        matchMode = gMode;

        // A mode with no case here leaves matchDataMgr at its previous value. Editor clears it, so
        // switching to Editor always logs the error below.
        switch (matchMode)
        {
            case GameMode.Season:       matchDataMgr = SeasonManager    .Inst.matchDataMgr; break;
            case GameMode.Versus:       matchDataMgr = VersusManager    .Inst.matchDataMgr; break;
            case GameMode.TurnVersus:   matchDataMgr = TurnVersusManager.Inst.matchDataMgr; break;
            case GameMode.Tutorial:     matchDataMgr = TutorialManager  .Inst.matchDataMgr; break;
            case GameMode.HomerunMode:  matchDataMgr = HomerunManager.Inst.matchDataMgr;    break;
            case GameMode.Editor:       matchDataMgr = null;                                break;
        }

        if (matchDataMgr == null)
            Debug.LogErrorFormat("[GAME MODE] Match.DataManager({0}) is null pointer.", matchMode);
    }
}
