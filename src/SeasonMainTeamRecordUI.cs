/*
 * Team record panel with two columns: the current season on the left and the combined total on the
 * right. Init fills the 15 row titles on both sides once. Apply sets the round title and, when a
 * user team exists, fills each column's 15 values in the same row order. In MLB mode row 4 is
 * hidden in titles and values alike.
 */
using System;
using System.Text;
using Manage;
using UnityEngine;

public class SeasonMainTeamRecordUI : UIBase
{
    // ..ui
    [SerializeField]
    private UILabel  label_RegularRecordTitle = null; // [33673] 시즌활동 기록
    [SerializeField] // [33673] 시즌활동 라운드 표시
    private UILabel  label_RegularSeasonRoundNum = null;

    [SerializeField]
    private UILabel  label_TotalRecordTitle = null;// [33673] 통합기록
    // 팀기록 정보(좌)
    [SerializeField]
    private UILabel[] Label_RegularRecordArray = null;
    [SerializeField]
    private UILabel[] Label_RegularValueArray = null;

    // 팀기록 정보(우)
    [SerializeField]
    private UILabel[] Label_TotalRecordArray = null;
    [SerializeField]
    private UILabel[] Label_TotalValueArray = null;
    // ..end

    // ..member functions
    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The right column uses the same titles, in the same order, as the left.
    /// </summary>
    private void SetDefaultUI()
    { 
        // [33673] 옵션 레이블 텍스트 지정
        UIUtil.SetLabel(this.label_RegularRecordTitle, 911074, null);
        UIUtil.SetLabel(this.label_TotalRecordTitle, 911075, null);

        UIUtil.SetLabel(this.Label_RegularRecordArray[0], 900146, null); // [33673] 경기
        UIUtil.SetLabel(this.Label_RegularRecordArray[1], 900156, null); // [33673] 승률
        UIUtil.SetLabel(this.Label_RegularRecordArray[2], 900153, null); // [33673] 승
        UIUtil.SetLabel(this.Label_RegularRecordArray[3], 900154, null); // [33673] 패
        UIUtil.SetLabel(this.Label_RegularRecordArray[4], 900155, null);
        UIUtil.SetLabel(this.Label_RegularRecordArray[5], 911071, null);  // [33673] 경 / 당
        UIUtil.SetLabel(this.Label_RegularRecordArray[6], 900115, null); // [33673] AVG
        UIUtil.SetLabel(this.Label_RegularRecordArray[7], 900114, null); // [33673] 안타
        UIUtil.SetLabel(this.Label_RegularRecordArray[8], 900106, null); // [33673] 홈런
        UIUtil.SetLabel(this.Label_RegularRecordArray[9], 900112, null); // [33673] 도루
        UIUtil.SetLabel(this.Label_RegularRecordArray[10], 900143, null);// [33673] ERA
        UIUtil.SetLabel(this.Label_RegularRecordArray[11], 900136, null);// [33673] AVG
        UIUtil.SetLabel(this.Label_RegularRecordArray[12], 900137, null);// [33673] WHIP
        UIUtil.SetLabel(this.Label_RegularRecordArray[13], 900129, null);// [33673] 삼진
        UIUtil.SetLabel(this.Label_RegularRecordArray[14], 900134, null);// [33673] BS

        UIUtil.SetLabel(this.Label_TotalRecordArray[0], 900146, null); // [33673] 경기
        UIUtil.SetLabel(this.Label_TotalRecordArray[1], 900156, null); // [33673] 승률
        UIUtil.SetLabel(this.Label_TotalRecordArray[2], 900153, null); // [33673] 승
        UIUtil.SetLabel(this.Label_TotalRecordArray[3], 900154, null); // [33673] 패
        UIUtil.SetLabel(this.Label_TotalRecordArray[4], 900155, null);
        UIUtil.SetLabel(this.Label_TotalRecordArray[5], 911071, null);  // [33673] 경 / 당
        UIUtil.SetLabel(this.Label_TotalRecordArray[6], 900115, null); // [33673] AVG
        UIUtil.SetLabel(this.Label_TotalRecordArray[7], 900114, null); // [33673] 안타
        UIUtil.SetLabel(this.Label_TotalRecordArray[8], 900106, null); // [33673] 홈런
        UIUtil.SetLabel(this.Label_TotalRecordArray[9], 900112, null); // [33673] 도루
        UIUtil.SetLabel(this.Label_TotalRecordArray[10], 900143, null);// [33673] ERA
        UIUtil.SetLabel(this.Label_TotalRecordArray[11], 900136, null);// [33673] AVG
        UIUtil.SetLabel(this.Label_TotalRecordArray[12], 900137, null);// [33673] WHIP
        UIUtil.SetLabel(this.Label_TotalRecordArray[13], 900129, null);// [33673] 삼진
        UIUtil.SetLabel(this.Label_TotalRecordArray[14], 900134, null);// [33673] BS

        // Title row 4 is hidden here, and value row 4 is hidden again after every fill.
        if (Config.isMLB)
        {
            // 팀기록 주무브
            UIUtil.SetActive(this.Label_RegularRecordArray[4], false);
            UIUtil.SetActive(this.Label_TotalRecordArray[4], false);
        }
    }

