/// <summary>
/// StringTBL ids of the club occupation texts, named after the id.
/// </summary>
public static class StringTable
{
    /// <summary>
    /// Each value equals the number in its name, so a use of these constants looks up the same row
    /// as the raw number would; changing a value points every use at another text.
    /// </summary>
    public static class ID
    {
        public const int STR_ID970607 = 970607;
        public const int STR_ID970608 = 970608;
        public const int STR_ID970614 = 970614;
        public const int STR_ID970628 = 970628;
        public const int STR_ID970629 = 970629;
        public const int STR_ID970641 = 970641;
        public const int STR_ID970644 = 970644;
        public const int STR_ID970645 = 970645;
        public const int STR_ID970653 = 970653;
        public const int STR_ID970677 = 970677;
        public const int STR_ID970680 = 970680;
        public const int STR_ID970681 = 970681;
        public const int STR_ID970682 = 970682;
        public const int STR_ID970683 = 970683;
        public const int STR_ID970684 = 970684;
    }
}
