/// <summary>
/// The club screen the club manager is on; ClubScene shows the sub scene of the same name.
/// </summary>
public enum ClubSceneState
{
    Main,
    Search,
    OccupyMain,
    OccupyField,
    OccupyMatchStart,
    OccupySimul,
    OccupyMatchResult,
}
