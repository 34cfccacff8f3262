/// <summary>
/// Team counts that size the team tables: TeamListTBL takes team ids below TEAM_GROUP_NUM.
/// </summary>
public static class RosterConst
{
    public const int TEAM_GROUP_NUM = 36;
}
