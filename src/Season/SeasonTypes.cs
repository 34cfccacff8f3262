/*
 * Defines season values: MVP point kinds and award kinds, each ending in a count, and a config
 * contract for team, league and rank limits. Season.Auto adds the auto-play control contract and
 * its steps. A constant ties the mission kind to the series it ends with.
 */
namespace Season
{
    public enum GameMvpPointType : int
    {
        None = 0,
        Win = 1,
        Save = 2,
        Hold = 3,
        Out = 4,
        SO = 5,
        Hit = 6,
        _2B = 7,
        _3B = 8,
        HR = 9,
        RBI = 10,
        SB = 11,
        /// <summary>
        /// Max is 12, the count of None through SB.
        /// </summary>
        Max = 12,
    }

    public interface IConfig
    {
        int maxTeamCount { get; }
        int maxLeagueCount { get; }
        int maxRankCount { get; }
        int maxRankGroup { get; }
        bool isDivisionRank { get; }
    }

    /// <summary>
    /// The awards group by value: Golden_ position awards 1-10, Batter_ titles 11-18, Pitcher_
    /// titles 19-25, then best-player and MVP awards. MaxType is 30, the count of None through
    /// Series_MVP.
    /// </summary>
    public enum PlayerAwardType : int
    {
        None = 0,
        Golden_P = 1,
        Golden_C = 2,
        Golden_1B = 3,
        Golden_2B = 4,
        Golden_3B = 5,
        Golden_SS = 6,
        Golden_LF = 7,
        Golden_CF = 8,
        Golden_RF = 9,
        Golden_DH = 10,
        Batter_AVG = 11,
        Batter_Hits = 12,
        Batter_Homerun = 13,
        Batter_Steal = 14,
        Batter_RBI = 15,
        Batter_Runs = 16,
        Batter_OBP = 17,
        Batter_SLG = 18,
        Pitcher_Win = 19,
        Pitcher_Save = 20,
        Pitcher_WHIP = 21,
        Pitcher_Innings = 22,
        Pitcher_SO = 23,
        Pitcher_ERA = 24,
        Pitcher_Hold = 25,
        Best_Pitcher = 26,
        Best_Batter = 27,
        Season_MVP = 28,
        Series_MVP = 29,
        MaxType = 30,
    }
}

namespace Season.Auto
{
    /// <summary>
    /// OnActiveUI receives the play count, its maximum and an onBreak callback. OnRefreshUI updates
    /// the two counts, OnBreakUI takes nothing, and OnLOG pairs a log text with a Step.
    /// </summary>
    public interface IControl
    {
        void OnActiveUI(int playCount, int maxCount, dgOnUIEvent onBreak);
        void OnRefreshUI(int playCount, int maxCount);
        void OnBreakUI();
        void OnLOG(Step step, string logInfo);
    }

    /// <summary>
    /// The steps run upward from None at 0 through Recharter at 9.
    /// </summary>
    public enum Step : int
    {
        None = 0,
        Entry = 1,
        RoundCheck = 2,
        MatchCheck = 3,
        MatchStart = 4,
        MatchDoing = 5,
        MatchResult = 6,
        MatchResultEx = 7,
        NextRound = 8,
        Recharter = 9,
    }
}

namespace Season
{
    /// <summary>
    /// The season's mission kinds by the series they end with; at the end of a series
    /// MissionManager.NewMissionClear takes the kind and so drops the clears gathered in it.
    /// </summary>
    public static class SeasonMissionType
    {
        public const int PennantRace = (int)SeasonSeries.PennantRace;
    }
}
