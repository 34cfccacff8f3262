/*
 * Runs the occupation match as a simulation. Enter loads the occupy match data into the match
 * engine, runs it and sends the game end. It then shows a timed message whose callback reports the
 * final score to the server. The waiting indicator raised on Enter is lowered on Exit.
 */
using Club;
using Manage;
using System;
using UnityEngine;

public class ClubOccupySimulScene : ClubSubScene
{
    public ClubOccupySimulScene(ClubScene root) : base(root, Type.OccupyMatchSimul, false, false) { }

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Enter()
    {
        base.Enter();

        WaitingUI.Active(true);

        Match.Instance.Initialize(clubMgr.occupyMgr.matchDataMgr, null, true);
        Match.Instance.Loading();

        if (clubMgr.occupyMgr.matchDataMgr.gameLoader != null)
        {
            clubMgr.occupyMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
        }

        if (gameMgr.gameKeeper != null)
        {
            // Assigned before the simulator starts, so the keeper's game-end send is routed to the
            // club occupy turn-end request.
            Match.GameKeeper.onSendGameEnd = sceneProtocol.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND;
        }

        Match.Instance.matchSimulator.Start();

        gameMgr.gameKeeper.ResetSimul();

		Match.GameKeeper.OnSend_INGAME_GAMEEND();

		MessageUI.Active(911177, SystemDefine.SeasonAutoStartDelay, true, false, OnMatchQuick);
    }

    public override void Exit()
    {
        WaitingUI.Active(false);

        base.Exit();
    }

    void OnMatchQuick()
    {
		// The scores are read from the match data's game result when the message calls back, after
		// the simulation has run.
		int stadiumID = occupyMgr.myClub.stadiumID;
		int nGameNo = occupyMgr.matchDataMgr.setInfo.gameNo;
		int homeScore = occupyMgr.matchDataMgr.gameResult.homeScore;
		int awayScore = occupyMgr.matchDataMgr.gameResult.awayScore;
		sceneProtocol.OnSend_R_CLUB_OCCUPY_MATCH_END(stadiumID, nGameNo, homeScore, awayScore);
    }
}
