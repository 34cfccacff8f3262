/*
 * Defines team deck grades, grouping and filter kinds, and a terms contract of int fields with
 * year and team joker flags.
 */
namespace TeamDeck
{
    /// <summary>
    /// Lower values are higher grades: SS is 1 and C is 5, between None at 0 and Null at 6.
    /// </summary>
    public enum Grade : int
    {
        None = 0,
        SS = 1,
        S = 2,
        A = 3,
        B = 4,
        C = 5,
        Null = 6,
    }

    public enum GroupType : int
    {
        None = 0,
        Year = 1,
        Team = 2,
        PlayerKind = 3,
        Enchant = 4,
        /// <summary>
        /// AI is 99, apart from the run 0-4.
        /// </summary>
        AI = 99,
    }

    public interface ITermsInfo
    {
        int team { get; }
        int kind { get; }
        int year { get; }
        int enchant { get; }
        int position { get; }
        int foreigner { get; }
        bool isYearJoker { get; }
        bool isTeamJoker { get; }
    }

    public enum eFilterType : int
    {
        eTeam = 0,
        eYear = 1,
        eGrade = 2,
    }
}
