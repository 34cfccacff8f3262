/*
 * Finishes the season home run derby by simulating each round play that has no result yet, then
 * sends the derby end request. OnFinish walks rounds and play indexes through hrDerbyMgr.rounds.
 * OnResult draws home run counts for both players, gives home one more on a tie and stores the
 * round back. If OnFinish returns false, Enter logs an error and pauses the editor instead of
 * sending.
 */
using System;
using UnityEngine;
using Match;

public class SeasonHRDerbyFinishScene : SeasonSubScene
{
    public SeasonHRDerbyFinishScene(SeasonScene root) : base(root, Type.HRDerbyFinish)
    {
    }

    Season.HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }
    public override void Enter()
    {
        base.Enter();

        if (OnFinish())
        {
            this.sceneProtocol.OnSend_R_SEASON_HRDERBY_END();
        }
        else
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", "SeasonHRDerbyFinishScene");
            Debug.Break();
        }
    }
    public override void Exit()
    {
        base.Exit();
    }
    /// <summary>
    /// Back is reported as handled and nothing else happens.
    /// </summary>
    public override bool OnBack()
    {
        return true;
    }

    private bool OnFinish()
    {
        bool result = true;

        // Round and play numbers in the lookup both start at 1. Plays are fetched until GetRound
        // returns null; for example, a round with two plays is probed at 1 and 2 and stops at 3.
        for (int iRound = 0; iRound < hrDerbyMgr.info.noMaxRound; ++iRound)
        {
            int playIndex = 1;
            HRDerbyRound hrRound = null;

            do
            {
                hrRound = hrDerbyMgr.rounds.GetRound(iRound + 1, playIndex++);

                if (null != hrRound && false == hrRound.isResult)
                {
                    result |= OnResult(hrRound);
                }

            } while (null != hrRound);
        }

        return result;
    }
    private bool OnResult(HRDerbyRound hrRound)
    {
        if(false == hrRound.isValid)
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbyFinishScene", hrRound.noRound, hrRound.playIndex);
            Debug.Break();

            return false;
        }

        // 1. 어웨이
        int awayValue = 0;
        float awayRecord = 0;
        if (true == Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.awayPlayer.player, out awayValue, out awayRecord))
        {
            hrRound.awayPlayer.SetHomerun(awayValue, awayRecord, 0, 0);
        }

        // 2. 홈
        int homeValue = 0;
        float homeRecord = 0;
        if (true == Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.homePlayer.player, out homeValue, out homeRecord))
        {
            // Matching counts are split by giving home one more; for example, 5 and 5 become away
            // 5 and home 6.
            if(homeValue == awayValue)
            {
                homeValue++;
            }

            hrRound.homePlayer.SetHomerun(homeValue, homeRecord, 0, 0);
        }
        
        hrRound.OnResult();

        hrDerbyMgr.rounds.SetPlayer(hrRound);

        // True for rounds that are not under user control.
        return (false == hrRound.isUserCtrl);
    }
}
