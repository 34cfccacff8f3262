namespace Unit
{
    /// <summary>
    /// Texts of the unit UIs: a play's result as the score sheet writes it, a stat's name.
    /// </summary>
    public static class Utility
    {
        static readonly string[] results =
        {
            "1B", "2B", "3B", "HR", "BB", "HBP", "SF", "SAC", "E", "SB",
            "CS", "OOB", "PO", "K", "GO", "FO", "GDP", "TP", "IN", "OUT",
        };

        /// <summary>
        /// The play's result; a home run names the runs it brought in (extraValue), 4 being a
        /// grand slam.
        /// </summary>
        public static string GetResultFromSituationType(this Match.GameSituationType type, int extraValue = 0)
        {
            int index = (int)type;
            if (index < 0 || results.Length <= index)
                return string.Empty;

            if (Match.GameSituationType.HR == type && 1 < extraValue)
                return 4 <= extraValue ? "GS HR" : string.Format("{0}R HR", extraValue);
            return results[index];
        }

        public static string GetAddStatName(AddStatType statType)
        {
            return Manage.Utility.GetAddStatName(statType);
        }
    }
}
