/*
 * Postseason summary panel. Init sets the fixed action-point title once, and Apply reads from the
 * SeasonManager passed in to show the difficulty name, the emblem of the current series, the user
 * team's record in that series and the action-point value. Each part is set by its own helper, and
 * a helper that finds no data leaves its widget unchanged.
 */
using UnityEngine;

using Season;

public class SeasonPostSeasonInfoUI : UIBase
{    
    [SerializeField]
    private UILabel label_LevelInfo;
    [SerializeField]
    private UILabel label_ActionPointTitle;
    [SerializeField]
    private UILabel label_ActionPointValue;
    [SerializeField]
    private UISprite sprite_PostSeasonEmblem;
    [SerializeField]
    private UILabel label_MatchRecord;

    private SeasonInfo seasonInfo;
    
    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }
    
    /// <summary>
    /// 정리
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }
        
    /// <summary>
    /// 기본 문자열 설정
    /// </summary>
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_ActionPointTitle, 911016);
    }
    
    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Apply(SeasonManager seasonMgr)
    {
        // 난이도 정보 설정
        SetLevelInfo(seasonMgr.seasonInfo);
        // 포스트 시즌 엠블럼 설정
        SetSeriesEmblem(seasonMgr.seriesType);
        // 경기 성적 설정
        SetRecordInfo(seasonMgr);
        // 행동력
        SetActionPointInfo(seasonMgr.seasonInfo.actionPoint);
    }
    
    /// <summary>
    /// 난이도 정보 설정(난이도 이름)
    /// </summary>
    private void SetLevelInfo(SeasonInfo seasonInfo)
    {
        // The difficulty entry for seasonLevel supplies a name string ID, and the localized name
        // is formatted into string 911036.
        SeasonSettingDifficult difficultData = Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);
        string difficult = Manage.Utility.GetString(difficultData.nameStringID);
        UIUtil.SetLabel(label_LevelInfo, Manage.Utility.GetStringFormat(911036, difficult));
    }    
            
    /// <summary>
    /// 포스트 시즌 엠블럼 설정
    /// </summary>
    private void SetSeriesEmblem(SeasonSeries type)
    {
        PostSeasonMatchData matchData = Utility.GetPostSeasonMatchData(type);
        // On a missing entry the error is logged and the emblem sprite keeps its previous image
        // and active state.
        if (matchData == null)
        {
            Debug.LogErrorFormat("PostSeasonMatchData is NULL...!!! Season Series Type : {0}", type);
            return;
        }

        UIUtil.SetSprite(sprite_PostSeasonEmblem, matchData.emblemName);
        UIUtil.SetActive(sprite_PostSeasonEmblem, true);
    }
    
    /// <summary>
    /// 경기 성적 설정
    /// </summary>
    private void SetRecordInfo(SeasonManager seasonMgr)
    {
        // Looks up the schedule holding the user's match for this series; if none, the record
        // label keeps its old text.
        PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch(seasonMgr.seriesType);
        if(schedule == null)
            return;

        int userTeamWin = 0;
        int otherTeamWin = 0;
        int drawCount   = 0;
        // The user team can sit in either slot, so its wins and draws are taken from whichever
        // side is the user. Example: user as second team with 3 wins against 1 gives 3 and 1.
        if(schedule.secondTeam.isUserTeam == true)
        {
            userTeamWin   = schedule.secondTeam.winCount;
            otherTeamWin  = schedule.firstTeam.winCount;
            drawCount     = schedule.secondTeam.drawCount;
        }
        else
        {
            userTeamWin   = schedule.firstTeam.winCount;
            otherTeamWin  = schedule.secondTeam.winCount;
            drawCount     = schedule.firstTeam.drawCount;
        }

        // With Config.isMLB the format has no draw count; otherwise the user team's draws are
        // shown as a third value.
        if(Config.isMLB == true)
            UIUtil.SetLabel(label_MatchRecord, Manage.Utility.GetStringFormat(911015, userTeamWin, otherTeamWin));
        else
            UIUtil.SetLabel(label_MatchRecord, Manage.Utility.GetStringFormat(911206, userTeamWin, otherTeamWin, drawCount));
    }
    
    /// <summary>
    /// 행동력
    /// </summary>
    private void SetActionPointInfo(int actionPoint)
    {        
        // Formatted through GetMoneyText, the same helper used for currency amounts.
        UIUtil.SetLabel(label_ActionPointValue, Manage.Utility.GetMoneyText(actionPoint));
    }
}
