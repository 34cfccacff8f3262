/*
 * Runs one baseball match as a script keyed by StateType. The game manager calls OnEnter, OnUpdate
 * and OnExit with the current state, and each dispatcher passes the call to a virtual handler for
 * that state, which subclasses can override. All handlers share one static CustomTimer that
 * OnEnter turns on. Update handlers compare its Time against the timing constants and then call
 * gameMgr.SetGameState to move on, usually after turning the timer off so the switch happens only
 * once. TurnEnd records the at-bat and picks what comes next: the next pitch, the next batter, an
 * inning change or the game's end. On-screen directions start through PlayDirection, which reports
 * their length in directionTime, and OnUpdate uses that length to pace any direction queued in
 * gameInfo.nextDirectionType.
 */
using UnityEngine;
using System.Linq;

namespace Match
{
	//-------------------------------------------------------------------------------------------------
	/**
	* @brief 기본 경기모드 모듈 클래스
	* @details 
	* - 경기의 기본적인 기능 및 타이밍을 처리 한다 <br/>
	*/
	public class SinglePlayModule : Module
	{
		/// <summary>
		/// The timing constants are in seconds and are compared against the shared timer's Time in
		/// the matching OnUpdate handler. Raising one makes that state hold longer before it calls
		/// SetGameState.
		/// </summary>
		protected				const		float		autoSkipTime					= 2;			// 스킵가능해지는 시간 (초)
		/// <summary>
		/// No state uses this as a wait. OnEnterThrow passes it to CheckRandomPer100 as the
		/// percentage chance that a Normal release plays the pitch-powder effect.
		/// </summary>
		protected				const		float		WaitTime						= 10.0f;		//대기시간
		protected				const		float		matchInfoTime					= 5;			//경기시작후 기다리는 시간
		protected				const		float		atkLineupTime					= 9;			//공격팀 라인업 연출을 보여주기 위해 대기하는 시간
		protected				const		float		defLineupTime					= 5;			//수비팀 라인업 연출을 보여주기 위해 대기하는 시간
		protected				const		float		pitcherAdmissionTime			= 5;			//등장연출후 보여지는 시간
		protected				const		float		batterAdmissionTime				= 4;			//등장연출후 보여지는 시간
		protected				const		float		throwEndTime					= 1;			//피칭공 사라진후 처리될때까지 얼마나 대기할지
		/// <summary>
		/// OnUpdateThrowEnd uses this only when a strikeout leaves fewer than three outs. Every
		/// other pitch result, including a strikeout that ends the inning, takes the throwEndTime
		/// path.
		/// </summary>
		protected				const		float		throwEndTime_SO					= 2;			//피칭공 사라진후 처리될때까지 얼마나 대기할지(아웃카운트 찰때만 그래서 3초)
		protected				const		float		stealTime						= 2;			//피칭공 사라진후 처리될때까지 얼마나 대기할지(도루상황시 저장하는 시간)
		/// <summary>
		/// OnUpdateHit waits Mathf.Min of this and 20% of the defense's CatchTargetTime for a
		/// non-homer. For example, a 2 s catch gives 0.4 s, and a 5 s catch is capped at 0.7 s.
		/// </summary>
		protected				const		float		hitDelayTime					= 0.7f;			// 처리되기 시작하는 시간 여부
		/// <summary>
		/// Used only for homers whose impactDistance is not past bigHomerunDistance. Bigger homers
		/// wait out the length of their own direction instead.
		/// </summary>
		protected				const		float		HitHomerunDelayTime				= 1;			//홈런처리까지 대기하는 시간
		protected				const		float		controlEndTime					= 2;			//컨트롤러블 끝나서 연출처리후 일정시간 대기하는 시간
		protected				const		float		turnEndTime						= 1;			//타석이 끝난후 처리될때까지 얼마나 대기할지
		protected				const		float		changeInningTime				= 4;			//이닝체인지시 화면연출 보여지는 시간
		protected				const		float		changePlayerTime				= 4;			//선수교체시 연출 보여지는 시간
		protected				const		float		homerunTime						= 6.5f;			//홈런연출시 보여지는 시간
		protected				const		float		scoreTime						= 2;			//득점연출시 연출 보여지는 시간
		protected				const		float		gameEndTime						= 3;			//경기종료후 보여지는 시간
		/// <summary>
		/// Used in OnUpdateThrowStart during an intentional walk with runners on base. With no
		/// runners, the pitcher's throw is triggered on the first update instead.
		/// </summary>
		protected				const		float		IBBTime							= 1.5f;			//고의4구시 잠시 대기후 연출 시작하는 시간
		/// <summary>
		/// Static, so every instance of this class and its subclasses shares one timer. A handler
		/// that sets Active to false freezes Time, because OnUpdate advances it only while Active
		/// is true.
		/// </summary>
		static					protected	CustomTimer	timer							= new CustomTimer();	// 타이머
		/// <summary>
		/// Counts unscaled-by-code Time.deltaTime seconds, but OnUpdate zeroes it on any frame with
		/// a touch, and on every frame for modules that do not report Network.
		/// </summary>
		protected				float		touchTime;
		/// <summary>
		/// Seconds since the last direction started. Every handler that starts a direction zeroes
		/// it, and OnUpdate compares it with directionTime before playing a queued direction.
		/// </summary>
		protected				float		directionPlayTime;
		/// <summary>
		/// Length of the last direction, written through PlayDirection's out parameter. OnEnter
		/// zeroes it on each state entry, so a queued direction can start on the next update.
		/// </summary>
		protected				float		directionTime;

		// Property
		protected	GameManager		gameMgr			{ get { return Instance.gameMgr; } }
		/// <summary>
		/// These properties read gameMgr on every access rather than caching. That means attackTeam
		/// and defenseTeam follow gameMgr after an inning change swaps the teams, for example in
		/// OnExitChangeInning right after gameMgr.ChangeInning.
		/// </summary>
		protected	GameInfo		gameInfo		{ get { return gameMgr.gameInfo; } }
		protected	GameSound		gameSound		{ get { return gameMgr.gameSound; } }
		protected	GameCamera		gameCamera		{ get { return gameMgr.gameCamera; } }
		protected	GameInterface	gameInterface	{ get { return gameMgr.gameInterface; } }
		protected	Team			defenseTeam		{ get { return gameMgr.defenseTeam; } }
		protected	Team			attackTeam		{ get { return gameMgr.attackTeam; } }
		protected	PlayerManager	playerMgr		{ get { return gameMgr.playerMgr; } }
		protected	AttackAIManager runnerMgr		{ get { return playerMgr.runnerMgr; } }
		protected	BallManager		ballMgr			{ get { return gameMgr.ballMgr; } }
		protected	AIPlayerFunction aiFunc			{ get { return gameMgr.aiPlayerFunc; } }
		protected	DefenseAIManager defenseAIMgr	{ get { return gameMgr.defenseAIMgr; } }
		/// <summary>
		/// Unlike the other properties, this one comes from Instance.dataMgr rather than the game
		/// manager.
		/// </summary>
		protected	GameResult		gameResult		{ get { return Instance.dataMgr.gameResult; } }

		/// <summary>
		/// True while a steal is still waiting for its camera to switch to ball tracking. ThrowEnd
		/// and Hold set it, and IsEnabledTurnEnd clears it once the switch is made.
		/// </summary>
		protected	bool			enableStealCam	{ get; set; }
		/// <summary>
		/// Set by OnEnterThrowEnd only for a strikeout. OnUpdateThrowEnd consumes it once, after
		/// 0.3 s, to call OnDirectionSO.
		/// </summary>
		protected	bool			throwEndDirection{ get; set; }


		// Methods
		public override bool Initialize()
		{
			// Each side's control type follows its isMyTeam flag alone: the user's team is Player,
			// the other is AI. If both teams carry the flag, both become Player.
			if( gameMgr.awayTeam.isMyTeam )
			{
				gameMgr.awayTeam.controlType = ControlType.Player;
			}
			else
			{
				gameMgr.awayTeam.controlType = ControlType.AI;
			}

			if( gameMgr.homeTeam.isMyTeam )
			{
				gameMgr.homeTeam.controlType = ControlType.Player;
			}
			else
			{
				gameMgr.homeTeam.controlType = ControlType.AI;
			}

			// 진행할 상태가 없을시 초기 상태로 지정한다
			if( gameMgr.GetGameState() == StateType.Max )
			{
				// StateType.Max means no state is pending. A state that is already set, for
				// example when resuming, is kept, and only a fresh match starts at MatchInfo.
				gameMgr.SetGameState( StateType.MatchInfo, false );
			}

			// The camera is unlocked before a camera is activated, and the AI play camera serves
			// as the default view until states choose their own.
			gameCamera.SetLock( false );
			gameCamera.ActiveCamera( CameraType.SingleAIPlayCamera );

			enableStealCam = true;

			if( GetModuleType() == PlayModuleType.Single )
			{
				// The global difficulty drops to CakeWalk only when the season level maps to
				// CakeWalk and the table is still at Original. Any other level already set is left
				// untouched.
				if( (GlobalConstLevel)Season.Utility.GetSeasonDifficultAISensitive(Singleton<SeasonManager>.Inst.seasonLevel) == GlobalConstLevel.CakeWalk &&
					GlobalConstTBL.level == GlobalConstLevel.Original )
				{
					GlobalConstTBL.SetLevel( GlobalConstLevel.CakeWalk );
				}

				// The play type is reported to GameKeeper only for the All play style, and only
				// when this module reports Single.
				if( gameInfo.playStyle == PlayStyle.All )
				{
					GameKeeper.OnSend_INGAME_PLAYTYPE( PlayType.Play );
				}
			}

			return true;
		}

		public override void Destroy()
		{

		}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.Single;
		}

