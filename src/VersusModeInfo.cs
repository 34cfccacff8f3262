/// <summary>
/// Describes a versus match for the shared game-mode display. It reports the Versus mode and picks
/// a mode label from the versus mode type. It formats each side's value, which MakeModeInfo fills
/// with the two teams' current ranking points.
/// </summary>
public class VersusModeInfo : Match.GameModeInfo
{
    public Versus.eModeType modeType;

    public override Match.GameMode GetGameMode()
    {
        return Match.GameMode.Versus;
    }

    public override string GetModeString()
    {
        string str = string.Empty;

        // Action and Simulation share one label, Friendly has its own, and any other value uses a
        // fallback string.
        switch (modeType)
        {
            case Versus.eModeType.Action:
            case Versus.eModeType.Simulation:
                str = Manage.Utility.GetString(910075);
                break;
            case Versus.eModeType.Friendly:
                str = Manage.Utility.GetString(910076);
                break;
            default:
                str = Manage.Utility.GetString(910053);
                break;
        }

        return str;
    }

    public override string GetValueString(bool isAway)
    {
        return Manage.Utility.GetStringFormat(910090, isAway ? awayValue : homeValue);
    }

    #region METHOD
    /// <summary>
    /// Takes the mode from curModeType and each side's value from its team's nowRankingPoint. Both
    /// teams and their userInfo must already be set in the match data.
    /// </summary>
    public static VersusModeInfo MakeModeInfo(VersusManager versusMgr)
    {
        var info = new VersusModeInfo();
        info.modeType = versusMgr.curModeType;
        info.awayValue = versusMgr.matchDataMgr.teamMgr.awayTeam.userInfo.nowRankingPoint;
        info.homeValue = versusMgr.matchDataMgr.teamMgr.homeTeam.userInfo.nowRankingPoint;

        return info;
    }
    #endregion
}
