/*
 * Runs the simulated part of the season home run derby. On entry, and whenever the manager's round
 * number moves on, it fetches the user's round and simulates every unresolved round in the
 * manager's play list. It then asks the server to start the user's match if that match is not yet
 * playing. Each Execute first checks whether the derby has ended; otherwise, for the user's round
 * that is playing without a result, it closes the round and reports both hitters and the match
 * end. Every failure, like the end itself, sets the finish status and switches to the finish
 * state.
 */
using System;
using System.Collections.Generic;
using Manage;
using Match;
using Debug = UnityEngine.Debug;

public class SeasonHRDerbySimulScene : SeasonSubScene
{
    public SeasonHRDerbySimulScene(SeasonScene root) : base(root, SeasonSubScene.Type.HRDerbySimul) { }

    // ========================================================================== //
    private Season.HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }
    //------------------------------------------------------------------------------------//
    private Match.HRDerbyRound playRound { get; set; }
    /// <summary>
    /// Zero while no round is held.
    /// </summary>
    private int playRoundNumber { get { return playRound != null ? playRound.noRound : 0; } }
    //------------------------------------------------------------------------------------//
    public override void Enter()
    {
        base.Enter();
        if (!ApplyPlayRound())
        {
            seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
            sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish);
        }
    }

    public override void Execute()
    {
        base.Execute();

        // The end check comes first, so an ended derby moves to the finish state before any round
        // work.
        if (hrDerbyMgr.info.isEnding)
        {
            seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
            sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish);
            return;
        }

        if (playRound != null)
        {
            // A changed round number means the manager has moved on, so the user's round and the
            // other rounds are loaded again.
            if (playRoundNumber == hrDerbyMgr.info.roundNumber)
            {
                // Only a round that has started and has no result yet is closed here.
                if (playRound.isPlaying && !playRound.isResult)
                {
                    if (!ApplyPlayResult())
                    {
                        seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
                        sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish);
                        return;
                    }
                }
            }
            else
            {
                if (!ApplyPlayRound())
                {
                    seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
                    sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish);
                    return;
                }
            }
        }
    }

    public override void Exit()
    {
        base.Exit();
        playRound = null;
    }

    //------------------------------------------------------------------------------------//
    public override bool OnBack() { return true; }
    //------------------------------------------------------------------------------------//
    //------------------------------------------------------------------------------------//
    private bool ApplyPlayRound()
    {
        // A null user round fails, and the caller treats that as the derby finishing.
        playRound = hrDerbyMgr.GetUserPlayRound();
        if (playRound == null)
        {
            return false;
        }
        List<Match.HRDerbyRound> list = hrDerbyMgr.GetPlayRounds(false);
        foreach (HRDerbyRound item in list)
        {
            // Rounds that already hold a result are skipped; a failure on any one round stops the
            // loop and fails the whole call.
            if (item.isResult) continue;
            if ( !OnSimulResult(item) ) return false;
        }

        // The start request goes out only when the user's round is not already playing.
        if (!playRound.isPlaying)
        {
            sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
        }
        return true;
    }

    private bool ApplyPlayResult()
    {
        // A failed round finish and a round not yet ended both return false, and Execute handles
        // that like the derby finishing.
        if (!hrDerbyMgr.ApplyRoundFinish())
        {
            return false;
        }
        if (!hrDerbyMgr.isRoundEnd)
        {
            return false;
        }

        if (playRound != null)
        {
            // The first argument picks the home or away hitter; each report carries that hitter's
            // max distance and total count.
            sceneProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(true, 1, 1, playRound.homePlayer.maxDistance, playRound.homePlayer.totalCount);
            sceneProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(false, 1, 1, playRound.awayPlayer.maxDistance, playRound.awayPlayer.totalCount);
        }

        sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
        return true;
    }

    private bool OnSimulResult(Match.HRDerbyRound hrRound)
    {
        // A missing or invalid round logs an error, pauses the editor player through Debug.Break
        // and fails.
        if (hrRound == null || !hrRound.isValid)
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbySimulScene", hrRound != null ? hrRound.noRound : 0, hrRound != null ? hrRound.playIndex : 0);
            Debug.Break();
            return false;
        }

        int awayHomeRun = 0;
        float awayDistance = 0;
        // If the simulation yields nothing for a hitter, that hitter is left unset, yet the method
        // still returns true.
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.awayPlayer.player, out awayHomeRun, out awayDistance, false))
        {
            hrRound.awayPlayer.SetSimul(awayHomeRun, awayDistance);
            hrRound.awayPlayer.SetHomerun(awayHomeRun, awayDistance);
        }

        int homeHomeRun = 0;
        float homeDistance = 0;
        // Home is simulated after away so that ties can be broken against the away count: away 4
        // and home 4 becomes home 5.
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.homePlayer.player, out homeHomeRun, out homeDistance, false))
        {
            //시뮬결과에서 홈타자의 홈런이 같다면홈타자의 홈런 1증가
            if (homeHomeRun == awayHomeRun) homeHomeRun++;

            hrRound.homePlayer.SetSimul(homeHomeRun, homeDistance);
            hrRound.homePlayer.SetHomerun(homeHomeRun, homeDistance);
        }
        return true;
    }

    // ========================================================================== //
    private bool OnSimulTestResult(Match.HRDerbyRound hrRound, int round)
    {
        if (hrRound == null || !hrRound.isValid)
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbySimulScene", hrRound != null ? hrRound.noRound : 0, hrRound != null ? hrRound.playIndex : 0);
            Debug.Break();
            return false;
        }

        int awayHomeRun = 0;
        float awayDistance = 0;
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.awayPlayer.player, out awayHomeRun, out awayDistance, false))
        {
            if (hrRound.isUserCtrl)
            {
                awayHomeRun = 5;
            }

            hrRound.awayPlayer.SetSimul(awayHomeRun, awayDistance);
            hrRound.awayPlayer.SetHomerun(awayHomeRun, awayDistance);
        }

        int homeHomeRun = 0;
        float homeDistance = 0;
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.homePlayer.player, out homeHomeRun, out homeDistance, false))
        {
            if (hrRound.isUserCtrl)
            {
                if (hrRound.homePlayer.isUserCtrl)
                {
                    homeHomeRun = hrRound.noRound >= round ? awayHomeRun - 1 : awayHomeRun + 1;
                }
                else
                {
                    // For a computer home hitter the signs flip: noRound 2 with round 2 gives home
                    // 6 against away 5.
                    homeHomeRun = hrRound.noRound >= round ? awayHomeRun + 1 : awayHomeRun - 1;
                }
            }

            //시뮬결과에서 홈타자의 홈런이 같다면홈타자의 홈런 1증가
            if (homeHomeRun == awayHomeRun) homeHomeRun++;

            hrRound.homePlayer.SetSimul(homeHomeRun, homeDistance);
            hrRound.homePlayer.SetHomerun(homeHomeRun, homeDistance);
        }
        return true;
    }
    //------------------------------------------------------------------------------------//
}
