/// <summary>
/// 클럽 직급: a member's rank, keyed like ClubAuthorityTBL's rows. A lower value is a higher rank:
/// a member may act on members whose level is greater than their own. None (0) is no rank, and
/// stands for "all" in the member filter. Sub_Master is the head coach and Member_95 the coach,
/// the names the rank menu compares with.
/// </summary>
public enum ClubMemberLevel
{
    None = 0,
    Manager = 1,        // 구단주
    HeadCoach = 2,      // 감독
    Coach = 3,          // 코치
    Athlete = 4,        // 선수
    Sub_Master = HeadCoach,
    Member_95 = Coach,
}

/// <summary>
/// ClubAuthorityTBL keys by name: None is the level of someone who holds no club rank.
/// </summary>
public static class ClubAuthorityDataIdx
{
    public const ClubMemberLevel None = ClubMemberLevel.None;
}

/// <summary>
/// Club notice marks. The values from ClubWeeklyMission up to MAX are the ones the login and
/// ClearNotiData walk through.
/// </summary>
public enum ClubNoticeType
{
    None = -1,
    ClubWeeklyMission = 0,
    MAX,
}

/// <summary>
/// 점령전 구장: the five fields of an occupation war by field ID (1..5); Max is the whole war.
/// </summary>
public enum ClubOccupyField
{
    Field_First = 1,
    Field_Second,
    Field_Third,
    Field_Fourth,
    Field_Fifth,
    Max,
}

/// <summary>
/// An achievement in progress, done and waiting for its reward, or done and rewarded.
/// </summary>
public enum AchievementState
{
    Progress = 0,
    Reward,
    Complete,
}

/// <summary>
/// The plain success/failure reply of the auction requests that have no codes of their own.
/// </summary>
public enum AUCTION : ushort
{
    AUCTION_SUCCESS = 0,
    AUCTION_FAIL,
}

/// <summary>
/// 경매 등록 기록 상태: on sale, sold, sale ended unsold, and won by the user.
/// </summary>
public enum AUCTION_STATE
{
    SELL = 0,
    SELL_E,
    WIN,
}

/// <summary>
/// Scout kinds as the server numbers them (1-based; the event lists index by kind - 1).
/// </summary>
public enum E_SCOUTKIND
{
    eSK_NORMAL = 1,
    eSK_LEAGUEPLAYER,
    eSK_LEAGUEMANAGER,
    eSK_FANTASY,
}

/// <summary>
/// How many scout kinds there are (the four of E_SCOUTKIND).
/// </summary>
public enum SCOUTER_KIND_TYPE
{
    SCOUTER_COUNT = 4,
}

/// <summary>
/// The byte that turns a scout kind's free dispatch event on.
/// </summary>
public enum SCOUTER_FREE_EVENT
{
    FREE_EVENT_DISABLE = 0,
    FREE_EVENT_ENABLE = 1,
}

/// <summary>
/// The byte that turns a scout kind's overall (hit) event on.
/// </summary>
public enum SCOUTER_HIT_EVENT
{
    HIT_DISABLE = 0,
    HIT_ENABLE = 1,
}

/// <summary>
/// Which roster a card sits in: the A roster, the B roster, or none.
/// </summary>
public enum ROSTER_TYPE
{
    AROSTER = 0,
    BROSTER,
    NONROSTER,
}

/// <summary>
/// How an item in a reply is counted: a basic item by count; any other kind is a period item
/// whose count is days.
/// </summary>
public enum ITEM_NEXT_TYPE : byte
{
    eITEM_BASIC = 0,
    eITEM_PERIOD,
}

/// <summary>
/// Seconds in a minute, an hour and a day.
/// </summary>
public static class TimeConst
{
    public const int SEC_MIN = 60;
    public const int SEC_HOUR = 60 * SEC_MIN;
    public const int SEC_DAY = 24 * SEC_HOUR;
}

/// <summary>
/// 추가 능력치: the stat a skill, equipment or difficulty adds to, as the tables number it
/// (0 is none and is not valid). B_ is batting, C_ running and fielding, P_ pitching; the AllStat
/// values add to every stat of their side.
/// </summary>
public enum AddStatType
{
    None = 0,
    B_Contact,
    B_Power,
    B_BattingEye,
    C_Speed,
    C_Defense,
    C_Throw,
    P_Control,
    P_Movement,
    P_Power,
    P_Speed,
    P_Stamina,
    P_Spirits,
    P_Recovery,
    B_AllStat,
    P_AllStat,
}

/// <summary>
/// A tag play at a base, as the match server relays it: none, started, waiting, tagged, cancelled.
/// </summary>
public enum BASE_TAG_TYPE : byte
{
    Base_Tag_None = 0,
    Base_Tag_Action_Start,
    Base_Tag_Wait,
    Base_Tag,
    Base_Tag_Cancel,
}

/// <summary>
/// The texture folders UtilityUI.GetTextureByType loads from.
/// </summary>
public enum ASSET_TYPE
{
    Texture_Icon = 0,
    Texture_Banner,
    Texture_Logo,
    Texture_Guide,
    Texture_StaffRoll,
    Texture_Emoticon,
}

/// <summary>
/// Turn versus reply codes the client tells apart.
/// </summary>
public static class ClientDefineFU
{
    /// <summary>
    /// Why joining a turn versus match failed.
    /// </summary>
    public enum TurnVersusJoinFailReason
    {
        NONE = 0,
        NOT_BEING_PERFORMED,
        FULL,
        OVERLAPPED,
        INVENTORY,
        HAVE_TO_INJURED_APP,
        INVENTORY_IS_DIFFERENT,
    }

    /// <summary>
    /// Which side a turn versus ready push is about.
    /// </summary>
    public enum TurnVersusPushReason
    {
        HOME_READY = 0,
        AWAY_READY,
    }
}

namespace Lib
{
    /// <summary>
    /// Versus match history codes of the match server: a match's result, and whether the opponent
    /// was matched at the user's grade, above it or below it.
    /// </summary>
    public static class LIB_BVS2_M11
    {
        public enum Result
        {
            WIN = 0,
            LOSE,
            DRAW,
        }

        public enum MatchType
        {
            NORMAL = 0,
            UPPER,
            LOWER,
        }
    }
}
