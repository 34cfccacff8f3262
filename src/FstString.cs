namespace Msg
{
    /// <summary>
    /// StringTBL ids of the turn-versus ready messages; the number in each name is the id.
    /// </summary>
    public static class FstString
    {
        public const int TURNVERSUS_915088_HOME_READY = 915088;
        public const int TURNVERSUS_915089_AWAY_READY = 915089;
    }
}