    public void Apply(SeasonManager seasonMgr)
    {
        // The round title is set even when there is no user team to fill the columns.
        this.SetRoundNumerTitle(seasonMgr.seriesType, seasonMgr.roundNumber);

        Season.Team team = seasonMgr.userTeam;
        if (team == null)
        {
            return;
        }

        // 현재 00R기록 셋팅
        this.SetRegularRecord(team);

        // 통합기록 셋팅
        this.SetTotalRecord(team);
    }

    private void SetRoundNumerTitle(SeasonSeries type, int roundNum = 0)
    {
        string text = string.Empty;
        // Up to the Regular series the title is formatted from roundNum minus one, so round 5
        // passes 4; later series show a fixed string.
        if (type <= SeasonSeries.Regular)
        {
            text = Manage.Utility.GetStringFormat(911073, (roundNum - 1));
        }
        else
        {
            text = Manage.Utility.GetString(911044); //시즌종료
        }

        UIUtil.SetLabel(this.label_RegularSeasonRoundNum, text, null);
    }

    private void SetRegularRecord(Season.Team team)
    {
        // team.recordInfo.curRecord이 실제 매경기 누적치가 저장된 곳
        // team.recordInfo.totalRecord는 매경기 계산이 안된 c->s / s->c 교환되는 최초 기준 값만 들어가있음(비상시에만 쓰고 사실상 안쓰는 값)
        team.recordInfo.ApplyTeamRecord();

        // TeamRankInfo로 직접 옮겨둔 TeamRecord 내용을 받는다(매경기 계산됨)
        if (team.recordInfo.totalRecord == null)
        {
            return;
        }

        // Batting and pitching values come from recordInfo.totalRecord, while games, win rate,
        // wins, losses and draws come from rankInfo.
        BatterRecord batterRecord = team.recordInfo.totalRecord.batterRecords;
        PitcherRecord pitcherRecord = team.recordInfo.totalRecord.pitcherRecords;

        var rankInfo = team.rankInfo;
        
        // 경기
        UIUtil.SetLabel(this.Label_RegularValueArray[0], rankInfo.gameCount.ToString(), null);


        // 승률
        UIUtil.SetLabel(this.Label_RegularValueArray[1], rankInfo.winRate.ToString("0.000"), null);
        
        // 승
        UIUtil.SetLabel(this.Label_RegularValueArray[2], rankInfo.winCount.ToString(), null);

        // 패
        UIUtil.SetLabel(this.Label_RegularValueArray[3], rankInfo.loseCount.ToString(), null);
      
        // 무
        UIUtil.SetLabel(this.Label_RegularValueArray[4], rankInfo.drawCount.ToString(), null);

        // Runs per game: for example, 45 runs over 10 games shows "4.50", and zero games shows
        // "0.00".
        int runs = batterRecord.GetRecord(BatterRecord.Type.Runs);

        // 경/당
        UIUtil.SetLabel(this.Label_RegularValueArray[5], this.GetAvgString(runs, rankInfo.gameCount), null); // [33673]
        // AVG
        UIUtil.SetLabel(this.Label_RegularValueArray[6], batterRecord.AVG.ToString("0.000"), null);
        // 안타
        UIUtil.SetLabel(this.Label_RegularValueArray[7], batterRecord.HIT.ToString(), null);
        // 홈런
        UIUtil.SetLabel(this.Label_RegularValueArray[8], batterRecord.GetRecord(BatterRecord.Type.Homerun).ToString(), null);
        // 도루
        UIUtil.SetLabel(this.Label_RegularValueArray[9], batterRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString(), null);

        // ERA
        UIUtil.SetLabel(this.Label_RegularValueArray[10], pitcherRecord.ERA.ToString("0.00"), null);
        // AVG
        UIUtil.SetLabel(this.Label_RegularValueArray[11], pitcherRecord.OBA.ToString("0.000"), null);
        // WHIP
        UIUtil.SetLabel(this.Label_RegularValueArray[12], pitcherRecord.WHIP.ToString("0.00"), null);
        // 삼진
        UIUtil.SetLabel(this.Label_RegularValueArray[13], pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString(), null);
        // BS
        UIUtil.SetLabel(this.Label_RegularValueArray[14], pitcherRecord.BSD.ToString(), null);
        if (Config.isMLB)
        {
            UIUtil.SetActive(this.Label_RegularValueArray[4], false);
        }
    }

