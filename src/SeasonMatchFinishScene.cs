using UnityEngine;
using Season;
using System.Collections.Generic;

/// <summary>
/// Runs when a season match ends and reports the round result to the server.
/// </summary>
public class SeasonMatchFinishScene : SeasonSubScene
{
    bool isBreakTime = false;

    /// <summary>
    /// 생성자
    /// </summary>
    public SeasonMatchFinishScene(SeasonScene root)
        : base(root, Type.MatchFinish)
    {
    }

    /// <summary>
    /// 진입
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        if (seasonMgr.isPennantRace)
            OnEnterPennantRace();
        else
            OnEnterPostSeason();

        // The waiting overlay stays up until Exit, covering the time until the server responds.
        WaitingUI.Active(true, null);
    }

    /// <summary>
    /// 후퇴
    /// </summary>
    public override void Exit()
    {
        WaitingUI.Active(false, null);

        // The round result is applied on Exit, after the messages sent on Enter.
        seasonMgr.ApplyRoundResult();

        // The match results box is not opened while the auto player is running.
        if (isBreakTime == true && Season.AutoPlayer.Inst.isPlaying == false)
            scene.OnOpenMatchesResultBox();

        base.Exit();
    }


    /// <summary>
    /// 뒤로 가기
    /// </summary>
    public override bool OnBack()
    {
        // in match finish, no back pop
        return true;
    }

    /// <summary>
    /// 페넌트 레이스에서 진입할 때
    /// </summary>
    private void OnEnterPennantRace()
    {
        // No user match this round means it is a break round, which is reported as break time
        // instead of match end.
        isBreakTime = (seasonMgr.GetUserMatchPlay() == null);

        // 유저가 경기를 진행하면
        if (isBreakTime == false)
        {
            seasonMgr.ApplyRoundFinish(true, false);

            // 경기 종료
            if (seasonMgr.isPlayAllStar == true)
                sceneProtocol.OnSend_R_SEASON_ALLSTAR_END();
            else
            {
                // 시즌 진행중 경기 종료
                sceneProtocol.OnSend_R_SEASON_MATCHEND();

                //연맹그룹별 라운드 종료
                List<int> leagueIDs = TeamGroupTBL.GetLeagueIDs();
                // One match-end notice is sent per league; with no leagues a single notice with ID
                // 0 is sent.
                if (0 < leagueIDs.Count)
                {
                    for (int i = 0; i < leagueIDs.Count; ++i)
                        sceneProtocol.OnSend_N_SEASON_MATCHEND(leagueIDs[i]);
                }
                else
                {
                    sceneProtocol.OnSend_N_SEASON_MATCHEND(0);
                }
            }
        }
        // 유저가 경기하지 않으면 자동 종료
        else
        {
            seasonMgr.ApplyRoundFinish(false, false);

            // 휴식 타임으로 경기 다시 진행
            sceneProtocol.OnSend_R_SEASON_BREAKTIME();
        }
    }

    /// <summary>
    /// 포스트 시즌 진입할 때
    /// </summary>
    private void OnEnterPostSeason()
    {
        // In the post-season the user is expected to play every round, so a break round is logged
        // as an error and pauses the editor.
        isBreakTime = (seasonMgr.GetUserMatchPlay() == null);

        // 유저가 경기를 진행하면
        if (isBreakTime == false)
        {
            seasonMgr.ApplyRoundFinish(true, false);
            // 경기 종료
            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
        }
        else
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }
    }
}
