/// <summary>
/// Notice-mark categories: NoticeMarkType picks the Main or Club mark, and NoticeType lists notices
/// from Auction at 0 to ClubInvite at 26, with Max at 27 as their count and None at -1 outside it.
/// INoticeMark exposes which mark type an object uses.
/// </summary>
public enum NoticeMarkType
{
    Main,
    Club,
}

public enum NoticeType
{
    None = -1,

    Auction = 0,
    DailyMission,
    Achievement,
    Friend,
    Mail,
    NewDailyMission,
    Inventory,
    Enchant,
    Collection,
    HallofFame,
    TeamEquip,
    Attendance,
    Piece,
    DailyMissionRecv,
    AchievementRecv,
    CollectionRecv,
    NewDailyAttend,
    Training,
    TurnVersus,
    Tutorial,
    Shop,
    Roulette,
    ItemExchange,
    MissionPackage,
    ClubAttendance,
    ClubDailyMission,
    ClubInvite,

    Max
}
public interface INoticeMark
{
    NoticeMarkType markType { get; }
}