    private void SetTotalRecord(Season.Team team)
    {
        // The right column reads team.totalRecord and team.totalResult, not recordInfo; if the
        // record is null nothing in the column is changed.
        if (team.totalRecord == null)
        {
            return;
        }

        BatterRecord batterRecord = team.totalRecord.batterRecords;
        PitcherRecord pitcherRecord = team.totalRecord.pitcherRecords;

        // 경기
        int totalGameCount = team.totalResult.gameCount;

        // 승률
        float totalWinRate = (totalGameCount <= 0) ? 0.0f : (float)team.totalResult.winCount / team.totalResult.rateCount;

        // 가견 전 데이터들이 계산되어 있지 않을때 null로 나온다. // [모바일 응급 수정]
        if (float.IsNaN(totalWinRate))
        {
            totalWinRate = 0;
        }

        UIUtil.SetLabel(this.Label_TotalValueArray[0], totalGameCount, null);
        // 승률
        UIUtil.SetLabel(this.Label_TotalValueArray[1], totalWinRate.ToString("0.000"), null);
        // 승
        UIUtil.SetLabel(this.Label_TotalValueArray[2], team.totalResult.winCount.ToString(), null);
        // 패
        UIUtil.SetLabel(this.Label_TotalValueArray[3], team.totalResult.loseCount.ToString(), null);
        // 무
        UIUtil.SetLabel(this.Label_TotalValueArray[4], team.totalResult.drawCount.ToString(), null);

        int runs = batterRecord.GetRecord(BatterRecord.Type.Runs);

        // 경/당
        UIUtil.SetLabel(this.Label_TotalValueArray[5], this.GetAvgString(runs, team.totalResult.gameCount), null); // [33673]
        // AVG
        UIUtil.SetLabel(this.Label_TotalValueArray[6], batterRecord.AVG.ToString("0.000"), null);
        // 안타
        UIUtil.SetLabel(this.Label_TotalValueArray[7], batterRecord.HIT.ToString(), null);
        // 홈런
        UIUtil.SetLabel(this.Label_TotalValueArray[8], batterRecord.GetRecord(BatterRecord.Type.Homerun).ToString(), null);
        // 도루
        UIUtil.SetLabel(this.Label_TotalValueArray[9], batterRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString(), null);

        // ERA
        UIUtil.SetLabel(this.Label_TotalValueArray[10], pitcherRecord.ERA.ToString("0.00"), null);
        // AVG
        UIUtil.SetLabel(this.Label_TotalValueArray[11], pitcherRecord.OBA.ToString("0.000"), null);
        // WHIP
        UIUtil.SetLabel(this.Label_TotalValueArray[12], pitcherRecord.WHIP.ToString("0.00"), null);
        // 삼진
        UIUtil.SetLabel(this.Label_TotalValueArray[13], pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString(), null);
        // BS
        UIUtil.SetLabel(this.Label_TotalValueArray[14], pitcherRecord.BSD.ToString(), null);
        if (Config.isMLB)
        {
            UIUtil.SetActive(this.Label_TotalValueArray[4], false);
        }
    }

    /// <summary>
    /// Two-decimal ratio of value to count; any count of zero or below yields "0.00" instead of
    /// dividing.
    /// </summary>
    private string GetAvgString(int value, int count) // [33673]
    {
        if (count <= 0)
        {
            return "0.00";
        }
        return ((float)value / count).ToString("0.00");
    }

    // ..end
}
