/// <summary>
/// StringTBL ids of the season screens' texts, by what they say. The quick ticket texts are the
/// ones the season match start shows by number.
/// </summary>
public enum Message
{
    SEASON_WINTITLE_DONT_OPEN_QUICKTICKET   = 911066,
    SEASON_TEXT_DONT_OPEN_QUICKTICKET       = 911068,

    IL_OB_A_TEAMNAME                        = 979601,
    IL_OB_P_TEAMNAME                        = 979602,
    SEASON_FORM_SEASON_LEVEL                = 979603,
    SEASON_FORM_ALLSTAR_TEAM                = 979604,
    SEASON_INFO_ALLSTAR_TEAM                = 979605,
    SEASON_INFO_NULL_ALLSTAR_TEAM           = 979606,
    SEASON_TEXT_SELECTED_ALLSTAR            = 979607,
    SEASON_HRDERBY_TITLE_START              = 979611,
    SEASON_HRDERBY_START_MOVE               = 979612,
    SEASON_HRDERBY_START_PLAY               = 979613,
    SEASON_HRDERBY_START_AUTO               = 979614,
    SEASON_HRDERBY_TITLE_REWARD             = 979615,
    SEASON_HRDERBY_TITLE_RESULT_REWARD      = 979616,
    SEASON_HRDERBY_REWARD_NOT_ROUND         = 979617,
    SEASON_HRDERBY_REWARD_ROUND_1           = 979618,
    SEASON_HRDERBY_REWARD_ROUND_2           = 979619,
    SEASON_HRDERBY_REWARD_ROUND_3           = 979620,
    MSG_WINTITLE_COLLECTION_MAXHR_VAR       = 979621,
}
