/// <summary>
/// StringTBL ids of UI texts: the uniform texts are named after their id, the club and common
/// texts by what they say (UIString.ID).
/// </summary>
public static class UIString
{
    /// <summary>
    /// These constants keep the raw number as their name, so UIString.ID929003 and the literal
    /// 929003 look up the same text. The numbers jump, for example from 929003 to 929005, so
    /// constants that sit next to each other here need not be neighbours in the string table.
    /// </summary>
    public const int ID929003 = 929003;
    public const int ID929005 = 929005;
    public const int ID929009 = 929009;
    public const int ID929010 = 929010;
    public const int ID929011 = 929011;
    public const int ID929012 = 929012;
    public const int ID929013 = 929013;
    public const int ID929014 = 929014;
    public const int ID929045 = 929045;
    public const int ID929086 = 929086;
    public const int ID929113 = 929113;
    public const int ID929114 = 929114;
    public const int ID929115 = 929115;
    public const int ID929116 = 929116;
    public const int ID929117 = 929117;
    public const int ID929118 = 929118;
    public const int ID929119 = 929119;
    public const int ID929120 = 929120;
    public const int ID929142 = 929142;
    public const int ID929145 = 929145;
    public const int ID929146 = 929146;

    /// <summary>
    /// The nested ID class names its texts by meaning instead. Common texts take 979001 to 979004
    /// and club texts take 979011 to 979034, with nothing defined in between. Changing a value here
    /// points every use of that name at another text.
    /// </summary>
    public static class ID
    {
        public const int COMMON_CANCEL                 = 979001;
        public const int COMMON_FILTER                 = 979002;
        public const int COMMON_NAME                   = 979003;
        public const int COMMON_SORTBY                 = 979004;
        public const int CLUB_COMMON_INPUT_CHANGE      = 979011;
        public const int CLUB_FILTER_AUTH              = 979012;
        public const int CLUB_FILTER_FREE              = 979013;
        public const int CLUB_FILTER_NONE              = 979014;
        public const int CLUB_JOINROOM_NOW             = 979015;
        public const int CLUB_MEMBER_LOGIN_TIME        = 979016;
        public const int CLUB_MEMBER_TIME_DAY          = 979017;
        public const int CLUB_MEMBER_TIME_HOUR         = 979018;
        public const int CLUB_MEMBER_TIME_MINUTE       = 979019;
        public const int CLUB_MEMBER_USER_LIST         = 979020;
        public const int CLUB_SEARCH_CANCEL            = 979021;
        public const int CLUB_SEARCH_GUIDE1            = 979022;
        public const int CLUB_SEARCH_GUIDE2            = 979023;
        public const int CLUB_SEARCH_INVITE            = 979024;
        public const int CLUB_SEARCH_NOMATCHEMGCLUB    = 979025;
        public const int CLUB_SEARCH_REQUEST           = 979026;
        /// <summary>
        /// The sort ids come in ASC and URE pairs on consecutive numbers, with ASC always first,
        /// for members, overall, weekly points and accumulated points.
        /// </summary>
        public const int CLUB_SORT_MEM_ASC             = 979027;
        public const int CLUB_SORT_MEM_URE             = 979028;
        public const int CLUB_SORT_OVERALL_ASC         = 979029;
        public const int CLUB_SORT_OVERALL_URE         = 979030;
        public const int CLUB_SORT_WEEKLY_POINT_ASC    = 979031;
        public const int CLUB_SORT_WEEKLY_POINT_URE    = 979032;
        public const int ClUB_SORT_ACC_POINT_ASC       = 979033;
        public const int ClUB_SORT_ACC_POINT_URE       = 979034;
    }
}
