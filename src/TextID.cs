/// <summary>
/// StringTBL ids of the setting, versus and turn-versus texts; the number in each name is the id.
/// </summary>
public static class TextID
{
    public const int SETTING_900402_Roster                 = 900402;
    public const int SETTING_900403_SP                     = 900403;
    public const int Match_910901_NEXT                     = 910901;
    public const int Versus_911150_RosterChange_Title      = 911150;
    public const int Versus_911151_RosterChange_Message    = 911151;
    public const int VERSUS_912201_FriendShipMatch         = 912201;
    // 1, 4 and 9 innings follow one another: callers add the toggle index to the first.
    public const int SETTING_912202_1Inning                = 912202;
    public const int SETTING_912203_4Inning                = 912203;
    public const int SETTING_912204_9Inning                = 912204;
    public const int SETTING_912205_FULL_MATCH             = 912205;
    public const int SETTING_912206_PERFECT_GAME           = 912206;
    public const int SETTING_912207_USER_SET               = 912207;
    public const int VERSUS_912217_FRIEND_OUT_NOTIFICATE   = 912217;
    public const int TurnVersus_915042                     = 915042;
    public const int TurnVersus_915043                     = 915043;
    public const int TurnVersus_915044                     = 915044;
    public const int TurnVersus_915045                     = 915045;
    public const int TurnVersus_915046                     = 915046;
}
