/*
 * Holds one row of per-difficulty season settings read from a table, including two stat bonus
 * slots. It also supplies a comparison that orders rows by difficulty, highest first.
 */
using UnityEngine;


public class SeasonSettingDifficult
{
    public int difficult;
    public int nameStringID;
    public int descStringID;
    public int aiSensitive;
    public int playerEnchant;
    public AddStatData[] playerAddStat;
    public int gameCount;
    public int gameCountStringID;
    public double rewardRate;
    public int openTerms;
    public int openTermsStringID;
    public int openTermsValue;
    public int homerunStadiumID;
    public string difficultIconName;
    public bool isHasPostSeason;
    public int aiTeamDeck;

    public SeasonSettingDifficult()
    {
        // The slot count is fixed at two here; the loader reads one type and value column pair per
        // slot, so this length also sets how many columns it consumes.
        playerAddStat = new AddStatData[2];
    }

    /// <summary>
    /// Returning 1 when left is lower makes List.Sort put larger difficult values first; for
    /// example, rows with 1, 3, 2 end up as 3, 2, 1.
    /// </summary>
    public static int Compare(SeasonSettingDifficult left, SeasonSettingDifficult right)
    {
        if (left.difficult < right.difficult)
            return 1;
        else if (left.difficult > right.difficult)
            return -1;

        return 0;
    }
}
