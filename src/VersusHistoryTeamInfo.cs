/*
 * Shows a team summary for versus mode. It fills the team name, the current season point total,
 * and a recent-games line with the count and the win/lose/draw split. Apply reads vsHistory and
 * rateInfo from the VersusInfo passed in, and reads the team name from UserBase.Inst.
 */
using UnityEngine;

[System.Serializable]
public class VersusHistoryTeamInfo
{
    [SerializeField]
    private UILabel[] label_Desc;           // タイトル

    [SerializeField]
    private UILabel[] label_Value;          // 数値

    [SerializeField]
    private UILabel label_DescRecentGames;  // 直近○○試合

    [SerializeField]
    private UILabel label_ValueRecentGames; // 直近○○試合 数値


    // 呼び出し
    public void Apply(VersusInfo info)
    {
        SetRecentGames( info.vsHistory );           // 直近○○試合
        // Label slot 0 is the team name and slot 1 is the point total; these indices must match
        // how the label arrays are ordered in the inspector.
        SetTitleAndValue( 0, 954015, UserBase.Inst.TeamName );                                                    // チーム名
        SetTitleAndValue( 1, 900163, Manage.Utility.GetMoneyText( info.rateInfo.currSeasonCurrPoint ) );       // 所持ランク
    }


    // 直近NUM試合
    private void SetRecentGames(Versus.History history)
    {
        if( history.matchResultPoints.Count <= 0 )
        {// 対戦履歴がないときは0を表示
            // An empty history still writes both labels, so values from an earlier Apply are not
            // left on screen.
            SetRecentGamesLabel( 0, 0, 0, 0);
            return;
        }

        int win = 0;
        int lose = 0;
        int draw = 0;

        // Each entry adds to at most one tally. A result code that is not WIN, LOSE or DRAW still
        // counts toward the total but toward none of the three. For example, five entries with
        // three wins, one loss and one draw display as 5 games, 3-1-1.
        for(int i = 0; i < history.matchResultPoints.Count; i++)
        {
            if( history.matchResultPoints[i].result == (int)Lib.LIB_BVS2_M11.Result.LOSE )
            {
                lose++;
            }

            if( history.matchResultPoints[i].result == (int)Lib.LIB_BVS2_M11.Result.WIN )
            {
                win++;
            }

            if ( history.matchResultPoints[i].result == ( int )Lib.LIB_BVS2_M11.Result.DRAW )
            {
                draw++;
            }
        }

        SetRecentGamesLabel( history.matchResultPoints.Count, win, lose, draw );
    }

    private void SetRecentGamesLabel( int count, int win, int lose, int draw )
    {
        UIUtil.SetLabel( label_DescRecentGames, Manage.Utility.GetStringFormat( 912089, count ), null); // 直近{0}試合
        UIUtil.SetLabel( label_ValueRecentGames, Manage.Utility.GetStringFormat( 913011, win, lose, draw ), null); // {0}勝{1}敗{2}分け
    }

    // リスト用データ設定
    private void SetTitleAndValue( int index, int stringID, string value )
    {
        UIUtil.SetLabel( label_Desc[ index ], stringID, null );
        UIUtil.SetLabel( label_Value[ index ], value, null );
    }
}