		/// <summary>
		/// Picks a speed from GameSpeedTBL in two steps: a group by state, then a mode inside that
		/// group, where a network game wins over a manual game and auto play is the fallback. For
		/// example, Throw in a manual offline game gives ManualPlay_Throw_Speed. ThrowStart and
		/// every state not listed share the Defense speed entries.
		/// </summary>
		public override float CalcTimeScale( StateType state )
		{
			switch( state )
			{
			case StateType.PlayerStatusView:
			case StateType.PitchAndSteal:
			case StateType.ThrowWait:
			{
				if( gameMgr.isNetworkGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.Versus_Speed );
				}
				else if( gameMgr.isManualGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.ManualPlay_Speed );
				}

				return GameSpeedTBL.GetData( GameSpeedType.AutoPlay_Speed );
			}
			case StateType.Throw:
			{
				if( gameMgr.isNetworkGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.Versus_Throw_Speed );
				}
				else if( gameMgr.isManualGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.ManualPlay_Throw_Speed );
				}

				return GameSpeedTBL.GetData( GameSpeedType.AutoPlay_Throw_Speed );
			}
			case StateType.ThrowStart:
			default:
			{
				if( gameMgr.isNetworkGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.Versus_Defense_Speed );
				}
				else if( gameMgr.isManualGame )
				{
					return GameSpeedTBL.GetData( GameSpeedType.ManualPlay_Defense_Speed );
				}

				return GameSpeedTBL.GetData( GameSpeedType.AutoPlay_Defense_Speed );
			}
			}
		}

		/// <summary>
		/// Time.timeScale is set before the handler runs, so the handler and later updates run at
		/// the new speed. The timer is turned back on, directionTime is cleared, and
		/// gameMission.Control runs on every state entry. States without a case get only this
		/// shared setup.
		/// </summary>
		public override void OnEnter( StateType state )
		{
			Time.timeScale = CalcTimeScale( state );
			timer.Active = true;
			directionTime = 0;
			gameMgr.gameMission.Control( gameMgr );

			switch( state )
			{
			case StateType.Wait:
			case StateType.StartWait:
				OnEnterWait();
				break;
			case StateType.MatchInfo:
				OnEnterMatchInfo();
				break;
			case StateType.AttackLineupInfo:
				OnEnterAttackLineupInfo();
				break;
			case StateType.DefenseLineupInfo:
				OnEnterDefenseLineupInfo();
				break;
			case StateType.PitcherAdmission:
				OnEnterPitcherAdmission();
				break;
			case StateType.BatterAdmission:
				OnEnterBatterAdmission();
				break;
			case StateType.PlayerStatusView:
				OnEnterPlayerStatusView();
				break;
			case StateType.PitchAndSteal:
				OnEnterPitchAndSteal();
				break;
			case StateType.ThrowWait:
				OnEnterThrowWait();
				break;
			case StateType.ThrowStart:
				OnEnterThrowStart();
				break;
			case StateType.Throw:
				OnEnterThrow();
				break;
			case StateType.Hit:
				OnEnterHit();
				break;
			case StateType.ThrowEnd:
				OnEnterThrowEnd();
				break;
			case StateType.Hold:
				OnEnterHold();
				break;
			case StateType.Control:
				OnEnterControl();
				break;
			case StateType.TurnEnd:
				OnEnterTurnEnd();
				break;
			case StateType.HomeRun:
				OnEnterHomeRun();
				break;
			case StateType.Score:
				OnEnterScore();
				break;
			case StateType.ChangeInning:
				OnEnterChangeInning();
				break;
			case StateType.ChangeInningEnd:
				OnEnterChangeInningEnd();
				break;
			case StateType.ChangePlayer:
				OnEnterChangePlayer();
				break;
			case StateType.Pause:
				OnEnterPause();
				break;
			case StateType.GameEnd:
				OnEnterGameEnd();
				break;
			case StateType.GameExit:
				OnEnterGameExit();
				break;
			case StateType.BenchClearing_Test:
				OnEnterBenchClearing_Test();
				break;
			}
		}

		/// <summary>
		/// The timer advances only while it is Active, so handlers that turn it off keep Time
		/// frozen until the next OnEnter. The shared bookkeeping below runs before the state's own
		/// handler on every frame.
		/// </summary>
		public override void OnUpdate( StateType state )
		{
			if( timer.Active )
			{
				timer.AddDeltaTime();
			}

			// Both counters add scaled Time.deltaTime, so a higher time scale from CalcTimeScale
			// shortens real-time waits as well.
			touchTime += Time.deltaTime;
			directionPlayTime += Time.deltaTime;
			// For this module GetModuleType returns Single, never Network, so this reset runs
			// every frame. Only a module that reports Network, on a frame with no touches, lets
			// touchTime grow and leaves checkInput alone.
			if( 0 < Input.touchCount
			    || GetModuleType() != PlayModuleType.Network )
			{
				touchTime = 0;
				gameInfo.checkInput = false;
			}

			// A queued direction plays only after the previous one's length has passed. For
			// example, if directionTime is 3 and directionPlayTime passes 3, the counter restarts
			// and PlayDirection writes the new length into directionTime.
			if( gameInfo.nextDirectionType != IngameDirectionType.Max
			    && directionTime < directionPlayTime )
			{
				directionPlayTime = 0;
				gameMgr.PlayDirection( gameInfo.nextDirectionType, out directionTime );
			}

			switch( state )
			{
			case StateType.Wait:
			case StateType.StartWait:
				OnUpdateWait();
				break;
			case StateType.MatchInfo:
				OnUpdateMatchInfo();
				break;
			case StateType.AttackLineupInfo:
				OnUpdateAttackLineupInfo();
				break;
			case StateType.DefenseLineupInfo:
				OnUpdateDefenseLineupInfo();
				break;
			case StateType.PitcherAdmission:
				OnUpdatePitcherAdmission();
				break;
			case StateType.BatterAdmission:
				OnUpdateBatterAdmission();
				break;
			case StateType.PlayerStatusView:
				OnUpdatePlayerStatusView();
				break;
			case StateType.PitchAndSteal:
				OnUpdatePitchAndSteal();
				break;
			case StateType.ThrowWait:
				OnUpdateThrowWait();
				break;
			case StateType.ThrowStart:
				OnUpdateThrowStart();
				break;
			case StateType.Throw:
				OnUpdateThrow();
				break;
			case StateType.Hit:
				OnUpdateHit();
				break;
			case StateType.ThrowEnd:
				OnUpdateThrowEnd();
				break;
			case StateType.Hold:
				OnUpdateHold();
				break;
			case StateType.Control:
				OnUpdateControl();
				break;
			case StateType.TurnEnd:
				OnUpdateTurnEnd();
				break;
			case StateType.HomeRun:
				OnUpdateHomeRun();
				break;
			case StateType.Score:
				OnUpdateScore();
				break;
			case StateType.ChangeInning:
				OnUpdateChangeInning();
				break;
			case StateType.ChangeInningEnd:
				OnUpdateChangeInningEnd();
				break;
			case StateType.ChangePlayer:
				OnUpdateChangePlayer();
				break;
			case StateType.Pause:
				OnUpdatePause();
				break;
			case StateType.GameEnd:
				OnUpdateGameEnd();
				break;
			case StateType.BenchClearing_Test:
				OnUpdateBenchClearing_Test();
				break;
			}
		}

		/// <summary>
		/// Runs the handler for the state being left. GameExit has no case here or in OnUpdate, so
		/// its update and exit handlers are not reached from these dispatchers.
		/// </summary>
		public override void OnExit( StateType state )
		{
			switch( state )
			{
			case StateType.Wait:
			case StateType.StartWait:
				OnExitWait();
				break;
			case StateType.MatchInfo:
				OnExitMatchInfo();
				break;
			case StateType.AttackLineupInfo:
				OnExitAttackLineupInfo();
				break;
			case StateType.DefenseLineupInfo:
				OnExitDefenseLineupInfo();
				break;
			case StateType.PitcherAdmission:
				OnExitPitcherAdmission();
				break;
			case StateType.BatterAdmission:
				OnExitBatterAdmission();
				break;
			case StateType.PlayerStatusView:
				OnExitPlayerStatusView();
				break;
			case StateType.PitchAndSteal:
				OnExitPitchAndSteal();
				break;
			case StateType.ThrowWait:
				OnExitThrowWait();
				break;
			case StateType.ThrowStart:
				OnExitThrowStart();
				break;
			case StateType.Throw:
				OnExitThrow();
				break;
			case StateType.Hit:
				OnExitHit();
				break;
			case StateType.ThrowEnd:
				OnExitThrowEnd();
				break;
			case StateType.Control:
				OnExitControl();
				break;
			case StateType.TurnEnd:
				OnExitTurnEnd();
				break;
			case StateType.Hold:
				OnExitHold();
				break;
			case StateType.HomeRun:
				OnExitHomeRun();
				break;
			case StateType.Score:
				OnExitScore();
				break;
			case StateType.ChangeInning:
				OnExitChangeInning();
				break;
			case StateType.ChangeInningEnd:
				OnExitChangeInningEnd();
				break;
			case StateType.ChangePlayer:
				OnExitChangePlayer();
				break;
			case StateType.Pause:
				OnExitPause();
				break;
			case StateType.GameEnd:
				OnExitGameEnd();
				break;
			case StateType.BenchClearing_Test:
				OnExitBenchClearing_Test();
				break;
			}
		}

		#region Wait
		/// <summary>
		/// Shared by Wait and StartWait. Neither the update nor the exit handler changes state, so
		/// this class never leaves Wait by itself.
		/// </summary>
		protected virtual void OnEnterWait()
		{
			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.Wait_01, out directionTime );
		}

		protected virtual void OnUpdateWait()
		{

		}

		protected virtual void OnExitWait()
		{

		}

		#endregion

		#region MatchInfo
		/// <summary>
		/// The pitcher and fielders are created before SetDefensePlayer, so the defense AI gets
		/// them, and the interface is reset before its status and record are refreshed. This is the
		/// only state here that calls GameRecorder.OnGameStart.
		/// </summary>
		protected virtual void OnEnterMatchInfo()
		{
			GameSound.PlayBGMSound( BGMSoundType.InGameStart );
			GameRecorder.OnGameStart();
			playerMgr.CreatePitcher();
			playerMgr.CreateDefender();
			defenseAIMgr.SetDefensePlayer();
			gameInterface.OnReset();
			gameInterface.RefreshPlayerStatus();
			gameInterface.RefreshPlayerRecord();
			gameMgr.skillCasting.RefreshGamePlayers();
			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.Start, out directionTime );
			gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Openning );
		}

		protected virtual void OnUpdateMatchInfo()
		{
			// The timer is left running when the state changes, and OnEnter turns it on again for
			// the next state anyway.
			if( timer.Active && matchInfoTime < timer.Time )
			{
				gameMgr.SetGameState( StateType.AttackLineupInfo, false );
			}
		}

		protected virtual void OnExitMatchInfo()
		{
			
		}

		#endregion

		#region AttackLineupInfo
		/// <summary>
		/// Both lineup states follow the same pattern: play one direction, then after a fixed wait
		/// (atkLineupTime, then defLineupTime) step to the next intro state.
		/// </summary>
		protected virtual void OnEnterAttackLineupInfo()
		{
			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.Lineup_Att, out directionTime );
		}

		protected virtual void OnUpdateAttackLineupInfo()
		{
			if( timer.Active && atkLineupTime < timer.Time )
			{
				gameMgr.SetGameState( StateType.DefenseLineupInfo, false );
			}
		}

		protected virtual void OnExitAttackLineupInfo()
		{

		}
		#endregion

		#region DefenseLineupInfo
		protected virtual void OnEnterDefenseLineupInfo()
		{
			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.Lineup_Def, out directionTime );
		}

		protected virtual void OnUpdateDefenseLineupInfo()
		{
			if( timer.Active && defLineupTime < timer.Time )
			{
				gameMgr.SetGameState( StateType.PitcherAdmission, false );
			}
		}

		protected virtual void OnExitDefenseLineupInfo()
		{
			
		}
		#endregion

		#region PitcherAdmission
		/// <summary>
		/// One of four directions is chosen from two flags: the pitcher's throwing hand and whether
		/// an equipment effect is set. For example, a right-hander with an equipment set plays
		/// PitcherAdmissionEquip_R.
		/// </summary>
		protected virtual void OnEnterPitcherAdmission()
		{
			gameInterface.OnReset();

			directionPlayTime = 0;
			if( defenseTeam.pitcher.isLeftHand )
			{
				if( defenseTeam.pitcher.isSetEquipEffect == false )
					gameMgr.PlayDirection( IngameDirectionType.PitcherAdmission_L, out directionTime );
				else
					gameMgr.PlayDirection( IngameDirectionType.PitcherAdmissionEquip_L, out directionTime );
			}
			else
			{
				if( defenseTeam.pitcher.isSetEquipEffect == false )
					gameMgr.PlayDirection( IngameDirectionType.PitcherAdmission_R, out directionTime );
				else
					gameMgr.PlayDirection( IngameDirectionType.PitcherAdmissionEquip_R, out directionTime );
			}
		}

		protected virtual void OnUpdatePitcherAdmission()
		{
			// The timer is turned off before the switch so this fires once. OnEnter turns it back
			// on for BatterAdmission.
			if( timer.Active && pitcherAdmissionTime < timer.Time )
			{
				timer.Active = false;
				gameMgr.SetGameState( StateType.BatterAdmission, false );
			}
		}

		protected virtual void OnExitPitcherAdmission()
		{
			
		}
		#endregion

		#region BatterAdmission

		/// <summary>
		/// When CheckPlayerChange returns true, the timer is stopped and nothing else runs. Because
		/// OnUpdateBatterAdmission needs timer.Active, it then never leaves this state itself, and
		/// no batter is created here. The state changes only through whatever else calls
		/// SetGameState.
		/// </summary>
		protected virtual void OnEnterBatterAdmission()
		{
			if( gameMgr.CheckPlayerChange() )
			{
				timer.Active = false;
				return;
			}

			// The batter is created first, because the at-bat record, the interface refresh and
			// the item effects below all read curBatter.
			playerMgr.CreateBatter();
			GameRecorder.OnEnterAtBat( attackTeam.curBatter, defenseTeam.pitcher );
			gameInterface.OnReset();
			gameInterface.RefreshPlayerRecord();
			playerMgr.ActiveSetItemEffect( true, true, false );

			directionPlayTime = 0;
			if( attackTeam.curBatter.isLeftHand )
			{
				if( attackTeam.curBatter.isSetEquipEffect == false )
					gameMgr.PlayDirection( IngameDirectionType.BatterAdmission_L, out directionTime );
				else
					gameMgr.PlayDirection( IngameDirectionType.BatterAdmissionEquip_L, out directionTime );
			}
			else
			{
				if( attackTeam.curBatter.isSetEquipEffect == false )
					gameMgr.PlayDirection( IngameDirectionType.BatterAdmission_R, out directionTime );
				else
					gameMgr.PlayDirection( IngameDirectionType.BatterAdmissionEquip_R, out directionTime );
			}

			// Resets the crowd to its normal idle loop, stopping a full-count loop left over from
			// the previous at-bat, and plays commentary keyed by the batter's player number.
			gameSound.StopCheer();
			gameMgr.PlayCheer();
			gameSound.StopSound( EffectSoundType.CrowdIdleFullcount );
			gameSound.PlaySound( EffectSoundType.CrowdIdle );
			gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.BatterAdmission, attackTeam.curBatter.playerBase.playerNO );
			// The formation is reset before it is adjusted, so each new batter starts from the
			// default setup rather than the last batter's shifts.
			defenseTeam.defenseForm.Reset();
			gameMgr.AdjustDefenseFormation();
		}

		protected virtual void OnUpdateBatterAdmission()
		{
			if( timer.Active && batterAdmissionTime < timer.Time )
			{
				timer.Active = false;
				gameMgr.SetGameState( StateType.PlayerStatusView, false );
			}
		}

		protected virtual void OnExitBatterAdmission()
		{
			// Leaving batter admission stops the start music with a 0.2 fade argument. Each later
			// admission calls this again for a track that may already be stopped.
			GameSound.StopBGMSound( BGMSoundType.InGameStart, 0.2f );
		}
		#endregion

		#region PlayerStatusView
		/// <summary>
		/// Uses the stored view camera when watching a game that has one. Otherwise it shows the
		/// batter camera (matching the batter's hand) when the user's team bats, and the pitcher
		/// camera otherwise. The ball is placed in the pitcher's throwing hand, and nothing here
		/// changes state on a timer.
		/// </summary>
		protected virtual void OnEnterPlayerStatusView()
		{
			gameInterface.OnReset();

			if( gameMgr.isViewGame && gameCamera.curViewCamera != CameraType.Max )
			{
				gameCamera.ActiveViewCamera();
			}
			else
			{
				if( attackTeam.isMyTeam )
				{
					gameCamera.ActiveBatterCamera( attackTeam.curBatter.isLeftHand );
				}
				else
				{
					gameCamera.ActivePitcherCamera();
				}
			}

			ballMgr.CatchTheBall( defenseTeam.pitcher.playerThrowHand );
			gameMgr.skillCasting.RefreshGamePlayers();
		}

		protected virtual void OnUpdatePlayerStatusView()
		{

		}

		protected virtual void OnExitPlayerStatusView()
		{

		}
		#endregion

		#region PitchAndSteal
		/// <summary>
		/// The batter is recreated when its object is missing or hidden, which can happen after
		/// ChangePlayer or BenchClearing_Test. The rest prepares a pitch: sounds, camera, runner
		/// leads, steal and pickoff decisions, and the pitch when the catcher leads.
		/// </summary>
		protected virtual void OnEnterPitchAndSteal()
		{
			if( attackTeam.curBatter.playerObject == null
			    || !attackTeam.curBatter.playerObject.activeSelf )
			{
				playerMgr.CreateBatter();
			}

			GameSound.StopBGMSound( BGMSoundType.InGameInning, 0.2f );
			gameInterface.OnReset();
			gameInterface.RefreshPlayerRecord();
			playerMgr.ActiveSetItemEffect( false, true, true );

			gameMgr.skillCasting.RefreshGamePlayers();
			gameMgr.PlayCheer();

			// A full count of three balls and two strikes swaps the crowd loop. Any other count
			// restores the normal idle loop.
			if( gameInfo.strikeCount == 2
			    && gameInfo.ballCount == 3 )
			{
				gameSound.StopSound( EffectSoundType.CrowdIdle );
				gameSound.PlaySound( EffectSoundType.CrowdIdleFullcount );
			}
			else
			{
				gameSound.StopSound( EffectSoundType.CrowdIdleFullcount );
				gameSound.PlaySound( EffectSoundType.CrowdIdle );
			}

			if( gameMgr.isViewGame && gameCamera.curViewCamera != CameraType.Max )
			{
				gameCamera.ActiveViewCamera();
			}
			else
			{
				if( attackTeam.isMyTeam )
				{
					gameCamera.ActiveBatterCamera( attackTeam.curBatter.isLeftHand );
				}
				else
				{
					gameCamera.ActivePitcherCamera();
				}
			}

			// 모든 주자들의 리드폭 및 도루 대기 간격 정보를 셋팅한다.
			playerMgr.aiPlayerFunc.CalcRunnerLead();
			// The ball is put in hand after the runner leads are calculated, and
			// runnerMgr.OnEnterPitchAndSteal runs after both.
			ballMgr.CatchTheBall( defenseTeam.pitcher.playerThrowHand );
			playerMgr.runnerMgr.OnEnterPitchAndSteal();

			// AI steal decisions come after the leads, because they depend on the lead and
			// steal-wait values just set.
			if( attackTeam.isAI )
			{
				playerMgr.aiPlayerFunc.CalcRunnerSteal();
			}

			// Only an AI defense decides a pickoff here. BaseType.Max means no pickoff, and an
			// active gameForce always forces it. OnUpdateThrowWait reads holdBase to choose
			// between Hold and ThrowStart.
			if( defenseTeam.isAI )
			{
				// 견제구 체크
				if( Instance.gameMgr.gameForce.isActive )
				{
					gameInfo.holdBase = BaseType.Max;
				}
				else
				{
					gameInfo.holdBase = aiFunc.CalcAIPitcherRunnerHold();
				}
			}

			// 피칭 분석 셋팅
			gameMgr.defenseTeam.RefreshPitchAnalysisZone();

			// When the catcher leads, the pitch is chosen here: a random pitch ID, CalcPitching,
			// and a random location copied into both the shown indicator and the real pitchPos.
			if( defenseTeam.catcherLead )
			{
				gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
				aiFunc.CalcPitching( defenseTeam.pitcher );
				gameInfo.pitchIndicatorPos = gameInfo.pitchPos = defenseTeam.pitcher.playerStatus.GetRandomPitchPos();
			}
		}

		/// <summary>
		/// Releasing the G key switches to BenchClearing_Test with true as the second argument, and
		/// the handler returns so nothing else runs that frame.
		/// </summary>
		protected virtual void OnUpdatePitchAndSteal()
		{
			if( Input.GetKeyUp( KeyCode.G ) )
			{
				gameMgr.SetGameState( StateType.BenchClearing_Test, true );
				return;
			}

			// Only when the user's team bats. The delay table values are in milliseconds, so
			// dividing by 1000 turns 1500 into 1.5 s, and the runner entry is used whenever at
			// least one runner is on base. OnBatterReady is then called on every frame after the
			// delay, not just once.
			if( timer.Active && attackTeam.isMyTeam )
			{
				float delayTime = 0;
				if( 0 < runnerMgr.runnerCount )
				{
					delayTime = GameCommonTBL.GetData( GameCommonData.GamePlay_PitchingDelayTimeInRunner ) / 1000.0f;
				}
				else
				{
					delayTime = GameCommonTBL.GetData( GameCommonData.GamePlay_PitchingDelayTime ) / 1000.0f;
				}

				if( delayTime < timer.Time )
				{
					gameInterface.OnBatterReady();
				}
			}
		}

		protected virtual void OnExitPitchAndSteal()
		{

		}
		#endregion

		#region ThrowWait
		protected virtual void OnEnterThrowWait()
		{

		}

		/// <summary>
		/// Resolves on its first update. A pickoff base 1, 2 or 3 runs Excute_RunnerHold on that
		/// base and goes to Hold; any other value except Max also goes to Hold without a pickoff
		/// action. Max goes straight to ThrowStart.
		/// </summary>
		protected virtual void OnUpdateThrowWait()
		{
			if( gameInfo.holdBase != BaseType.Max )
			{
				switch( gameInfo.holdBase )
				{
				case BaseType.Base_1:
					gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base1 );
					break;
				case BaseType.Base_2:
					gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base2 );
					break;
				case BaseType.Base_3:
					gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base3 );
					break;
				}

				gameMgr.SetGameState( StateType.Hold, false );
			}
			else
			{
				gameMgr.SetGameState( StateType.ThrowStart, false );
			}
		}

		protected virtual void OnExitThrowWait()
		{

		}
		#endregion

		#region ThrowStart
		/// <summary>
		/// Builds a sample spline from the throwing hand to pitchPos. A hitResult of Balls at this
		/// point marks an intentional walk: an intentional-walk direction plays instead of a normal
		/// pitch, and steal info is cleared.
		/// </summary>
		protected virtual void OnEnterThrowStart()
		{
			BallData bData = BallDataTBL.GetBallData( gameInfo.pitchID, defenseTeam.isAI );
			ballMgr.BuildSplinePoint_Sample( bData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, defenseTeam.isAI );

			if( gameInfo.hitResult == HitResult.Balls )
			{
				directionPlayTime = 0;
				// 고의사구 이므로 강제로 4구를 던지게 한다
				if( attackTeam.isControl )
				{
					if( attackTeam.curBatter.isLeftHand )
					{
						gameMgr.PlayDirection( IngameDirectionType.IntentionalBaseOnBalls_L_Att, out directionTime );
					}
					else
					{
						gameMgr.PlayDirection( IngameDirectionType.IntentionalBaseOnBalls_R_Att, out directionTime );
					}
				}
				else
				{
					if( attackTeam.curBatter.isLeftHand )
					{
						gameMgr.PlayDirection( IngameDirectionType.IntentionalBaseOnBalls_L_Def, out directionTime );
					}
					else
					{
						gameMgr.PlayDirection( IngameDirectionType.IntentionalBaseOnBalls_R_Def, out directionTime );
					}
				}

				gameInfo.isIBB = true;
				gameInfo.stealInfo.Reset();
			}
			else
			{
				// A normal pitch starts the pitcher's throw animation by setting the bPitcherThrow
				// parameter to 1.
				if( defenseTeam.pitcher != null )
				{
					defenseTeam.pitcher.parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1 );
				}

				if( defenseTeam.isAI )
				{
					gameMgr.CalcAIPitchIndicatorPos();
				}

				// For an AI batter, the aim is centred, the bunt is decided first, and a swing is
				// considered only when there is no bunt. CalcAISwing reads splineZeroPos from the
				// sample spline built above, so it must follow BuildSplinePoint_Sample.
				if( attackTeam.isAI )
				{
					gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;
					gameInfo.aiHitTiming = aiFunc.CalcAIHitTimming( gameInfo.pitchRelease );
					gameInfo.aiBunt = false;
					gameInfo.aiSwing = false;
					gameInfo.aiBunt = aiFunc.CalcActiveBunt( defenseTeam.pitcher, attackTeam.curBatter );
					gameInfo.buntType = aiFunc.CalcAIBuntLR();
					if( gameInfo.aiBunt == false )
					{
						gameInfo.aiSwing = aiFunc.CalcAISwing( gameInfo.pitchRelease,
						                                      ballMgr.splineZeroPos,
						                                      attackTeam.curBatter.playerStatus.GetStatus( PlayerStatusType.B_BattingEye ),
						                                      gameInfo.ballCount,
						                                      gameInfo.strikeCount,
						                                      attackTeam.curBatter.isLeftHand );
					}
				}
				else
				{
					// 타자의 눈높이에 따라 공의 스윙여부 지점을 조금씩 중간으로 당긴다
					float eye = attackTeam.curBatter.playerStatus.GetStatus( PlayerStatusType.B_BattingEye );
					// The batter's eye is turned into a ratio between the MIN and MAX config
					// values, and that ratio picks a value between the _START values.
					float eyeMin = GameConfigTBL.GetData( GameConfigType.S_ZONE_BATTING_EYE_MIN );
					float eyeMax = GameConfigTBL.GetData( GameConfigType.S_ZONE_BATTING_EYE_MAX );
					float ratio = Utility.Ratio( eyeMin, eyeMax, eye );

					eyeMin = GameConfigTBL.GetData( GameConfigType.S_ZONE_BATTING_EYE_MIN_START );
					eyeMax = GameConfigTBL.GetData( GameConfigType.S_ZONE_BATTING_EYE_MAX_START );
					// Mathf.Lerp clamps its ratio to the range 0 to 1. The next step leaves the
					// indicator at pitchPos plus speed times its old offset. For example, speed
					// 0.4 keeps 40% of the gap, so the shown indicator moves 60% of the way toward
					// the real pitch.
					float speed = Mathf.Lerp( eyeMin, eyeMax, ratio );

					// 타자의 눈높이 수치에 따라 볼 판정이 날 시점의 좌표를 조금씩 당겨준다
					gameInfo.pitchIndicatorPos -= (gameInfo.pitchIndicatorPos - gameInfo.pitchPos) * (1 - speed);
				}

				// 송구시점 스틸 비활성화(마지막에 송구한 타자만 활성화)
				if( !Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE )
					playerMgr.ActiveSteal( false );

				// Pitch commentary plays only for a normal pitch, never for an intentional walk.
				gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Pitching );
			}

			// Checked after both branches, so a Perfect release shows the pitcher's exclamation
			// mark even on an intentional-walk pitch.
			if( gameInfo.pitchRelease == PitchRelease.Perfect )
			{
				gameInterface.OnShowExclamationError( defenseTeam.pitcher, true );
			}
		}

		/// <summary>
		/// Acts only during an intentional walk. With no runners the throw is triggered at once;
		/// otherwise it waits IBBTime (1.5 s). The timer is then turned off, so the trigger fires
		/// once. A normal pitch changes no state here.
		/// </summary>
		protected virtual void OnUpdateThrowStart()
		{
			if( gameInfo.hitResult == HitResult.Balls
			    && timer.Active )
			{
				// 주자가 없으면 바로 끝낸다
				if( runnerMgr.runnerCount == 0 || IBBTime < timer.Time )
				{
					timer.Active = false;

					if( defenseTeam.pitcher != null )
					{
						defenseTeam.pitcher.parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1 );
					}
				}
			}
		}

		protected virtual void OnExitThrowStart()
		{

		}
		#endregion

		#region Throw
		/// <summary>
		/// Builds the real spline, as opposed to the sample spline from ThrowStart, and decides
		/// hit-by-pitch from it before any hit logic runs.
		/// </summary>
		protected virtual void OnEnterThrow()
		{
			ballMgr.SetBallType( BallType.PitchBall );
			BallData bData = BallDataTBL.GetBallData( gameInfo.pitchID, defenseTeam.isAI );
			ballMgr.BuildSplinePoint( bData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, defenseTeam.isAI );
			// 사구 여부 확인
			gameInfo.isHitByPitch = playerMgr.CheckHitByPitch();

			// Power releases always play the powder effect; Best releases play it on a 30% roll,
			// and Normal releases on a roll using WaitTime as the percentage.
			if( gameInfo.pitchRelease == PitchRelease.Power
			    || ( gameInfo.pitchRelease == PitchRelease.Best && Utility.CheckRandomPer100( 30.0f ) )
			    || ( gameInfo.pitchRelease == PitchRelease.Normal && Utility.CheckRandomPer100( WaitTime ) ) )
			{
				gameMgr.effectMgr.PlayEffectByPos( defenseTeam.pitcher.isLeftHand ? EffectType.PitchPowderL : EffectType.PitchPowderR, defenseTeam.pitcher.playerThrowHand.transform.position );
			}

			if( gameInfo.aiBunt )
			{
				gameInterface.OnPressBunt( gameInfo.buntType );
			}

			// The pitch count goes up on every entry into Throw, intentional-walk pitches
			// included.
			defenseTeam.pitcher.IncPitchCount();
			// The hit indicator is centred for an AI batter, or for the user's team batting with
			// auto-tracking on; a manually tracked batter keeps their own aim.
			if( attackTeam.isAI 
			    || (attackTeam.isMyTeam && gameMgr.isAutoTracking ) )
			{
				gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;
			}

			if( attackTeam.isControl )
			{
				gameSound.PlaySound( EffectSoundType.PitchBall );
			}

			if( gameInfo.isSteal )
			{
				gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Steal );
			}
		}

		/// <summary>
		/// The pitch is over when there is no spline ball, when pitchRatio reaches 1, or when the
		/// ball passes z = -1. Without a hit, the pitch ball is destroyed, and ThrowEnd follows
		/// only if the batting side is controlled, is AI, or isAttackThrowEnd is set. Otherwise
		/// this state waits.
		/// </summary>
		protected virtual void OnUpdateThrow()
		{
			if( ballMgr.splineBall == null 
			    || ballMgr.pitchRatio >= 1.0f 
			    || ballMgr.GetBallPos().z < -1.0f )
			{
				if( !gameInfo.isHit )
				{
					if( ballMgr.ballType == BallType.PitchBall )
					{
						ballMgr.DestroyBall();
					}

					if( attackTeam.isControl || attackTeam.isAI || gameInfo.isAttackThrowEnd )
					{
						gameMgr.SetGameState( StateType.ThrowEnd, false );
					}
				}
			}
			else
			{
				// The timer is clamped to at least 0.05 s and written back, so the ball never
				// starts from spline time 0 and later reads in this frame see the clamped value.
				if( timer.Time < 0.05f )
				{
					timer.Time = 0.05f;
				}
				ballMgr.UpdateBallLocation( timer.Time, gameInfo.ballSpeed );
			}

			// An intentional walk skips every batter decision below.
			if( gameInfo.hitResult == HitResult.Balls )
			{
				return;
			}

			if( attackTeam.isControl )
			{
				// 내가 직접 치고 있는 상황
				if( gameInfo.isBuntReady )
				{
					// 직접 보정해줌
					float time = ( timer.Time + Singleton<GameGlobal>.Inst.buntTiming ) / gameInfo.ballSpeed;
					// The look-ahead time is (timer + buntTiming) / ballSpeed. For example, timer
					// 0.3, buntTiming 0.2 and speed 2 give 0.25. If the ball at that time sits
					// below z 0.1, or the pitch has finished, the bunt is called off through
					// OnBunt(false).
					Vector3 pos = ballMgr.splineBall.FindPosition( time );
					if( 0.1f > pos.z || 1.0f <= ballMgr.pitchRatio )
					{
						gameInterface.OnBunt( false );
					}
				}
			}
			else if( attackTeam.isAI )
			{
				// AI 가 처리하는 상황
				// 1. AI 도 번트인지 스윙인지에 따라 체크 스피드를 다르게 해야 한다.
				float time = 0;
				// With neither a swing nor a bunt planned, time stays 0, so the check below
				// samples the start of the spline.
				if( gameInfo.aiSwing )
				{
					time = ( timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime ) / gameInfo.ballSpeed;
				}
				else if( gameInfo.aiBunt )
				{
					time = ( timer.Time + Singleton<GameGlobal>.Inst.buntTiming ) / gameInfo.ballSpeed;
				}

				Vector3 pos = ballMgr.splineBall.FindPosition( time );
				// 직선 거리를 구한다
				float dis = Mathf.Abs( pos.z - ( GameConfigTBL.GetData( GameConfigType.ThrowDistance ) - 1.0f ) );
				// The distance is measured from one unit short of ThrowDistance along z. The
				// planned action fires once aiHitTiming is no greater than that distance, or the
				// pitch has finished. Clearing aiSwing or aiBunt before calling the interface
				// makes it fire only once.
				if( gameInfo.aiHitTiming <= dis
				    || 1.0f <= ballMgr.pitchRatio )
				{
					// 때리기로 결정했거나 안 때린다고 결정하면 여기에 들어와서 한번만 호출된다
					if( gameInfo.aiSwing )
					{
						gameInfo.aiSwing = false;
						gameInterface.OnSwing( true );
					}
					else if( gameInfo.aiBunt )
					{
						gameInfo.aiBunt = false;
						gameInterface.OnBunt( true );
					}
				}
			}
		}

		protected virtual void OnExitThrow()
		{
			// Stops the powder effect for the pitcher's hand, matching the effect OnEnterThrow may
			// have started.
			gameMgr.effectMgr.StopEffect( defenseTeam.pitcher.isLeftHand ? EffectType.PitchPowderL : EffectType.PitchPowderR );
		}
		#endregion

		#region Hit
		/// <summary>
		/// A bunt gets only bunt sound and commentary. A swing gets a visual effect when the
		/// batting side is controlled: Low graphics quality always uses HitNormal; otherwise a fair
		/// ball past bigHitDistance gets HitCritical, one past outFieldDistance gets HitNormal, and
		/// the rest get HitLow.
		/// </summary>
		protected virtual void OnEnterHit()
		{
			if( gameInfo.isBuntReady )
			{
				gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Bunt );
				gameSound.PlaySound( EffectSoundType.Bunt );
			}
			else
			{
				if( attackTeam.isControl )
				{
					if( GameSetting.gQuality == GameSetting.GrapicQuality.Low )
					{
						gameMgr.effectMgr.PlayEffectByPos( EffectType.HitNormal, gameInfo.hitPos );
					}
					else
					{
						if( !gameInfo.isFoul
						    && Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance )
						{
							gameMgr.effectMgr.PlayEffectByPos( EffectType.HitCritical, gameInfo.hitPos );
							gameMgr.effectMgr.PlayEffect( EffectType.HitCritical_UI );
						}
						else if( Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance )
						{
							gameMgr.effectMgr.PlayEffectByPos( EffectType.HitNormal, gameInfo.hitPos );
						}
						else
						{
							gameMgr.effectMgr.PlayEffectByPos( EffectType.HitLow, gameInfo.hitPos );
						}
					}
				}
				// The impact sound is tiered by distance: past outFieldDistance plays Hit3, past
				// inFieldDistance plays Hit2, and anything shorter plays Hit1.
				if( Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance )
				{
					gameSound.PlaySound( EffectSoundType.Hit3 );
				}
				else if( Singleton<GameGlobal>.Inst.inFieldDistance < gameInfo.impactDistance )
				{
					gameSound.PlaySound( EffectSoundType.Hit2 );
				}
				else
				{
					gameSound.PlaySound( EffectSoundType.Hit1 );
				}
				if( !gameInfo.isFoul )
				{
					// Fair balls vibrate for a homer, or when the impact point is closer to the
					// fence than LongHitDistance.
					if( gameInfo.hitResult == HitResult.Homerun
					    || Utility.GetFenseDistance( ballMgr.ballPhysics.GetImpactPosition( 0 ) ) < GameCommonTBL.GetData( GameCommonData.LongHitDistance ) )
					{
						GameSetting.PlayVibrate();
					}
					if( gameInfo.hitResult == HitResult.Homerun )
					{
						gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Homerun );

						// Only big homers play a direction here. Its length, kept in
						// directionTime, is what OnUpdateHit waits out.
						if( Singleton<GameGlobal>.Inst.bigHomerunDistance < gameInfo.impactDistance )
						{
							directionPlayTime = 0;
							if( attackTeam.curBatter.isLeftHand )
							{
								gameMgr.PlayDirection( IngameDirectionType.Homerun_L, out directionTime );
							}
							else
							{
								gameMgr.PlayDirection( IngameDirectionType.Homerun_R, out directionTime );
							}
						}
					}
					else
					{
						if( gameInfo.impactDistance > Singleton<GameGlobal>.Inst.outFieldDistance )
						{
							gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.OutField );
						}
						else
						{
							gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.InField );
						}
					}
				}
			}

			// The hit cheer is skipped in AI games and for a Foul result; the crowd idle loops
			// stop first so the cheer plays on its own.
			if( gameMgr.isAIGame == false && gameInfo.hitResult != HitResult.Foul )
			{
				gameSound.StopCheer( 1 );
				gameSound.StopSound( EffectSoundType.CrowdIdle );
				gameSound.StopSound( EffectSoundType.CrowdIdleFullcount );

				if( gameMgr.attackTeam == gameMgr.homeTeam )
				{
					gameSound.PlaySound( EffectSoundType.CrowdCheerHit_Home );
				}
				else
				{
					gameSound.PlaySound( EffectSoundType.CrowdCheerHit_Away );
				}
			}

			// 임팩트 거리가 중견수 앞을 넘을때 화면 흔들기
			if( Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance )
			{
				// The camera shakes only for a controlled batting side, even though the distance
				// test is the same for everyone.
				if( attackTeam.isControl )
				{
					gameCamera.Shake();
				}
			}

			if( gameCamera.actionType == CameraActionType.TraceHit )
			{
				// The trace camera follows the ball for fair balls and foul fly outs, and the
				// second argument is true only when LHValue is above 10.
				if( !gameInfo.isFoul || gameInfo.hitResult == HitResult.FlyOut )
				{
					gameCamera.SetTarget( ballMgr.ballObject, 10.0f < gameInfo.LHValue );
					gameCamera.SetTargetPos();
				}
			}
		}

		/// <summary>
		/// Waits before moving on: a big homer waits its direction length, another homer 1 s, and
		/// anything else min(0.7, 20% of CatchTargetTime). The timer is then turned off so the rest
		/// runs once.
		/// </summary>
		protected virtual void OnUpdateHit()
		{
			if( timer.Active )
			{
				if( gameInfo.hitResult == HitResult.Homerun )
				{
					if( Singleton<GameGlobal>.Inst.bigHomerunDistance < gameInfo.impactDistance )
					{
						if( timer.Time < directionTime )
						{
							return;
						}
					}
					else if( timer.Time < HitHomerunDelayTime )
					{
						return;
					}
				}
				else if( timer.Time < Mathf.Min( hitDelayTime, defenseAIMgr.CatchTargetTime * 0.2f ) )
				{
					return;
				}

				timer.Active = false;
				if( !gameInfo.isFoul || gameInfo.hitResult == HitResult.FlyOut )
				{
					if( gameInfo.hitResult != HitResult.Homerun
					    || gameInfo.impactDistance <= Singleton<GameGlobal>.Inst.bigHomerunDistance )
					{
						// A catcher's catch with LHValue or |LRValue| above 90 plays BehindCatch
						// instead of any trace camera.
						if( defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_C
						    && ( 90 < gameInfo.LHValue || 90 < Mathf.Abs( gameInfo.LRValue ) ) )
						{
							gameMgr.PlayDirection( IngameDirectionType.BehindCatch );
						}
						else
						{
							if( gameCamera.actionType == CameraActionType.TraceHit )
							{
								// An early catch is possible only with no runners on: a fly out to
								// an outfielder, any other result fielded by an infielder, or a
								// centre fielder whose catch target time is under 4 s. When there
								// is no early catch, or its Catch_IL or Catch_IR direction fails
								// to play, the TraceCamera_01 path runs instead.
								bool earlyCatch = false;
								if( runnerMgr.runnerCount == 0 )
								{
									if( gameInfo.hitResult == HitResult.FlyOut )
									{
										if( GameUtil.IsOutFielder( defenseAIMgr.CatchPlayerPosition ) )
										{
											earlyCatch = true;
										}
									}
									else
									{
										if( GameUtil.IsInFielder( defenseAIMgr.CatchPlayerPosition ) )
										{
											earlyCatch = true;
										}
										else
										{
											if( defenseAIMgr.CatchTargetTime < 4.0f
											    && defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_CF )
											{
												earlyCatch = true;
											}
										}
									}
								}

								if( !earlyCatch || !gameMgr.PlayDirection( attackTeam.curBatter.isLeftHand ? IngameDirectionType.Catch_IL : IngameDirectionType.Catch_IR ) )
								{
									gameCamera.OnHitCamera( CameraType.TraceCamera_01 );
									gameCamera.SetMove();
								}

								gameCamera.SetTraceBall( false );
							}
							else
							{
								gameCamera.ActiveCamera( CameraType.TraceCamera_02 );
								gameCamera.SetTarget( ballMgr.ballObject, false );
								gameCamera.SetTargetPos();
							}
						}
					}

					if( gameInfo.isFoul )
					{
						gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.FoulBall );
					}
				}
				else
				{
					// Reached only for a foul that is not a fly out. Bunt outs are excluded, and a
					// strike is added only below two strikes, so a foul never strikes the batter
					// out. For example, a count at two strikes stays at two.
					if( gameInfo.isFoul && gameInfo.hitResult != HitResult.BuntOut )
					{
						gameInfo.turnResult = TurnResult.Foul;
						gameInterface.OnTurnResult( gameInfo.turnResult );
						gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Foul );
						gameSound.PlaySound( EffectSoundType.CallFoul );
						if( gameInfo.strikeCount < 2 )
						{
							gameInfo.IncStrikeCount();
							gameInterface.OnRefreshScoreBoard();
						}
					}
				}

				// A plain foul goes straight to TurnEnd. Fair balls, foul fly outs and bunt outs
				// go to Control so the fielding plays out.
				if( gameInfo.isFoul 
				    && gameInfo.hitResult != HitResult.FlyOut 
				    && gameInfo.hitResult != HitResult.BuntOut )
				{
					gameMgr.SetGameState( StateType.TurnEnd, false );
				}
				else
				{
					gameMgr.SetGameState( StateType.Control, false );
				}
			}
		}

		protected virtual void OnExitHit()
		{

		}
		#endregion

		#region ThrowEnd
		/// <summary>
		/// Classifies a pitch that was not hit, but only when the batting side is controlled or AI;
		/// otherwise hitResult stays as already set. Hit-by-pitch comes first; a swing or a
		/// strike-zone pitch is a Strike, or a StrikeOut at two strikes; anything else is a Ball,
		/// or Balls (a walk) at three balls. For example, at 3-2 a pitch outside the zone with no
		/// swing is Balls.
		/// </summary>
		protected virtual void OnEnterThrowEnd()
		{
			if( ballMgr.ballType == BallType.PitchBall )
			{
				ballMgr.DestroyBall();
			}

			if( attackTeam.isControl
				|| attackTeam.isAI )
			{
				if( gameInfo.isHitByPitch )
				{
					gameInfo.hitResult = HitResult.HitByPitch;
				}
				else if( gameInfo.isSwing || GameUtil.IsStrike( ballMgr.splineZeroPos ) )
				{
					if( gameInfo.strikeCount < 2 )
					{
						gameInfo.hitResult = HitResult.Strike;
					}
					else
					{
						gameInfo.hitResult = HitResult.StrikeOut;
					}
				}
				else if( gameInfo.ballCount < 3 )
				{
					gameInfo.hitResult = HitResult.Ball;
				}
				else
				{
					gameInfo.hitResult = HitResult.Balls;
				}
			}

			if( gameInfo.hitResult == HitResult.HitByPitch )
			{
				directionPlayTime = 0;
				gameMgr.PlayDirection( IngameDirectionType.HitByPitch, out directionTime, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER );
			}
			if( gameInfo.hitResult == HitResult.Balls )
			{
				directionPlayTime = 0;
				gameMgr.PlayDirection( IngameDirectionType.Balls, out directionTime, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER );
			}

			// OnThrowEnd runs after the result is final. throwEndDirection is then armed only for
			// a strikeout.
			gameMgr.OnThrowEnd();
			throwEndDirection = gameInfo.hitResult == HitResult.StrikeOut;

			// A steal with fewer than three outs re-arms the steal camera and lets the defense AI
			// react, except in network games. It then picks a camera or direction for the furthest
			// steal and jumps straight to Control so the runners play out.
			if( gameInfo.isSteal && gameInfo.outCount < 3 )
			{
				enableStealCam = true;

				if( !gameMgr.isNetworkGame )
				{
					gameMgr.defenseAIMgr.OnSteal();
				}

				if( gameInfo.stealInfo.steal3BtoHome )
				{
					// For a steal of home, the trace camera is placed on the ball and then given a
					// null target, so it keeps that starting view rather than following.
					gameCamera.ActiveCamera( CameraType.TraceCamera_02 );
					gameCamera.SetTarget( ballMgr.ballObject, false );
					gameCamera.SetTargetPos();
					gameCamera.SetTarget( null, false );
				}
				else if( gameInfo.stealInfo.steal2Bto3B )
				{
					directionPlayTime = 0;
					if( attackTeam.isMyTeam )
					{
						gameMgr.PlayDirection( IngameDirectionType.ThrowEnd_Steal3B_Att, out directionTime );
					}
					else
					{
						gameMgr.PlayDirection( IngameDirectionType.ThrowEnd_Steal3B_Def, out directionTime );
					}
				}
				else if( gameInfo.stealInfo.steal1Bto2B )
				{
					directionPlayTime = 0;
					if( attackTeam.isMyTeam )
					{
						gameMgr.PlayDirection( IngameDirectionType.ThrowEnd_Steal2B_Att, out directionTime );
					}
					else
					{
						gameMgr.PlayDirection( IngameDirectionType.ThrowEnd_Steal2B_Def, out directionTime );
					}
				}

				gameMgr.SetGameState( StateType.Control, false );
			}
		}

		/// <summary>
		/// During a live steal the state has already moved to Control, so this returns at once.
		/// </summary>
		protected virtual void OnUpdateThrowEnd()
		{
			// 도루 상황이면서 3아웃이 아닐때는 볼 타이밍을 유지해준다
			if( gameInfo.isSteal && gameInfo.outCount < 3 )
			{
				return;
			}

			// The strikeout direction fires 0.3 s into ThrowEnd, and only once, because the flag
			// is cleared.
			if( throwEndDirection && 0.3f < timer.Time )
			{
				throwEndDirection = false;
				gameMgr.OnDirectionSO();
			}

			// 연출
			if( gameInfo.hitResult == HitResult.StrikeOut && gameInfo.outCount < 3 )
			{
				// A strikeout that leaves fewer than three outs waits throwEndTime_SO (2 s); every
				// other result waits throwEndTime (1 s). In both cases, runners about to score
				// send play to Score before TurnEnd.
				if( timer.Active )
				{
					if( timer.Time > throwEndTime_SO )
					{
						if( runnerMgr.GetScoreRunner() > 0 )
						{
							gameMgr.SetGameState( StateType.Score, false );
						}
						else
						{
							gameMgr.SetGameState( StateType.TurnEnd, false );
						}
					}
				}
			}
			else
			{
				if( timer.Active && timer.Time > throwEndTime )
				{
					if( runnerMgr.GetScoreRunner() > 0 )
					{
						gameMgr.SetGameState( StateType.Score, false );
					}
					else
					{
						gameMgr.SetGameState( StateType.TurnEnd, false );
					}
				}
			}
		}

		protected virtual void OnExitThrowEnd()
		{

		}
		#endregion

		#region Hold
		/// <summary>
		/// A pickoff attempt. The crowd jeer matches which side is the home team on defense, and
		/// the direction follows holdBase: 1B, 2B (with attack and defense variants), and any other
		/// value plays Hold_3B.
		/// </summary>
		protected virtual void OnEnterHold()
		{
			gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Hold );

			if( gameMgr.defenseTeam == gameMgr.homeTeam )
			{
				gameSound.PlaySound( EffectSoundType.CrowdJeer_Home );
			}
			else
			{
				gameSound.PlaySound( EffectSoundType.CrowdJeer_Away );
			}

			directionPlayTime = 0;
			if( gameInfo.holdBase == BaseType.Base_1 )
			{
				gameMgr.PlayDirection( IngameDirectionType.Hold_1B, out directionTime );
			}
			else if( gameInfo.holdBase == BaseType.Base_2 )
			{
				if( attackTeam.isMyTeam )
				{
					gameMgr.PlayDirection( IngameDirectionType.Hold_2B_Att, out directionTime );
				}
				else
				{
					gameMgr.PlayDirection( IngameDirectionType.Hold_2B_Def, out directionTime );
				}
			}
			else
			{
				gameMgr.PlayDirection( IngameDirectionType.Hold_3B, out directionTime );
			}

			// When a steal was also called, the steal is switched on and play jumps to Control,
			// skipping the timed exit below.
			if( gameInfo.isSteal )
			{
				enableStealCam = true;
				playerMgr.ActiveSteal( true );
				gameMgr.SetGameState( StateType.Control, false );
			}
		}

		/// <summary>
		/// Leaves 2 s in, once playerMgr reports the turn can end and no steal is running. The
		/// timer is turned off so this fires once.
		/// </summary>
		protected virtual void OnUpdateHold()
		{		
			// 연출
			if( timer.Active && timer.Time > 2.0f
			    && gameMgr.playerMgr.IsEnableTurnEnd()
			    && !gameInfo.isSteal )
			{
				timer.Active = false;
				gameMgr.SetGameState( StateType.TurnEnd, false );
			}
		}

		protected virtual void OnExitHold()
		{
			
		}
		#endregion

		#region TurnEnd
		/// <summary>
		/// Settles the at-bat in a fixed order: fielding errors, then each runner's outs, runs and
		/// steal records, then the batter's result, then gameInfo.ProcessTurnEnd and the mission
		/// update. Outs on the bases and judge resets come after that. Everything is read from
		/// runner and batter state before runnerMgr.RunEnd is called at the end.
		/// </summary>
		protected virtual void OnEnterTurnEnd()
		{
			// 이번턴에 실책한 야수들 실책을 기록해준다
			for( E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; pos++ )
			{
				// The loop covers ePP_P through ePP_RF inclusive, so it depends on the nine
				// fielding positions being consecutive in the enum. Missing fielders are skipped.
				DefenseAI ai = defenseAIMgr.GetDefensePlayer( pos );
				if(ai != null)
				{
					if( 0 < ai.currentTurnErrorCount )
					{
						GameRecorder.OnError( ai.m_Player, ai.currentTurnErrorCount );
					}
				}
			}
			
			// 시스템적으로 처리될 항목을 일괄 처리
			bool forceOut = false;
			bool isHold = false;
			int outCount = 0;
			// The number of scoring runners is taken once, before the loop, and passed to the
			// batter's situation records as the count of runs on the play.
			int scorePlayer = runnerMgr.GetScoreRunner();

			for( int i = 0; i < 3; i++ )
			{
				PlayerAIAttack runner = runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_1B + i );
				if( runner != null )
				{
					// isHold becomes true if any runner ended past their starting base; the
					// sacrifice test below needs it.
					if( runner.startBase < runner.safeBase )
					{
						isHold = true;
					}

					if( runner.isOut )
					{
						GameRecorder.OnRunnerOut( defenseTeam.pitcher );
						if( runner.isForce )
						{
							forceOut = true;
						}

						outCount++;
						// 깜짝아웃 여부 확인
						if( !gameInfo.isSteal && (int)gameInfo.holdBase == i )
						{
							// This counts as a pickoff out when there is no steal and holdBase's
							// integer value equals the runner's index i.
							GameRecorder.OnSituation( GameSituationType.PKO, runner.m_Player, 0 );
						}
					}
					else if( runner.isScore )
					{
						GameRecorder.OnRunsSocred( runner.m_Player );
					}

					// 도루 기록 확인
					if( !gameInfo.isHit && gameInfo.hitResult != HitResult.HitByPitch )
					{
						// Steal records apply only when the ball was not hit and the batter was
						// not hit by the pitch. A runner forced along by a walk is skipped. A
						// runner who advanced gets SB; one who did not gets CS, but only with
						// fewer than three outs or when that runner is out.
						if( !runner.isForce || gameInfo.hitResult != HitResult.Balls )
						{
							if( ( i == 0 && gameInfo.stealInfo.steal1Bto2B )
							   || ( i == 1 && gameInfo.stealInfo.steal2Bto3B )
							   || ( i == 2 && gameInfo.stealInfo.steal3BtoHome ) )
							{
								if( runner.safeBase > runner.startBase )
								{
									GameRecorder.OnStolenBase( runner.m_Player );
									GameRecorder.OnSituation( GameSituationType.SB, runner.m_Player, 0 );
								}
								else
								{
									if( gameInfo.outCount < 3
									   || runner.m_Player.aiAttack.isOut )
									{
										GameRecorder.OnStolenBase( runner.m_Player, false );
										GameRecorder.OnSituation( GameSituationType.CS, runner.m_Player );
									}
								}
							}
						}
					}
				}
			}

			// 이번턴에 기록될 항목을 기록
			if( attackTeam.curBatter.aiAttack != null )
			{
				// A batter still safe is credited by safeBase, unless some runner was forced out,
				// in which case it counts as an at-bat with GO. Results from hitResult (homer,
				// walk, hit-by-pitch) and a run scored are then recorded on top of that.
				if( !attackTeam.curBatter.aiAttack.isOut )
				{
					if( forceOut == false )
					{
						// safeBase values 1 to 4 map to single, double, triple and homer. Any
						// other value records a double only for a GroundDouble.
						switch( attackTeam.curBatter.aiAttack.safeBase )
						{
						case 1:
							GameRecorder.OnSingleHit( attackTeam.curBatter );
							GameRecorder.OnSituation( GameSituationType.HIT, attackTeam.curBatter, scorePlayer );
							break;
						case 2:
							GameRecorder.OnDoubleHit( attackTeam.curBatter );
							GameRecorder.OnSituation( GameSituationType.HIT_2B, attackTeam.curBatter, scorePlayer );
							break;
						case 3:
							GameRecorder.OnTripleHit( attackTeam.curBatter );
							GameRecorder.OnSituation( GameSituationType.HIT_3B, attackTeam.curBatter, scorePlayer  );
							break;
						case 4:
							GameRecorder.OnHomeRun( attackTeam.curBatter );
							GameRecorder.OnSituation( GameSituationType.HR, attackTeam.curBatter, scorePlayer  );
							break;
						default:
							if( gameInfo.hitResult == HitResult.GroundDouble )
							{
								GameRecorder.OnDoubleHit( attackTeam.curBatter );
								GameRecorder.OnSituation( GameSituationType.HIT_2B, attackTeam.curBatter, scorePlayer  );
							}
							break;
						}
					}
					else
					{
						GameRecorder.OnAtBat( attackTeam.curBatter );
						GameRecorder.OnSituation( GameSituationType.GO, attackTeam.curBatter, scorePlayer  );
					}

					if( gameInfo.hitResult == HitResult.Homerun )
					{
						GameRecorder.OnHomeRun( attackTeam.curBatter );
						GameRecorder.OnSituation( GameSituationType.HR, attackTeam.curBatter, scorePlayer  );
					}
					else if( gameInfo.hitResult == HitResult.Balls )
					{
						GameRecorder.OnBaseOnBalls( attackTeam.curBatter );
						GameRecorder.OnSituation( GameSituationType.BB, attackTeam.curBatter, scorePlayer  );
					}
					else if( gameInfo.hitResult == HitResult.HitByPitch )
					{
						GameRecorder.OnHitByPitchedBall( attackTeam.curBatter );
						GameRecorder.OnSituation( GameSituationType.HBP, attackTeam.curBatter, scorePlayer  );
					}

					if( attackTeam.curBatter.aiAttack.isScore )
					{
						GameRecorder.OnRunsSocred( attackTeam.curBatter );
					}
				}
				else
				{
					// An out batter on a strikeout or a bunt out is recorded as a strikeout, with
					// SO.
					if( gameInfo.hitResult == HitResult.StrikeOut
					   || gameInfo.hitResult == HitResult.BuntOut)
					{
						GameRecorder.OnStrikeOut( attackTeam.curBatter );
						GameRecorder.OnSituation( GameSituationType.SO, attackTeam.curBatter, 0  );
					} 
					else 
					{
						// A sacrifice needs no force out and at least one runner advancing, plus
						// either a bunt attempt or a fly out that scored a run. A bunt records SAC
						// and the fly records SF.
						if( !forceOut && isHold
						    && ( gameInfo.isBuntReady || (gameInfo.hitResult == HitResult.FlyOut && 0 < scorePlayer) ) )
						{
							GameRecorder.OnSacrificeHit( attackTeam.curBatter );
							if(gameInfo.isBuntReady)
							{
								GameRecorder.OnSituation( GameSituationType.SAC, attackTeam.curBatter, scorePlayer  );
							}
							else if(gameInfo.hitResult == HitResult.FlyOut && 0 < scorePlayer)
							{
								GameRecorder.OnSituation( GameSituationType.SF, attackTeam.curBatter, scorePlayer  );
							}
						}
						else if( attackTeam.curBatter.aiAttack.isForce )
						{
							// A forced batter out is recorded by how many runners were also out: a
							// fly gives AO, zero runners GO, one runner GDP, and two or more TP.
							// For example, a grounder that also retires the runner from first
							// records GDP.
							GameRecorder.OnHitOut( attackTeam.curBatter );
							if( gameInfo.hitResult == HitResult.FlyOut )
							{
								GameRecorder.OnSituation( GameSituationType.AO, attackTeam.curBatter, 0 );
							}
							else if( 0 == outCount )
							{
								GameRecorder.OnSituation( GameSituationType.GO, attackTeam.curBatter, scorePlayer  );
							}
							else if( 1 == outCount )
							{
								GameRecorder.OnSituation( GameSituationType.GDP, attackTeam.curBatter, 0 );
							}
							else
							{
								GameRecorder.OnSituation( GameSituationType.TP, attackTeam.curBatter, 0  );
							}
						} 
						else 
						{
							// Any other out batter reached a base and was put out later. The hit
							// is credited from safeBase, and the out is logged against the pitcher
							// as OOB.
							if(attackTeam.curBatter.aiAttack.safeBase == 1)
							{
								GameRecorder.OnSingleHit( attackTeam.curBatter );
								GameRecorder.OnSituation( GameSituationType.HIT, attackTeam.curBatter, scorePlayer  );
							}
							else if(attackTeam.curBatter.aiAttack.safeBase == 2)
							{
								GameRecorder.OnDoubleHit( attackTeam.curBatter );
								GameRecorder.OnSituation( GameSituationType.HIT_2B, attackTeam.curBatter, scorePlayer  );
							}
							else if(attackTeam.curBatter.aiAttack.safeBase == 3)
							{
								GameRecorder.OnTripleHit( attackTeam.curBatter );
								GameRecorder.OnSituation( GameSituationType.HIT_3B, attackTeam.curBatter, scorePlayer  );
							}

							GameRecorder.OnRunnerOut( defenseTeam.pitcher );
							GameRecorder.OnSituation( GameSituationType.OOB, attackTeam.curBatter, scorePlayer );
						}
					}
				}

				gameInfo.ProcessTurnEnd();
				// Pitch analysis records where the pitch crossed (splineZeroPos) and its type by
				// ID, after ProcessTurnEnd.
				defenseTeam.IncPitchAnalysisData( ballMgr.splineZeroPos, defenseTeam.pitcher.playerStatus.GetPitchTypeByID( gameInfo.pitchID ) );

				gameMgr.gameMission.Update( gameMgr );
			}
			// Out-on-base situations are logged only when no pickoff was attempted: for a hit,
			// runners who were not forced; otherwise runners who had advanced past their start.
			for( int i = 0; i < 3; i++ )
			{
				PlayerAIAttack runner = runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_1B + i );
				if( runner != null
				    && runner.isOut
				    && gameInfo.holdBase == BaseType.Max )
				{
					// 주자가 아웃이면서 안타가 아닌 상태로 끝났을때는 주루사 처리
					if(( gameInfo.isHit && !runner.isForce ) || runner.startBase < runner.safeBase )
					{
						GameRecorder.OnSituation( GameSituationType.OOB, runner.m_Player );
					}
				}
			}

			// 주자 심판에게 심판 상태 초기화를 지시
			for( int i = 0; i < 3; i++ )
			{
				Judge judge = gameMgr.playerMgr.GetJudge( E_PLAYER_POSITION.ePP_JUDGE_1B + i );
				if( judge != null )
				{
					judge.Reset( true );
				}
			}

			// Runs last, after the base judges are reset, closing the runners' play for this turn.
			runnerMgr.RunEnd();
		}
		/// <summary>
		/// Fires after turnEndTime (1 s). It takes stamina by result (homer, hit with the batter
		/// safe, or just the throw), then advances the batter if needed, and then picks the next
		/// state in priority order: game end, inning change after three outs, new batter, or
		/// another pitch.
		/// </summary>
		protected virtual void OnUpdateTurnEnd()
		{
			// 연출
			if( timer.Active && timer.Time > turnEndTime )
			{
				timer.Active = false;
				if( gameInfo.hitResult == HitResult.Homerun )
				{
					gameMgr.CalcPitcherStamina( DecreaseStaminaType.Homerun );
				}
				else if( gameInfo.isHit && !attackTeam.curBatter.aiAttack.isOut )
				{
					gameMgr.CalcPitcherStamina( DecreaseStaminaType.Hit );
				}
				else
				{
					gameMgr.CalcPitcherStamina( DecreaseStaminaType.Throw );
				}

				defenseTeam.pitcher.playerStatus.RefreshStatus();

				runnerMgr.TurnEnd();

				// IsNextBatter is asked again below, after the batting order has moved, to choose
				// between BatterAdmission and PitchAndSteal.
				if( gameInfo.IsNextBatter() )
				{
					attackTeam.OnNextBatter();
					attackTeam.IncBattingOrder();
				}

				if( gameInfo.IsGameEnd() )
				{
					gameMgr.SetGameState( StateType.GameEnd, false );
				}
				else if( gameInfo.outCount > 2 )
				{
					// Innings below passInning are skipped without the inning-change direction.
					// For example, with passInning 5, inning 3 shows none. In inning 4 with
					// inningType Bottom, the All style switches to manual mode, and any other
					// style shows the direction. ChangeInning is entered in every case.
					bool bChangeInning = true;

					// 지정된 이닝에 도달하기 전까지는 이닝 체인지를 하지 않는다:
					if( gameInfo.inning < gameInfo.passInning )
					{
						//이닝체인지 연출 하지 않음
						bChangeInning = false;

						// 초 -> 말로 진행하는 경우
						if( (gameInfo.passInning == gameInfo.inning + 1) && (gameInfo.inningType == InningType.Bottom) )
						{
							// 건너뛰기 후 수비 턴이 되는 경우
							if( gameInfo.playStyle == PlayStyle.All )
							{
								// 수동조작으로 변경해준다
								gameInterface.OnManualMode(false);
							}
							else
							{
								//이닝체인지 연출 하도록 설정함
								bChangeInning = true;
							}
						}
					}

					// With a direction shown, the Attack and Defense styles switch the user's team
					// into simulation when it is on its chosen side and into manual mode on the
					// other side, through the interface calls below.
					if( bChangeInning )
					{
						if( gameInfo.playStyle == PlayStyle.Attack )
						{
							if( attackTeam.isMyTeam )
							{
								gameInterface.OnSimulataionMode(false);
							}
							else if( defenseTeam.isMyTeam )
							{
								gameInterface.OnManualMode(false);
							}
						}
						else if( gameInfo.playStyle == PlayStyle.Defense )
						{
							if( attackTeam.isMyTeam )
							{
								gameInterface.OnManualMode(false);
							}
							else if( defenseTeam.isMyTeam )
							{
								gameInterface.OnSimulataionMode(false);
							}
						}
					}

					gameMgr.SetGameState( StateType.ChangeInning, false );
				}
				else if( gameInfo.IsNextBatter() )
				{
					gameMgr.SetGameState( StateType.BatterAdmission, false );
				}
				else
				{
					gameMgr.SetGameState( StateType.PitchAndSteal, false );
				}

				// The result is cleared after the next state is requested; OnExitTurnEnd clears it
				// again.
				gameInfo.ResetResult();
			}
		}

		protected virtual void OnExitTurnEnd()
		{
			// The interface is reset only when another pitch follows directly, since the other
			// next states reset it themselves.
			if( gameMgr.GetNextGameState() == StateType.PitchAndSteal )
			{
				gameInterface.OnReset();
			}
			gameInfo.ResetResult();
			if(gameMgr.gameRecorder != null)
				gameMgr.gameRecorder.ChangeScore();
			// Each turn's end updates the recorder's score when a recorder exists, notifies
			// GameKeeper, and stops every running effect.
			GameKeeper.OnSend_INGAME_TURNEND();

			gameMgr.effectMgr.StopEffect();
		}
		#endregion

		#region Control
		protected virtual void OnEnterControl()
		{

		}

		/// <summary>
		/// Has a side effect: during a steal it switches once to the ball-tracking camera after the
		/// current camera has run for 2 s, and drops the target when the ball is caught or gone. It
		/// then returns false for a homer, returns whether the ball has landed for a GroundDouble,
		/// and otherwise returns playerMgr's answer.
		/// </summary>
		protected bool IsEnabledTurnEnd()
		{
			if( gameInfo.isSteal )
			{
				if( enableStealCam )
				{
					if( 2.0f < gameCamera.curCamTime )
					{
						enableStealCam = false;
						gameCamera.ActiveCamera( CameraType.TraceCamera_02 );
						gameCamera.SetTarget( ballMgr.ballObject, false );
						gameCamera.SetTargetPos();
						if( ballMgr.ballType == BallType.CatchBall
						    || ballMgr.ballType == BallType.None )
						{
							gameCamera.SetTarget( null, false );
						}
					}
				}
			}

			if( gameInfo.hitResult == HitResult.Homerun )
			{
				return false;
			}

			if( gameInfo.hitResult == HitResult.GroundDouble )
			{
				return ballMgr.ballPhysics.IsImpacted();
			}

			if( playerMgr.IsEnableTurnEnd() == false )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// While the turn cannot end, the timer is held at 0, so the 2 s controlEndTime counts from
		/// the first frame the turn can end. For example, if the play settles at 5 s, the state
		/// leaves at about 7 s.
		/// </summary>
		protected virtual void OnUpdateControl()
		{
			if( IsEnabledTurnEnd() == false )
			{
				timer.Time = 0.0f;
				return;
			}

			if( timer.Time > controlEndTime )
			{
				if( runnerMgr.GetScoreRunner() > 0 )
				{
					gameMgr.SetGameState( StateType.Score, false );
				}
				else
				{
					gameMgr.SetGameState( StateType.TurnEnd, false );
				}
			}
		}

		protected virtual void OnExitControl()
		{

		}
		#endregion

		#region HomeRun
		/// <summary>
		/// Three or more runners make it a grand slam. The homer effect plays only when the home
		/// team is batting, and non-AI games switch the defense to the homer formation.
		/// </summary>
		protected virtual void OnEnterHomeRun()
		{
			// 연출
			if( runnerMgr.runnerCount >= 3 )
			{
				gameInfo.turnResult = TurnResult.Grandslam;
			}
			else
			{
				gameInfo.turnResult = TurnResult.Homerun;
			}
			gameInterface.OnTurnResult( gameInfo.turnResult, attackTeam.curBatter );
			if( gameMgr.homeTeam == attackTeam )
			{
				gameMgr.PlayHomerunEffect();
			}
			gameSound.PlaySound( EffectSoundType.CallHomeRun );
			if( gameMgr.attackTeam == gameMgr.homeTeam )
			{
				gameSound.PlaySound( EffectSoundType.CrowdCheerHomerun_Home );
			}
			else
			{
				gameSound.PlaySound( EffectSoundType.CrowdCheerHomerun_Away );
			}

			runnerMgr.OnHomerun();

			if( !gameMgr.isAIGame )
			{
				defenseAIMgr.SetFormation( (int)AIDefenseConstTBL.GetData( AIDefenseConstantsType.HomeRun_Formation_ID ), true );
			}

			// The pitcher and catcher are sent to their Wait trigger straight from
			// GetDefensePlayer's results.
			defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), true );
			defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_C).m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), true );
		}

		protected virtual void OnUpdateHomeRun()
		{
			// 연출
			if( timer.Active && timer.Time > homerunTime )
			{
				// After homerunTime (6.5 s) play goes to Score, which then goes on to TurnEnd.
				timer.Active = false;
				gameMgr.SetGameState( StateType.Score, false );
			}
		}

		protected virtual void OnExitHomeRun()
		{

		}
		#endregion

		#region Score
		/// <summary>
		/// Runs are added to the score only in local or tutorial games. The batter is credited with
		/// RBIs only when fewer than two runners are out. Commentary is skipped for homers and
		/// ground doubles, and otherwise plays GainPoint or LostPoint depending on whether the
		/// defending team is the user's.
		/// </summary>
		protected virtual void OnEnterScore()
		{
			if( gameMgr.isLocalGame || gameMgr.isTutorial )
			{
				int scorePlayer = runnerMgr.GetScoreRunner();

				gameInfo.AddScore( scorePlayer );

				if( playerMgr.GetOutRunnerCount() < 2 )
				{
					GameRecorder.OnRunsBattedIn( attackTeam.curBatter, scorePlayer );
				}
			}

			gameSound.PlaySound( EffectSoundType.Score );

			if( gameInfo.hitResult != HitResult.Homerun && gameInfo.hitResult != HitResult.GroundDouble )
			{
				if( !defenseTeam.isMyTeam )
					gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.GainPoint );
				else
					gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.LostPoint );
			}
		}

		protected virtual void OnUpdateScore()
		{
			// 연출
			if( timer.Active && timer.Time > scoreTime )
			{
				timer.Active = false;
				gameMgr.SetGameState( StateType.TurnEnd, false );
			}
		}

		protected virtual void OnExitScore()
		{

		}
		#endregion

		#region ChangeInning
		/// <summary>
		/// Starts the inning music and direction, lets the runner manager clear the inning, and
		/// refreshes the set-item effects before the four-second wait.
		/// </summary>
		protected virtual void OnEnterChangeInning()
		{
			GameSound.PlayBGMSound( BGMSoundType.InGameInning );

			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.ChangeInning, out directionTime );
			gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.InningChange );

			gameMgr.playerMgr.runnerMgr.ChangeInning();
			playerMgr.ActiveSetItemEffect( true, false, false );
		}

		protected virtual void OnUpdateChangeInning()
		{
			// 연출
			if( timer.Active && timer.Time > changeInningTime )
			{
				timer.Active = false;
				gameMgr.SetGameState( StateType.ChangeInningEnd, false );
			}
		}

		protected virtual void OnExitChangeInning()
		{
			// gameInfo changes inning before gameMgr.ChangeInning, and both run before the clears,
			// so attackTeam and defenseTeam here already refer to the sides for the new half. The
			// pitcher and fielders are then rebuilt for the new defense, and all runners are
			// hidden.
			GameSound.StopBGMSound( BGMSoundType.InGameInning, 1 );
			gameInfo.ChangeInning();

			gameMgr.ChangeInning( gameInfo.inningType, false );

			ballMgr.Reset();
			attackTeam.ClearPlayer();
			defenseTeam.ClearPlayer();
			playerMgr.ClearRunner();

			playerMgr.CreatePitcher();
			playerMgr.CreateDefender();
			defenseAIMgr.SetDefensePlayer();
			runnerMgr.DeActiveAllRunner();
		}

		protected virtual void OnEnterChangeInningEnd()
		{
			GameKeeper.OnSend_INGAME_INNING_CHANGE();
		}

		/// <summary>
		/// Waits while GameKeeper pauses the inning change. Otherwise the first update with the
		/// timer on goes to BatterAdmission, and turning the timer off makes this fire once.
		/// </summary>
		protected virtual void OnUpdateChangeInningEnd()
		{
			if( GameKeeper.IsPauseInningChange() )
			{
				return;
			}

			if( !timer.Active )
			{
				return;
			}

			timer.Active = false;

			gameMgr.SetGameState( StateType.BatterAdmission, false );
		}

		protected virtual void OnExitChangeInningEnd()
		{
			// Pitcher stamina is recovered only offline, and the inning pitching record is reset
			// in every game mode.
			if( !gameMgr.isNetworkGame )
			{
				gameMgr.RecoveryPitcherStamina();
			}

			GameRecorder.InningPitcherRecord().Reset();
		}
		#endregion
		
		#region ChangePlayer
		/// <summary>
		/// Rebuilds the pitcher, batter and fielders, then shows one change direction in non-AI
		/// games. The defense list wins when the defense is the user's team or the attack has no
		/// changes, and only its first entry plays. The attack loop still logs CHANGE_OUT and
		/// CHANGE_IN for every entry, while playing only the first.
		/// </summary>
		protected virtual void OnEnterChangePlayer()
		{
			GameSound.PlayBGMSound( BGMSoundType.InGamePlayerChange );

			ballMgr.Reset();
			gameSound.StopCheer( 1.0f );
			attackTeam.curBatter.SetActive( false );
			defenseTeam.ClearPlayer();

			playerMgr.CreatePitcher();
			playerMgr.CreateBatter();
			playerMgr.CreateDefender();
			defenseAIMgr.SetDefensePlayer();
			gameInterface.OnReset();

			directionPlayTime = 0;
			if( !gameMgr.isAIGame )
			{
				bool isChanged = false;
				if( 0 < defenseTeam.changeList.Count
				    && ( defenseTeam.isMyTeam == true || attackTeam.changeList.Count == 0 ) )
				{
					foreach( ChangeViewData data in defenseTeam.changeList )
					{
						if( isChanged )
						{
							continue;
						}

						// 수비 교체
						Player inPlayer = data.inPlayer;
						defenseTeam.changePlayerRole = inPlayer.playerRole;
						if( inPlayer.playerRole == E_PLAYER_POSITION.ePP_P )
						{
							if( inPlayer.isLeftHand )
							{
								if( inPlayer.isSetEquipEffect == false )
									gameMgr.PlayDirection( IngameDirectionType.ChangePitcher_L, out directionTime );
								else
									gameMgr.PlayDirection( IngameDirectionType.ChangePitcherEquip_L, out directionTime );
							}
							else
							{
								if( inPlayer.isSetEquipEffect == false )
									gameMgr.PlayDirection( IngameDirectionType.ChangePitcher_R, out directionTime );
								else
									gameMgr.PlayDirection( IngameDirectionType.ChangePitcherEquip_R, out directionTime );
							}
							
							gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.PitcherChange, inPlayer.playerBase.playerNO );
							isChanged = true;
						}
						else
						{
							if( inPlayer.playerRole == E_PLAYER_POSITION.ePP_C )
							{
								gameMgr.PlayDirection( IngameDirectionType.ChangeCatcher, out directionTime );
							}
							else
							{
								// Fielders other than pitcher and catcher pass their role, so the
								// direction can target that position.
								gameMgr.PlayDirection( IngameDirectionType.ChangeDefender, out directionTime, false, inPlayer.playerRole );
							}
							isChanged = true;
						}
					}
				}
				else if( 0 < attackTeam.changeList.Count )
				{
					foreach( ChangeViewData data in attackTeam.changeList )
					{
						GameRecorder.OnSituation( GameSituationType.CHANGE_OUT, data.outPlayer, 0 );
						GameRecorder.OnSituation( GameSituationType.CHANGE_IN, data.inPlayer, 0 );
						
						if( isChanged )
						{
							continue;
						}

						// 공격 교체
						Player inPlayer = data.inPlayer;
						attackTeam.changePlayerRole = inPlayer.playerRole;
						if( inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER )
						{
							if( inPlayer.isLeftHand )
							{
								if( inPlayer.isSetEquipEffect == false )
									gameMgr.PlayDirection( IngameDirectionType.ChangeBatter_L, out directionTime );
								else
									gameMgr.PlayDirection( IngameDirectionType.ChangeBatterEquip_L, out directionTime );
							}
							else
							{
								if( inPlayer.isSetEquipEffect == false )
									gameMgr.PlayDirection( IngameDirectionType.ChangeBatter_R, out directionTime );
								else
									gameMgr.PlayDirection( IngameDirectionType.ChangeBatterEquip_R, out directionTime );
							}
							gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.BatterChange, inPlayer.playerBase.playerNO );
							// A new batter resets and readjusts the defensive formation, as in
							// BatterAdmission.
							defenseTeam.defenseForm.Reset();
							gameMgr.AdjustDefenseFormation();
							isChanged = true;
						}
						else
						{
							gameMgr.PlayDirection( IngameDirectionType.ChangeRunner, out directionTime, false, inPlayer.playerRole );
							isChanged = true;
						}
					}
				}
			}

			GameRecorder.OnEnterAtBat( attackTeam.curBatter, defenseTeam.pitcher );
		}

		/// <summary>
		/// Unlike most states this does not check timer.Active; it leaves after changePlayerTime (4
		/// s) for PlayerStatusView.
		/// </summary>
		protected virtual void OnUpdateChangePlayer()
		{
			// 연출
			if( timer.Time > changePlayerTime )
			{
				gameMgr.SetGameState( StateType.PlayerStatusView, false );
			}
		}

		protected virtual void OnExitChangePlayer()
		{
			GameSound.StopBGMSound( BGMSoundType.InGamePlayerChange, 0.0f );

			// Clearing both lists and roles here means the next ChangePlayer sees only new
			// changes.
			attackTeam.changeList.Clear();
			defenseTeam.changeList.Clear();
			defenseTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
			attackTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
		}
		#endregion

		#region Pause
		/// <summary>
		/// Pause only refreshes player status, and nothing here leaves it.
		/// </summary>
		protected virtual void OnEnterPause()
		{
			gameInterface.RefreshPlayerStatus();
		}

		protected virtual void OnUpdatePause()
		{
			
		}

		protected virtual void OnExitPause()
		{
			
		}
		#endregion

		#region GameEnd
		/// <summary>
		/// The game is recorded and the result gathered before GameKeeper is notified. The win
		/// music needs a strictly higher score for the user's team, so a tie plays the lose music.
		/// </summary>
		protected virtual void OnEnterGameEnd()
		{
			GameRecorder.OnGameEnd();
			gameResult.GatherBy( gameMgr );

			GameKeeper.OnSend_INGAME_GAMEEND();

			int myTeamScore = 0;
			int otherScore = 0;
			if( gameMgr.homeTeam.isMyTeam )
			{
				myTeamScore = gameInfo.homeScore;
				otherScore = gameInfo.awayScore;
			}
			else
			{
				myTeamScore = gameInfo.awayScore;
				otherScore = gameInfo.homeScore;
			}

			if( myTeamScore > otherScore )
			{
				GameSound.PlayBGMSound( BGMSoundType.InGameWin );
			}
			else
			{
				GameSound.PlayBGMSound( BGMSoundType.InGameLose );
			}

			directionPlayTime = 0;
			gameMgr.PlayDirection( IngameDirectionType.GameEnd, out directionTime );
			gameMgr.commentaryMgr.PlayCommentary( CommentatorSoundType.Closing );
		}

		protected virtual void OnUpdateGameEnd()
		{
			// After gameEndTime (3 s) the game moves to GameExit; the timer is left on.
			if( timer.Active && timer.Time > gameEndTime )
			{
				gameMgr.SetGameState( StateType.GameExit, false );
			}
		}

		protected virtual void OnExitGameEnd()
		{

		}
		#endregion

		#region GameExit
		protected virtual void OnEnterGameExit()
		{
			// Hands the game mode and this module's type to the interface.
			gameInterface.OnGameEnd( Instance.gameMode, GetModuleType() );
		}

		protected virtual void OnUpdateGameExit()
		{
			
		}

		protected virtual void OnExitGameExit()
		{
			
		}
		#endregion

		#region BenchClearing_Test
		/// <summary>
		/// Activates every batter and pitcher of both teams running, through
		/// ActiveBenchClearing_Test, after switching to the AI play camera.
		/// </summary>
		protected virtual void OnEnterBenchClearing_Test()
		{
			gameCamera.ActiveCamera( CameraType.SingleAIPlayCamera );
			
			for( int i = 0; i < gameMgr.attackTeam.batters.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.attackTeam.batters[ i ], true, true );
			}
			for( int i = 0; i < gameMgr.defenseTeam.batters.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.defenseTeam.batters[ i ], false, true );
			}
			for( int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.attackTeam.pitchers[ i ], true, true );
			}
			for( int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.defenseTeam.pitchers[ i ], false, true );
			}
		}

		protected virtual void OnUpdateBenchClearing_Test()
		{
			// Releasing H returns to PitchAndSteal, which recreates the batter if it is missing or
			// hidden.
			if( Input.GetKeyUp( KeyCode.H ) )
			{
				gameMgr.SetGameState( StateType.PitchAndSteal, false );
				return;
			}
		}

		/// <summary>
		/// Ends the scene for every batter and pitcher of both teams: players on the field are kept
		/// with their triggers reset, and the rest are hidden.
		/// </summary>
		protected virtual void OnExitBenchClearing_Test()
		{
			for( int i = 0; i < gameMgr.attackTeam.batters.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.attackTeam.batters[ i ], true, false, true );
			}
			for( int i = 0; i < gameMgr.defenseTeam.batters.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.defenseTeam.batters[ i ], false, false, true );
			}
			for( int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.attackTeam.pitchers[ i ], true, false, true );
			}
			for( int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++ )
			{
				ActiveBenchClearing_Test( gameMgr.defenseTeam.pitchers[ i ], false, false, true );
			}
		}
		
		/// <summary>
		/// Null players are ignored. With isEnd, movement stops; on-field players (current batter
		/// and runners when attacking, the nine fielding roles when defending) keep their place,
		/// and the rest are hidden. Otherwise, bench players start from their dugout and on-field
		/// players from where they stand. isActive creates the character if it has no animator and
		/// runs it toward a random offset, with x from -4 to 4 and z from 0 to 5.
		/// </summary>
		void ActiveBenchClearing_Test(Player player, bool isAttack, bool isActive, bool isEnd = false )
		{
			if( null == player )
				return;
			if( isEnd )
			{
				player.SetMove( Vector3.zero, Vector3.zero, true );
				if(isAttack)
				{
					if( player == gameMgr.attackTeam.curBatter
					|| player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B
					|| player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B
					|| player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B )
					{	
						player.parameter.RunnerResetAllTrigger();
						return;
					}
				}
				else
				{
					if( (player.playerRole == E_PLAYER_POSITION.ePP_P) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_C) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_1B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_2B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_3B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_SS) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_LF) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_CF) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_RF) )
					{
						player.parameter.DefenderResetAllTRIGGER();
						return;
					}
				}				
				player.SetActive(false);
			}
			else
			{							
				Vector3 pos = player.GetPosition();
				if(isAttack)
				{
					if( player != gameMgr.attackTeam.curBatter
					   && player.playerRole != E_PLAYER_POSITION.ePP_RUNNER_1B 
					   && player.playerRole != E_PLAYER_POSITION.ePP_RUNNER_2B 
					   && player.playerRole != E_PLAYER_POSITION.ePP_RUNNER_3B )
					{
						pos = Utility.GetDugOutPos( player.isHomeTeam );
					}
				}
				else
				{
					if( (player.playerRole != E_PLAYER_POSITION.ePP_P) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_C) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_1B) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_2B) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_3B) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_SS) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_LF) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_CF) &&
					    (player.playerRole != E_PLAYER_POSITION.ePP_RF) )
					{
						pos = Utility.GetDugOutPos( player.isHomeTeam );
					}
				}
				
				if( isActive )
				{
					if( null == player.animator )
						playerMgr.CreateCharater_DEV(player);
					player.SetActive(true);					
					player.SetMove( pos, new Vector3( Random.Range( -4.0f, 4.0f ), 0, Random.Range(0, 5.0f) ) );
					player.parameter.SetParameterTRIGGER( "BC_RUN", true, 3 );
				}
				else
				{
					// Without isActive, on-field players stay put, and bench players run from
					// where they are toward the dugout position.
					if(isAttack)
					{
						if( player == gameMgr.attackTeam.curBatter 
						   || player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B 
						   || player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B 
						   || player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B )
							return;
					}
					else
					{
						if( (player.playerRole == E_PLAYER_POSITION.ePP_P) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_C) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_1B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_2B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_3B) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_SS) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_LF) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_CF) ||
					    (player.playerRole == E_PLAYER_POSITION.ePP_RF) )
					    return;
					}
					player.SetMove( player.GetPosition(), pos );
					player.parameter.SetParameterTRIGGER( "BC_RUN", true, 3 );
				}
			}
		}
		#endregion
	}
}
