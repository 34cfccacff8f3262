/// <summary>
/// The background music of a match, by its play type in the sound table (group BGM). The win and
/// lose tunes (1 and 2) are the ones a random tune does not cut off.
/// </summary>
public enum BGMSoundType
{
    InGameWin = 1,
    InGameLose = 2,
    InGameStart,
    InGameInning,
    InGamePlayerChange,
}

/// <summary>
/// The crowd's cheers of a match: each side's two chants and its strikeout chant.
/// </summary>
public enum CheerSoundType
{
    HomeTeam,
    HomeTeam2,
    AwayTeam,
    AwayTeam2,
    StrikeOutHomeTeam,
    StrikeOutAwayTeam,
}
