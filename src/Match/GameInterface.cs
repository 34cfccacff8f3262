using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Hub between a match and its UI. UI scripts register handlers by event name; the game raises
	/// its events through the On* methods, which run the handlers of the same name. The input
	/// methods (swing, pitch, run, throw, mode changes) carry the UI's requests back to the game.
	/// </summary>
	public class GameInterface
	{
		public delegate void dgOnInterface(object[] args);

		Dictionary<string, dgOnInterface> delegates = new Dictionary<string, dgOnInterface>();

		/// <summary>Whose penalty is shown; a value of PaneltyType.</summary>
		public byte paneltyType { get; set; }

		GameManager gameMgr { get { return Instance.gameMgr; } }
		GameInfo gameInfo { get { return gameMgr.gameInfo; } }
		MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

		public void Initialize()
		{
			delegates.Clear();
			paneltyType = (byte)PaneltyType.None;
		}

		#region Delegates
		/// <summary>Adds the handler to the event; adding it twice runs it twice.</summary>
		public void AddDelegate(string name, dgOnInterface dg)
		{
			dgOnInterface cur;
			delegates.TryGetValue(name, out cur);
			delegates[name] = cur + dg;
		}

		/// <summary>Attaches the handler to the event once; attaching it again keeps one copy.</summary>
		public void AttachDelegate(string name, dgOnInterface dg)
		{
			dgOnInterface cur;
			delegates.TryGetValue(name, out cur);
			delegates[name] = (cur - dg) + dg;
		}

		public void ExeDelegate(string name, params object[] args)
		{
			dgOnInterface dg;
			if (delegates.TryGetValue(name, out dg) && dg != null)
				dg(args);
		}
		#endregion

		#region Game -> UI
		public void OnReset() { ExeDelegate("OnReset"); }
		public void RefreshPlayerStatus() { ExeDelegate("RefreshPlayerStatus"); }
		public void RefreshPlayerRecord() { ExeDelegate("RefreshPlayerRecord"); }
		public void OnRefreshScoreBoard() { ExeDelegate("OnRefreshScoreBoard"); }
		public void OnRefreshFormShift() { ExeDelegate("OnRefreshFormShift"); }

		/// <summary>The handlers read the result and the player, so both are always passed.</summary>
		public void OnTurnResult(TurnResult result, Player player = null)
		{
			ExeDelegate("OnTurnResult", result, player);
		}

		public void OnShowExclamationError(Player player, bool isPitcher = false)
		{
			ExeDelegate("OnShowError", player, GameErrorUI.MarkType.Exclamation, isPitcher ? GameErrorUI.ShowType.Pitcher : GameErrorUI.ShowType.Defender);
		}

		public void OnShowQuestionError(Player player, bool isPitcher = false)
		{
			ExeDelegate("OnShowError", player, GameErrorUI.MarkType.Question, isPitcher ? GameErrorUI.ShowType.Pitcher : GameErrorUI.ShowType.Defender);
		}

		public void OnShowEmoticon(int emoticonID, bool isAttackTeam) { ExeDelegate("OnShowEmoticon", emoticonID, isAttackTeam); }
		public void OnPlayerChange(List<ChangeData> changeList) { ExeDelegate("OnPlayerChange", changeList); }
		public void OnGamePause() { ExeDelegate("OnGamePause"); }
		public void OnGameEnd(GameMode gameMode, PlayModuleType moduleType) { ExeDelegate("OnGameEnd", gameMode, moduleType); }
		public void OnGameExit(GameMode gameMode, PlayModuleType moduleType) { ExeDelegate("OnGameExit", gameMode, moduleType); }

		// Home run modes
		public void OnStartTime(float time) { ExeDelegate("OnStartTime", time); }
		public void OnBurningStart() { ExeDelegate("OnBurningStart"); }
		public void OnShield() { ExeDelegate("OnShield"); }
		public void OnSpecialBall(int specialBallID) { ExeDelegate("OnSpecialBall", specialBallID); }
		public void OnStadiumHR(bool stadiumLeft, bool stadiumCenter, bool stadiumRight) { ExeDelegate("OnStadiumHR", stadiumLeft, stadiumCenter, stadiumRight); }
		public void OnBullsEye(bool left, bool center, bool right) { ExeDelegate("OnBullsEye", left, center, right); }

		public void OnHRResult(HRGameResult type, int value, int subValue = 0, int rate = 0)
		{
			ExeDelegate("OnHRHitResult", type, value, subValue, rate);
		}
		#endregion

		#region UI -> Game
		/// <summary>
		/// Stops or restarts the match clock where the game may stop (GameManager.isGameStop); a
		/// stop called by the player sounds the time call.
		/// </summary>
		public void OnTime(bool isStop, bool isCallTime = false)
		{
			gameInfo.isGameStop = isStop;
			if (gameMgr.isGameStop)
			{
				Time.timeScale = 0f;
				if (isCallTime && gameMgr.gameSound != null)
					gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
			}
			else if (!isStop && gameMgr.gameModule.curModule != null)
			{
				Time.timeScale = gameMgr.gameModule.curModule.CalcTimeScale(gameMgr.GetGameState());
			}
		}

		/// <summary>
		/// A click during the player status view, which a local manual game waits in, starts the
		/// pitch. Network games leave that view on their own clock.
		/// </summary>
		public bool OnSkip()
		{
			if (gameMgr.GetGameState() != StateType.PlayerStatusView || !gameMgr.isManualGame || gameMgr.isNetworkGame)
				return false;

			gameMgr.SetGameState(StateType.PitchAndSteal);
			return true;
		}

		/// <summary>
		/// The batter is set against a pitcher the player does not control, so that pitcher
		/// picks a pitch and throws. Network modules time this themselves.
		/// </summary>
		public void OnBatterReady()
		{
			if (gameMgr.GetGameState() != StateType.PitchAndSteal || gameInfo.isPitchStart)
				return;
			if (gameMgr.isNetworkGame || gameMgr.defenseTeam.isControl)
				return;

			gameInfo.isPitchStart = true;
			gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetRandomPitchID();
			gameMgr.OnSelectPitchType();
			gameMgr.SetGameState(StateType.ThrowWait);
		}

		public void OnPitchStart()
		{
			gameInfo.isPitchStart = true;
		}

		public void OnPitch(Vector2 pitchingPos, PitchType type, PitchRelease release, float value, float speed)
		{
			gameInfo.isPitchStart = true;
			gameInfo.pitchIndicatorPos = pitchingPos;
			gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetPitchID(type);
			gameInfo.pitchRelease = release;
			gameInfo.releaseRate = value;
			gameInfo.ballSpeedRate = speed;
			gameMgr.OnSelectPitchType();
			gameMgr.SetGameState(StateType.ThrowWait);
		}

		/// <summary>Intentional walk: the pitch is thrown as four balls.</summary>
		public void OnBallsThrow()
		{
			gameInfo.isPitchStart = true;
			gameInfo.hitResult = HitResult.Balls;
			gameMgr.OnSelectPitchType();
			gameMgr.SetGameState(StateType.ThrowWait);
		}

		/// <summary>Pickoff throw to the given base instead of a pitch.</summary>
		public void OnHold(BaseType type)
		{
			gameInfo.isPitchStart = true;
			gameInfo.holdBase = type;
			gameInfo.DecHoldCount();
			gameMgr.SetGameState(StateType.ThrowWait);
		}

		public void OnSteal(E_PLAYER_POSITION runner, bool steal)
		{
			gameMgr.SetStealToggle(runner, steal);
		}

		/// <summary>Swing of the batter; isAI marks the AI's swing. One swing per pitch.</summary>
		public void OnSwing(bool isAI = false)
		{
			// The player's input counts only while the player's team bats.
			if (!isAI && (gameInfo.isSwing || !gameMgr.attackTeam.isControl))
				return;

			// The AI's at-bat (GameManager.CalcAIPitchAndSteal) has already swung at this pitch:
			// that swing plays as it was worked out.
			if (!gameInfo.isSwing)
			{
				gameInfo.hitRatio = gameMgr.ballMgr.pitchRatio;
				gameMgr.playerMgr.OnSwing(gameInfo.hitIndicatorPos);
				// Declined before the pitch is in the air: the batter does not swing.
				if (!gameInfo.isSwing)
					return;
			}
			gameInfo.swingType = gameMgr.GetHitSwingMotion();
			gameMgr.playerMgr.Pre_Calculate_Defense();
			gameMgr.OnSwing();
			matchProtocol.OnSend_N_MATCH_SWING();
		}

		/// <summary>Bunt contact of a held bunt; isAI marks the AI's bunt.</summary>
		public void OnBunt(bool isAI)
		{
			// The player's input counts only while the player's team bats.
			if (!isAI && (gameInfo.isSwing || !gameMgr.attackTeam.isControl))
				return;

			// As for the swing, a bunt the AI's at-bat worked out plays as it was.
			if (!gameInfo.isSwing)
			{
				gameInfo.hitRatio = gameMgr.ballMgr.pitchRatio;
				gameMgr.playerMgr.OnBunt();
				// Declined before the pitch is in the air: the batter does not bunt.
				if (!gameInfo.isSwing)
					return;
			}
			gameInfo.swingType = gameMgr.GetHitSwingMotion(true);
			gameMgr.playerMgr.Pre_Calculate_Defense(true);
			gameMgr.OnBunt();
			matchProtocol.OnSend_N_MATCH_SWING();
		}

		public void OnPressBunt(BuntType type)
		{
			SetBuntReady(true, type);
		}

		public void OnReleaseBunt(BuntType type)
		{
			SetBuntReady(false, type);
		}

		void SetBuntReady(bool ready, BuntType type)
		{
			// The AI's worked-out bunt still takes its stance.
			if (gameInfo.isSwing && !gameInfo.aiBunt)
				return;

			gameInfo.isBuntReady = ready;
			gameInfo.buntType = type;
			Player batter = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			if (batter != null)
				batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), ready ? 1 : 0);
			matchProtocol.OnSend_N_MATCH_BUNT();
		}

		/// <summary>Sends the runner before the base on (go) or the runner past it back to it.</summary>
		public void OnRun(BaseType type, bool go)
		{
			int targetBase = (int)type + 1;
			PlayerAIAttack runner = gameMgr.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(go ? targetBase - 1 : targetBase + 1);
			if (runner != null)
				gameMgr.playerMgr.runnerMgr.SetBaseRun(runner.m_Player.playerRole, targetBase);
		}

		/// <summary>All runners go one base on, lead runner first, or all go back.</summary>
		public void OnRunAll(bool go)
		{
			if (go)
			{
				OnRun(BaseType.Base_H, true);
				OnRun(BaseType.Base_3, true);
				OnRun(BaseType.Base_2, true);
			}
			else
			{
				gameMgr.playerMgr.runnerMgr.SetReturnBase();
			}
		}

		/// <summary>Throw of the fielder holding the ball; Max asks for the relay man.</summary>
		public void OnThrow(BaseType type)
		{
			gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(ToActionBase(type));
		}

		/// <summary>The catcher throws to the base the lead runner steals.</summary>
		public void OnStealThrow()
		{
			StealBaseInfo steal = gameInfo.stealInfo;
			BaseType type = steal.steal3BtoHome ? BaseType.Base_H : steal.steal2Bto3B ? BaseType.Base_3 : BaseType.Base_2;
			gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(ToActionBase(type));
		}

		static DEFENSE_ACTION_BASE ToActionBase(BaseType type)
		{
			switch (type)
			{
			case BaseType.Base_1: return DEFENSE_ACTION_BASE.Base1;
			case BaseType.Base_2: return DEFENSE_ACTION_BASE.Base2;
			case BaseType.Base_3: return DEFENSE_ACTION_BASE.Base3;
			case BaseType.Base_H: return DEFENSE_ACTION_BASE.BaseH;
			default: return DEFENSE_ACTION_BASE.Relay;
			}
		}

		public void OnSwitchDefenseFormation(int formationID)
		{
			gameMgr.defenseTeam.defenseForm.formationId = formationID;
			gameMgr.AdjustDefenseFormation();
			matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
		}

		public void OnSendEmoticon(int emoticonID, bool isAttackTeam)
		{
			if (gameMgr.isNetworkGame)
				matchProtocol.OnSend_N_MATCH_EMOTICON(emoticonID, isAttackTeam);
			OnShowEmoticon(emoticonID, isAttackTeam);
		}

		/// <summary>Switches the simulation between its two speeds.</summary>
		public void OnSimulationSpeed()
		{
			gameInfo.simulaionSpeed = gameInfo.simulaionSpeed == 0 ? 1 : 0;
			GameSetting.UpdateSetting(SettingType.SimulGameSpeed, gameInfo.simulaionSpeed);
			if (!gameInfo.isGameStop)
				OnTime(false);
		}

		public void OnViewCamChange()
		{
			gameMgr.gameCamera.ActiveViewCamera();
			ExeDelegate("OnResizeStrikeZone");
		}
		#endregion

		#region Player change
		public void OnChangePlayer()
		{
			if (gameMgr.isNetworkGame)
			{
				matchProtocol.OnSend_N_MATCH_PAUSE(true);
				return;
			}
			gameInfo.isMyPause = true;
			gameMgr.SetGameState(StateType.Pause);
		}

		public void OnChangePlayerCancel()
		{
			gameInfo.isMyPause = false;
			if (gameMgr.isNetworkGame)
				matchProtocol.OnSend_N_MATCH_PAUSE(false);
		}

		/// <summary>Joins the opponent's substitution pause.</summary>
		public void OnChangePlayerMeToo()
		{
			matchProtocol.OnSend_N_MATCH_PAUSE(true);
		}

		public void OnChangePlayerComplete(List<ChangeData> changeList)
		{
			matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, changeList);
		}
		#endregion

		#region Play modules
		/// <summary>
		/// The mode changes take effect at the next game state. From the menu (byMenu) during
		/// PitchAndSteal, which waits for input, the change happens at once.
		/// </summary>
		public void OnManualMode(bool byMenu)
		{
			ChangeModule(PlayModuleType.Single, PlayModuleType.Network, PlayModuleType.ClubOccupy, byMenu, false);
		}

		public void OnViewMode(bool byMenu)
		{
			ChangeModule(PlayModuleType.SingleView, PlayModuleType.NetworkView, PlayModuleType.ClubOccupyView, byMenu, false);
		}

		public void OnSimulataionMode(bool byMenu)
		{
			ChangeModule(PlayModuleType.SingleAI, PlayModuleType.NetworkAI, PlayModuleType.ClubOccupyAI, byMenu, true);
			if (!byMenu)
				ExeDelegate("OnChangeSimulation");
		}

		public void OnCancleModuleChange()
		{
			gameMgr.ChangeModule(gameMgr.curModuleType);
		}

		void ChangeModule(PlayModuleType single, PlayModuleType network, PlayModuleType club, bool byMenu, bool anyGame)
		{
			PlayModuleType cur = gameMgr.curModuleType;
			PlayModuleType type = gameMgr.isNetworkGame ? network
				: (cur == PlayModuleType.ClubOccupy || cur == PlayModuleType.ClubOccupyAI || cur == PlayModuleType.ClubOccupyView) ? club
				: single;

			StateType state = gameMgr.GetGameState();
			bool now = byMenu && (anyGame || gameMgr.isLocalGame)
				&& (state == StateType.PitchAndSteal || state == StateType.BenchClearing_Test);
			gameMgr.ChangeModule(type, now);
		}
		#endregion
	}
}
