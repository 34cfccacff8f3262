/*
 * Drives the match loading state. Enter takes the match data, building a test setup when none
 * exists, initializes the Match singleton with an async loader and queues two load steps. Execute
 * refreshes the loading image each tick and hands control back to the scene once the loader is
 * done. The first load step wires the module UI, picks the main client and the AI-controlled
 * teams, and binds the GameKeeper send hooks for the current game mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLoadScene : IState 
{
    public GameLoadScene(GamePlayScene _scene)
    {
        scene = _scene;
    }

    private GamePlayScene scene { get; set; }
    /// <summary>
    /// These read through the scene on every access, so they reflect whatever the scene holds at
    /// call time.
    /// </summary>
    private GamePlaySceneUI sceneUI { get { return scene.sceneUI; } }
	private GamePlaySceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

	/// <summary>
	/// These read the Match singleton on every access rather than caching it, so they reflect its
	/// state after Match.Instance.Initialize has run.
	/// </summary>
	private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.RescLoader loader { get { return Match.Instance.rescLoader; } }

    private bool isAsyncLoad { get { return true; } }


    /// <summary>
    ///	Enter
    /// </summary>
	public void Enter()
	{
        Match.RescLoader.LOG(">>> game load scene enter.................................................");

        Match.DataManager gDataMgr = GameData.matchDataMgr;
        // When GameData has no match data, an Editor-mode test setup is built so the scene can
        // still load.
        if (null == gDataMgr)  BuildTestMatchData(out gDataMgr);

        OnApplyMatch(gDataMgr, isAsyncLoad);

        // NOTE : 최초 1회 
        if (null != loader)  LoadingImageUI.Doing(loader.loadRatio);
	}

    /// <summary>
    ///	Execute
    /// </summary>
    public void Execute()
    {
        // Runs every tick. It refreshes the progress display, then hands off to the scene once the
        // loader reports done. With a null loader nothing advances.
        if (null != loader)  LoadingImageUI.Doing(loader.loadRatio);

        if (null != loader && true == loader.isDone)
        {
            scene.OnLoadFinish();
        }
    }

    /// <summary>
    ///	Exit
    /// </summary>
    public void Exit()
    {
        LoadingImageUI.Close();

        Match.RescLoader.LOG("<<< game load scene exit..................................................");
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    public void Break()
    {
        // The loader is broken first, and then Exit closes the loading image, so an aborted load
        // ends the same way as a normal one.
        if (null != loader) loader.Break();

        Exit();
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    private void OnApplyMatch(Match.DataManager gDataMgr, bool isAsync)
    {
        // A null loader is passed only when the load is not asynchronous, and isAsyncLoad always
        // returns true, so this always builds a RescAsyncLoader.
        Match.RescLoader loader = (isAsync) ? new Match.RescAsyncLoader(scene) : (null);

        // Load steps are registered and loading is started only when initialization succeeds;
        // otherwise nothing is queued.
        if (true == Match.Instance.Initialize(gDataMgr, loader, false))
        {
            Match.RescLoader.ADD(Match.RescType.Match, LoadMatch01);
            Match.RescLoader.ADD(Match.RescType.Match, LoadMatch02);

            Match.Instance.Loading();
        }

    }

    private bool LoadMatch01()
    {
        // Module
        gameMgr.gameModuleUI.onGetModuleUI = sceneUI.CreateModuleUI;
        // ChangeModule runs only after the factory line above is assigned, so the module switch
        // can build its UI through sceneUI.CreateModuleUI.
        gameMgr.ChangeModule(dataMgr.moduleType, true);

        // NOTE : 클라이언트 구분         
        if (Match.PlayModuleType.Single == gameMgr.curModuleType ||
            Match.PlayModuleType.SingleView == gameMgr.curModuleType ||
            Match.PlayModuleType.TurnVersus == gameMgr.curModuleType ||
            true == gameMgr.isTutorial || 
			true == gameMgr.isHomerun
			)
        {
            // Locally driven modules, tutorials and homerun games make this the main client. Any
            // team not flagged as the player's own is handed to the AI.
            gameMgr.gameInfo.mainClient = true;

            if (false == gameMgr.homeTeam.isMyTeam )  gameMgr.homeTeam.controlType = Match.ControlType.AI;
            if (false == gameMgr.awayTeam.isMyTeam )  gameMgr.awayTeam.controlType = Match.ControlType.AI;
        }
        else if (Match.PlayModuleType.SingleAI == gameMgr.curModuleType)
        {	// NOTE:  SINGLEAI_PLAY 는 무조건 Server 클라 
            gameMgr.gameInfo.mainClient = true;

            // Both sides go to the AI here, whichever team is the player's.
            gameMgr.homeTeam.controlType = Match.ControlType.AI;
            gameMgr.awayTeam.controlType = Match.ControlType.AI;
        }
        else
        {
            // Every other module type, such as Network, makes this a non-main client and leaves
            // team control types unchanged.
            gameMgr.gameInfo.mainClient = false;
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        if (null != gameMgr.gameKeeper)
        {
			// The GameKeeper hooks are static, so only the current mode's hooks are overwritten
			// and any hook not set here keeps its earlier value. Season and TurnVersus route both
			// turn end and game end to the same turn-end sender.
			if( Match.Instance.gameMode == Match.GameMode.Season )
			{
	            Match.GameKeeper.onSendTurnEnd = sceneProtocol.OnSend_N_SEASON_INGAME_TURNEND;
	            Match.GameKeeper.onSendGameEnd = sceneProtocol.OnSend_N_SEASON_INGAME_TURNEND;
	            Match.GameKeeper.onSendInningChange = sceneProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE;
	            Match.GameKeeper.onSendPlayerChange = sceneProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE;
				Match.GameKeeper.onSendPlayType = sceneProtocol.OnSend_N_SEASON_PLAYTYPE;

				Match.GameKeeper.onSendHrDerbyMatchStart = sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART;
				Match.GameKeeper.onSendHrDerbyThrow = sceneProtocol.OnSend_N_SEASON_HRDERBY_THROW;
				Match.GameKeeper.onSendHrDerbyHitResult = sceneProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT;
				Match.GameKeeper.onSendHrDerbyMatchEnd = sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND;
			}
			else if( Match.Instance.gameMode == Match.GameMode.HomerunMode )
			{
				Match.GameKeeper.onSendHrModeData = sceneProtocol.OnSend_N_HOMERUNMODE_DATA;
			}
            else if (Match.Instance.gameMode == Match.GameMode.TurnVersus)
            {
                Match.GameKeeper.onSendTurnEnd = sceneProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END;
                Match.GameKeeper.onSendGameEnd = sceneProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END;
                Match.GameKeeper.onSendInningChange = sceneProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END;
                Match.GameKeeper.onSendPlayerChange = sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        // Game
        if (null != dataMgr.gameLoader)
        {
            // Applies the loaded game data to the game manager; this is skipped when the data
            // manager has no gameLoader.
            dataMgr.gameLoader.ApplyMatchGame(gameMgr, false);
        }

        return (true);
    }

    private bool LoadMatch02()
    {
        // This is the second queued step; it does no work and only reports success.
        return (true);
    }

    private void BuildTestMatchData(out Match.DataManager gameDataMgr)
    {
        Debug.LogWarning("### test setting @@@");

        // The test data uses Editor mode and a fixed stadium ID for each project. Other project
        // types keep whatever stadiumID Initialize left.
        gameDataMgr = new Match.DataManager(Match.GameMode.Editor);
		gameDataMgr.Initialize();

        /////////////////////////////////////////////////////////////////////////     env setting
        if (Config.project == Config.ProjectType.MLB)
        {
            gameDataMgr.setInfo.stadiumID = 210019;
        }
        else if (Config.project == Config.ProjectType.KBO)
        {
            gameDataMgr.setInfo.stadiumID = 200001;
        }
        else if (Config.project == Config.ProjectType.CPBL)
        {
            gameDataMgr.setInfo.stadiumID = 220001;
        }

        // One AI team is built for each FieldType value, using the lineup at the same index, and
        // only index 0 passes true as the last argument. If the list has fewer than two entries,
        // no teams are built at all.
        List<SeasonTeamLineupData> lstTeams = SeasonTeamLineupTBL.GetDataList(true);
        if (2 <= lstTeams.Count)
        {
            for (int i = 0; i < (int)FieldType.Max; i++)
            {
                // NOTE : Test env 
                TeamFactory.BuildSeasonAITeam(gameDataMgr, (FieldType)i, lstTeams[i].teamID, 0, 1, 1, (0 == i) ? true : false);
            }
        }

    }
}
