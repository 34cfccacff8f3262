/*
 * Fills the totals cells of the scoreboard: runs come from awayScore and homeScore, and hits,
 * errors and balls from each side's record. Each title comes from the string table. A missing item
 * is skipped, and a null score or side record shows 0.
 */
using UnityEngine;

public class MatchScoreRecordUI : UIBase
{
    [SerializeField] private MatchScoreBoardItemUI R_Item;
    [SerializeField] private MatchScoreBoardItemUI H_Item;
    [SerializeField] private MatchScoreBoardItemUI E_Item;
    [SerializeField] private MatchScoreBoardItemUI B_Item;

    public void Apply(Match.GameScore _score)
    {
        if (null != R_Item)
        {
            // The away value goes to the top label and the home value to the bottom, the same
            // split as the inning cells.
            R_Item.Apply(Manage.Utility.GetString(900501),
                (null == _score) ? 0 : _score.awayScore,
                (null == _score) ? 0 : _score.homeScore);
        }
        if (null != H_Item)
        {
            // Each side is checked on its own. For example, a null awayRecord with homeRecord.hits
            // of 7 shows 0 on top and 7 below.
            H_Item.Apply(Manage.Utility.GetString(900502),
                (null == _score || null == _score.awayRecord) ? 0 : _score.awayRecord.hits,
                (null == _score || null == _score.homeRecord) ? 0 : _score.homeRecord.hits);
        }
        if (null != E_Item)
        {
            E_Item.Apply(Manage.Utility.GetString(900503),
                (null == _score || null == _score.awayRecord) ? 0 : _score.awayRecord.errors,
                (null == _score || null == _score.homeRecord) ? 0 : _score.homeRecord.errors);
        }
        if (null != B_Item)
        {
            B_Item.Apply(Manage.Utility.GetString(900504),
                (null == _score || null == _score.awayRecord) ? 0 : _score.awayRecord.balls,
                (null == _score || null == _score.homeRecord) ? 0 : _score.homeRecord.balls);
        }
    }
}
