/*
 * Fills a fixed grid of title/value label pairs with a player's versus-mode record. Apply always
 * writes win, lose and draw counts first. It then picks one of three ways to fill the remaining
 * nine rows. With no matches played, each row shows "-". With matches but no record list, each row
 * shows "0". Otherwise the rates and counts come from the team batter and pitcher records. Each
 * row is written through SetTitleAndValue, which uses the row's enum value as an index into both
 * label arrays.
 */
using UnityEngine;
using Manage;

[System.Serializable]
public class VersusHistoryRecordInfo
{
    /// <summary>
    /// Row identifiers in display order. Each value's ordinal (Win = 0 through Balls = 11) is the
    /// index into label_Desc and label_Value, so both inspector arrays need at least twelve entries
    /// in this same order.
    /// </summary>
    public enum recordType
    {
        Win,
        Lose,
        Draw,
        WinRate,
        MaxSuccessive,
        AVG,
        HIT,
        Homerun,
        Steal,
        ERA,
        StrikeOut,
        Balls
    }

    [SerializeField]
    private UILabel[] label_Desc;          // タイトル

    [SerializeField]
    private UILabel[] label_Value;          // 数値


    // 呼び出し
    public void Apply(VersusInfo info)
    {
        // 勝利数
        SetTitleAndValue(recordType.Win, 900153, Manage.Utility.GetMoneyText(info.winCount));

        // 敗北数
        SetTitleAndValue(recordType.Lose, 900154, Manage.Utility.GetMoneyText(info.loseCount));

        // 引分数
        SetTitleAndValue(recordType.Draw, 900155, Manage.Utility.GetMoneyText(info.drawCount));

        // 対戦回数が0の時
        if (info.matchTotalCount <= 0)
        {
            // Because Win, Lose and Draw were already written above, they still show their counts
            // here, and only the derived rows fall back to "-".
            SetTitleAndValue(recordType.WinRate, 900156, "-");          // 勝率
            SetTitleAndValue(recordType.MaxSuccessive, 900161, "-");    // 最大連勝
            SetTitleAndValue(recordType.AVG, 900115, "-");              // 打率
            SetTitleAndValue(recordType.HIT, 900114, "-");              // 安打
            SetTitleAndValue(recordType.Homerun, 900106, "-");          // 本塁打
            SetTitleAndValue(recordType.Steal, 900112, "-");            // 盗塁
            SetTitleAndValue(recordType.ERA, 900143, "-");              // 防御率
            SetTitleAndValue(recordType.StrikeOut, 900129, "-");        // 奪三振
            SetTitleAndValue(recordType.Balls, 900110, "-");           // 与四球
            // Returning here skips the win-rate division below, so matchTotalCount is always
            // positive when that division runs.
            return;
        }

        // レコードリストが設定されていれば、設定されている各種記録を設定
        if ( null != info.userRecords )
        {
            // Both team records are fetched once and then reused for every row in this branch.
            BatterRecord batterRecord = info.userRecords.GetTeamBatterRecord();     // 野手の情報
            PitcherRecord pitcherRecord = info.userRecords.GetTeamPitcherRecord();  // 投手の情報

            // 勝率
            float winRate = (float)info.winCount / info.matchTotalCount;
            // The result is a plain fraction formatted to three decimals. For example, 7 wins over
            // 10 matches gives 0.700, not a percentage.
            SetTitleAndValue(recordType.WinRate, 900156, winRate.ToString("F3"));

            // 最大連勝
            SetTitleAndValue(recordType.MaxSuccessive, 900161, Manage.Utility.GetMoneyText(info.maxSuccessiveCount));

            // 打率
            SetTitleAndValue(recordType.AVG, 900115, batterRecord.AVG.ToString("F3"));

            // 安打
            SetTitleAndValue(recordType.HIT, 900114, batterRecord.HIT.ToString());

            // 本塁打
            SetTitleAndValue(recordType.Homerun, 900106, batterRecord.record[(int)BatterRecord.RecordKind.HR].ToString());

            // 盗塁
            SetTitleAndValue(recordType.Steal, 900112, batterRecord.record[(int)BatterRecord.RecordKind.SB].ToString());

            // 防御率
            SetTitleAndValue(recordType.ERA, 900143, pitcherRecord.ERA.ToString("F2"));

            // 奪三振
            SetTitleAndValue(recordType.StrikeOut, 900129, pitcherRecord.record[(int)PitcherRecord.RecordKind.SO].ToString());

            // 四球
            SetTitleAndValue(recordType.Balls, 900110, pitcherRecord.record[(int)PitcherRecord.RecordKind.BB].ToString());
        }
        else
        {
            // 勝率
            SetTitleAndValue( recordType.WinRate, 900156, "0" );

            // 最大連勝
            SetTitleAndValue( recordType.MaxSuccessive, 900161, "0" );

            // 打率
            SetTitleAndValue( recordType.AVG, 900115, "0" );

            // 安打
            SetTitleAndValue( recordType.HIT, 900114, "0" );

            // 本塁打
            SetTitleAndValue( recordType.Homerun, 900106, "0" );

            // 盗塁
            SetTitleAndValue( recordType.Steal, 900112, "0" );

            // 防御率
            SetTitleAndValue( recordType.ERA, 900143, "0" );

            // 奪三振
            SetTitleAndValue( recordType.StrikeOut, 900129, "0" );

            // 四球
            SetTitleAndValue( recordType.Balls, 900110, "0" );
        }
    }


    // 文字データ設定
    private void SetTitleAndValue(recordType type, int stringID, string value)
    {
        // The title is looked up by its string-table ID, while the value is set as literal text;
        // both use the same enum ordinal to pick the label.
        UIUtil.SetLabel(label_Desc[(int)type], stringID, null);
        UIUtil.SetLabel(label_Value[(int)type], value, null);
    }
}
