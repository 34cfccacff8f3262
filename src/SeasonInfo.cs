/// <summary>
/// Tracks one season. SeasonSetInfo bundles the year, level and season team ID, and SeasonInfo
/// wraps it with the user's team, the current and next series and round, match status, ranks and
/// event indexes. Start begins a season with both series at None, Next records where play goes next
/// while keeping the current position, Reset sets current and next together, and Clear empties
/// everything with both series at SeasonEnd. Team IDs can be converted between the user's ID and
/// the season's ID in both directions.
/// </summary>
public struct SeasonSetInfo
{
    public int seasonYear;
    public int seasonLevel;
    public int seasonTeamID;

    public SeasonSetInfo(int year, int level, int teamID)
    {
        seasonYear = year;
        seasonLevel = level;
        seasonTeamID = teamID;
    }

    /// <summary>
    /// The struct is copied, so this returns a new value that keeps the year and team and changes
    /// only the level; the caller must assign it back.
    /// </summary>
    public static SeasonSetInfo UpdateSeasonLevel(SeasonSetInfo current, int level)
    {
        return new SeasonSetInfo(current.seasonYear, level, current.seasonTeamID);
    }
}

public class SeasonInfo
{
    public SeasonSetInfo setInfo { get; private set; }

    public int seasonYear { get { return setInfo.seasonYear; } }
    public int seasonLevel { get { return setInfo.seasonLevel; } }
    public int seasonTeamID { get { return setInfo.seasonTeamID; } }

    public int userTeamID { get; private set; }

    public SeasonSeries seriesType { get; private set; }
    public int roundNumber { get; private set; }                        // 라운드 넘버
    /// <summary>
    /// Zero-based view of roundNumber: setting index 0 stores round 1, and reading returns
    /// roundNumber minus 1.
    /// </summary>
    public int roundIndex                        // 라운드 인덱스
    {
        get
        {
            return roundNumber - 1;
        }
        private set
        {
            roundNumber = value + 1;
        }
    }
    public SeasonMatchStatus matchStatus { get; private set; }
    public SeasonSeries nextSeriesType { get; private set; }
    public int nextRoundIndex { get; private set; }
    public int seriesRank { get; private set; }
    public int pennatRaceRank { get; private set; }
    public int postSeasonCase { get; private set; }
    public bool isHasPostSeason { get; private set; }

    public int hrDerbyIndex { get; private set; }
    public int allStarIndex { get; private set; }
    public int actionPoint { get; private set; }

    /// <summary>
    /// The year must lie strictly between 1800 and 2100, so the zeroed set info left by Clear reads
    /// as invalid.
    /// </summary>
    public bool isValid { get { return ((1800 < seasonYear) && (seasonYear < 2100)) ? true : false; } }
    public bool isMatchPlaying { get { return (matchStatus == SeasonMatchStatus.Playing) ? true : false; } }
    public bool isMatchWaiting { get { return (matchStatus == SeasonMatchStatus.Waiting) ? true : false; } }

    /// <summary>
    /// Relies on enum order: every series value below PennantResult counts as pennant race.
    /// </summary>
    public bool isPennantRace { get { return (SeasonSeries.PennantResult > seriesType) ? true : false; } }
    public bool isPennantRaceResult { get { return (seriesType == SeasonSeries.PennantResult) ? true : false; } }
    public bool isSeasonResult { get { return (nextSeriesType == SeasonSeries.SeriesResult) ? true : false; } }

    /// <summary>
    /// False after Start, which sets seriesType to None, until Reset sets a series after None;
    /// always false after Clear, because the level is 0.
    /// </summary>
    public bool isExistSetInfo { get { return ((0 < seasonLevel) && (SeasonSeries.None < seriesType)) ? true : false; } }

    public void Start(SeasonSetInfo sInfo)
    {
        setInfo = sInfo;

        // The user team ID is read from Season.Utility, not taken from sInfo.
        userTeamID = Season.Utility.userTeamID;

        seriesType = SeasonSeries.None;
        roundIndex = 0;
        matchStatus = SeasonMatchStatus.Waiting;
        nextSeriesType = SeasonSeries.None;
        nextRoundIndex = 0;

        // postSeasonCase starts at 1; seriesRank, pennatRaceRank and isHasPostSeason keep whatever
        // values they had before Start.
        postSeasonCase = 1;
        hrDerbyIndex = 0;
        allStarIndex = 0;
        actionPoint = 0;
    }

    public void Next(SeasonSeries type, int round)
    {
        nextSeriesType = type;
        nextRoundIndex = round;
        // Only the next position changes; seriesType and roundIndex keep the current series until
        // Reset.
        matchStatus = SeasonMatchStatus.Waiting;
    }

    public void Reset(SeasonSeries type, int round, SeasonMatchStatus status)
    {
        seriesType = type;
        roundIndex = round;
        matchStatus = status;

        nextSeriesType = type;
        nextRoundIndex = round;
    }

    public void Result(int sRank, int prRank, bool bPostSeason)
    {
        // Ranks of zero or less are ignored and leave the previous value in place, while
        // isHasPostSeason is always overwritten.
        if (0 < sRank)
            seriesRank = sRank;

        if (0 < prRank)
            pennatRaceRank = prRank;

        isHasPostSeason = bPostSeason;
    }

    public void Result(int sRank)
    {
        if (0 < sRank)
            seriesRank = sRank;
    }

    public void SetPSCase(int psCase)
    {
        postSeasonCase = psCase;
    }

    public void SetHRDerby(int hrDerby)
    {
        hrDerbyIndex = hrDerby;
    }

    public void SetAllStar(int allStar)
    {
        allStarIndex = allStar;
    }

    public void SetActionPoint(int actionPoint)
    {
        this.actionPoint = actionPoint;
    }

    public void Clear()
    {
        setInfo = new SeasonSetInfo(0, 0, 0);

        userTeamID = 0;

        // Clear uses SeasonEnd, not None, for both the current and next series.
        seriesType = SeasonSeries.SeasonEnd;
        roundIndex = 0;
        matchStatus = SeasonMatchStatus.Waiting;
        nextSeriesType = SeasonSeries.SeasonEnd;
        nextRoundIndex = 0;
        seriesRank = 0;
        pennatRaceRank = 0;
        isHasPostSeason = false;

        hrDerbyIndex = 0;
        allStarIndex = 0;
        actionPoint = 0;
    }

    public void OnMatchStatus(SeasonMatchStatus staus)
    {
        matchStatus = staus;
    }

    public bool IsUserTeam(int teamID)
    {
        return (teamID == userTeamID) ? true : false;
    }

    public bool IsUserSeasonTeam(int teamID)
    {
        return (teamID == seasonTeamID) ? true : false;
    }

    /// <summary>
    /// Maps the season's team ID to the user's team ID and passes any other ID through unchanged;
    /// ConvertToSeasonTeamID does the reverse.
    /// </summary>
    public int ConvertToUserTeamID(int teamID)
    {
        return (teamID == seasonTeamID) ? userTeamID : teamID;
    }

    public int ConvertToSeasonTeamID(int teamID)
    {
        return (teamID == userTeamID) ? seasonTeamID : teamID;
    }

    public void UpdateSeasonLevel(int nLevel)
    {
        setInfo = SeasonSetInfo.UpdateSeasonLevel(setInfo, nLevel);
    }
}
