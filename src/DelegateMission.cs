/// <summary>
/// Kinds of daily mission (MissionDailyTBL's mission type) that the client treats apart.
/// </summary>
public static class DelegateMission
{
    public enum eMissionType
    {
        /// The mission that fills the experience box to its limit.
        EXP_BOX_MAX_COUNT = 1,
    }
}
