/*
 * Runs a whole season match as a simulation inside Enter, then switches straight to the match
 * finish sub scene. Enter initializes and loads the shared Match instance, rebuilds the game from
 * the loader when one exists, hooks the game-end send callback, runs the simulator and sends the
 * game end. Exit hides the waiting UI and destroys the Match instance.
 */
using UnityEngine;
using System;
using Match;

/**
 * @brief   Season match simulate scene
 */
public class SeasonMatchSimulScene : SeasonSubScene
{
    /// <summary>
    /// A static delegate created on first use and kept across entries, so the same handler object
    /// is assigned to GameKeeper.onSendGameEnd each time.
    /// </summary>
    private static GameKeeper.dgOnSend  hs;

    public SeasonMatchSimulScene(SeasonScene root) : base(root, SeasonSubScene.Type.MatchSimul)
    {
    }

    private GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    

    //-------------------------------------------------------------------------------------------------
    //! @brief  Enter
    public override void    Enter()
    {
        base.Enter();
        
        WaitingUI.Active(true);

        // init match player controller
        Match.Instance.Initialize(seasonMgr.matchDataMgr, null, true);
        Match.Instance.Loading();

        // 경기 정보를 재구축한다.
        if (seasonMgr.matchDataMgr.gameLoader != null) 
            seasonMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);

        /* TENTH_INNING 시뮬레이션 보완 */
        if (gameMgr.gameKeeper != null) {
            // The callback is assigned before the simulator starts and before
            // OnSend_INGAME_GAMEEND is called below.
            if (hs == null)  hs = new GameKeeper.dgOnSend(SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND);
            GameKeeper.onSendGameEnd = hs;
        }

		// 시뮬을 시작 한다.
        Match.Instance.matchSimulator.Start();
			
        gameMgr.gameKeeper.ResetSimul();		
        GameKeeper.OnSend_INGAME_GAMEEND();   

        // The status is set to MatchFinish before switching to the MatchFinish sub scene.
        seasonMgr.OnStatus(SeasonStatus.MatchFinish);
        sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
    }

    public override void    Execute()
    {
    }

    public override void    Exit()
    {
        WaitingUI.Active(false);
        Match.Instance.Destroy();

        base.Exit();
    }

    public override bool    OnBack()
    {
        return true;
    }
}
