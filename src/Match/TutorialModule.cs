/*
 * Runs the tutorial match on top of the single-play flow. Initialize opens the tutorial UI and
 * overwrites both teams' batting, pitching and position stats from tutorial tables. The state
 * hooks then advance the tutorial UI and call gameInterface.OnTime at set points, chosen by the
 * current step in tutorialAction: on entering the status view and pitch selection, near the plate
 * during throws, after particular catches or runner arrivals, and at game end. A change of inning
 * hides the tutorial text. Several hooks handle a null tutorialAction as a separate case.
 */
using UnityEngine;

namespace Match
{
	/// <summary>
	/// 튜토리얼.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		public TutorialModule() {}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.Tutorial;
		}

		/// <summary>
		/// Both teams always get forced stats, and the adjust flags on statForce are set only after
		/// both are filled.
		/// </summary>
		public override bool Initialize()
		{
			tutorialUI = TutorialUI.Open( this, false );
			// Through the bLocal flag in SetStatForceData, away is written as the local side and
			// home as the other.
			SetStatForceData( gameMgr.awayTeam, FieldType.Away );
			SetStatForceData( gameMgr.homeTeam, FieldType.Home );

			gameMgr.gameForce.statForce.isAwayAdjust = true;
			gameMgr.gameForce.statForce.isHomeAdjust = true;
			
			return true;
		}

		public override void OnEnter( StateType state )
		{
			base.OnEnter( state );
		}
		
		protected override void OnEnterPlayerStatusView()
		{
			base.OnEnterPlayerStatusView();
			
#region HackX
			// Without a tutorial step, the scene's UI entry at index 1 is taken as the match play
			// UI, its player info panel gets depth 1010, and the tutorial UI always plays.
			if( tutorialAction == null ) {
				GamePlayScene scene = GameObject.FindObjectOfType( typeof( GamePlayScene ) ) as GamePlayScene;
				MatchActionPlayUI actUI = scene.sceneUI.At( 1 ) as MatchActionPlayUI;
				actUI.playerInfoUI.GetComponent< UIPanel >().depth = 1010;
				
				tutorialUI.Play();
				return;
			}
#endregion
			// The two HomeBat script steps leave the UI alone here; every other step plays it.
			if( tutorialAction.currentType == TutorialActionType.Script_2_HomeBat ||
				tutorialAction.currentType == TutorialActionType.Script_4_HomeBat )
			{
				return;
			}
			tutorialUI.Play();
		}

		protected override void OnEnterBatterAdmission()
		{
			base.OnEnterBatterAdmission();
		}
		
		protected override void OnEnterControl()
		{
			base.OnEnterControl();
		}
		
		
		public override void OnUpdate( StateType state )
		{
			base.OnUpdate( state );

#region HackX
			// Without a tutorial step, none of the catch or runner checks run.
			if( tutorialAction == null ) {
				return;
			}
#endregion

			// Each branch acts on every OnUpdate call while its condition holds. The pitch-out
			// step needs any completed catch, the ground-out step a catch by 2B, and the down step
			// a catch by 1B; the down step plays the UI without calling OnTime.
			if( tutorialAction.currentType == TutorialActionType.OutPitchByDefenseInHitting ) {
				if( Instance.gameMgr.defenseAIMgr.BallCatchDone )  {
					tutorialUI.Play();
					gameInterface.OnTime( true, false );
				}
			}
			else if( tutorialAction.currentType == TutorialActionType.OutGroundByDefenseInHitting ) {
				if( Instance.gameMgr.defenseAIMgr.BallCatchDone &&
				    Instance.gameMgr.defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_2B ) {
					tutorialUI.Play();
					gameInterface.OnTime( true, false );
				}
			}
			else if( tutorialAction.currentType == TutorialActionType.OutDownByDefenseInHitting ) {
				if( Instance.gameMgr.defenseAIMgr.BallCatchDone &&
				    Instance.gameMgr.defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_1B ) {
					tutorialUI.Play();
				}
			}
			else if( tutorialAction.currentType == TutorialActionType.OutByMovingInTurn ) {
				// The moving step waits until the runner in the second-base runner slot reports
				// reaching a base while its target base is 3.
				PlayerAIAttack run = Instance.gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_2B );
				if( run != null && run.isBaseReach && run.targetBase == 3 ) {
					tutorialUI.Play();
					gameInterface.OnTime( true, false );
				}
			}
		}
		
		protected override void OnUpdateThrow()
		{
			base.OnUpdateThrow();
			
#region HackX
			// 일단 루즈한 체크 들어갑니다
			if( tutorialAction.currentType == TutorialActionType.Script_1_DefenseTop ||
			    tutorialAction.currentType == TutorialActionType.Script_2_HomeBat ||
			    tutorialAction.currentType == TutorialActionType.Script_4_HomeBat )
			{
				// Samples the pitch path ahead of the clock: t is the elapsed time plus the hit
				// motion time, divided by ball speed. For example, time 0.4, motion 0.1 and speed
				// 2 give t = 0.25.
				float t    = ( timer.Time + Singleton< GameGlobal >.Inst.hitMotionTime ) / gameInfo.ballSpeed;
				Vector3 ve = ballMgr.splineBall.FindPosition( t );
				
				// The HomeBat steps continue only at two strikes or three balls: a 1-2 or 3-0
				// count continues, and a 2-1 count returns. Script_1_DefenseTop always continues.
				if( tutorialAction.currentType != TutorialActionType.Script_1_DefenseTop &&
				    gameInfo.strikeCount != 2 && gameInfo.ballCount != 3 ) {
					return;
				}
				
				// Once the sampled point's z is at most 1, OnTime is called. The UI plays only for
				// the HomeBat steps.
				if( ve.z <= 1f ) {
					gameInterface.OnTime( true, false );
					if( tutorialAction.currentType != TutorialActionType.Script_1_DefenseTop ) {
						tutorialUI.Play();
					}
				}
			}
#endregion
		}
		
		protected override void OnEnterMatchInfo()
		{
			base.OnEnterMatchInfo();
		}
		
		protected override void OnEnterThrowStart()
		{
			base.OnEnterThrowStart();
		}
		
		protected override void OnEnterPitchAndSteal()
		{
			base.OnEnterPitchAndSteal();

#region HackX
			// Same step rule as the status view: with no step, the UI plays and OnTime gets bTime;
			// the HomeBat steps do nothing; other steps play and call OnTime.
			if( tutorialAction == null ) {
				tutorialUI.Play();
				gameInterface.OnTime( bTime, false );
				return;
			}
#endregion
			if( tutorialAction.currentType == TutorialActionType.Script_2_HomeBat ||
				tutorialAction.currentType == TutorialActionType.Script_4_HomeBat )
			{
				return;
			}
			tutorialUI.Play();
			gameInterface.OnTime( bTime, false );
		}
		
		protected override void OnEnterThrow()
		{
			base.OnEnterThrow();
		}
		
		protected override void OnEnterChangeInning()
		{
			// 강제 Hide, 공수교대시에는 따로 튜토리얼 얼럿이 없으므로 이렇게 처리
			base.OnEnterChangeInning();
			// Every step except InfoInning_End hides the tutorial text, using the manager's
			// current sub-index.
			if( tutorialAction.currentType != TutorialActionType.InfoInning_End ) {
				tutorialUI.Hide( Singleton< TutorialManager >.Inst.CurrentTutorialSubIndex, false );
			}
		}
		
		protected override void OnEnterHit()
		{
			base.OnEnterHit();
		}

		protected override void OnEnterGameEnd()
		{
			// The UI plays before the base game-end handling runs.
			tutorialUI.Play();
			base.OnEnterGameEnd();
		}
		/// <summary>
		/// Writes batting and pitching stats for each player of the team in two halves. A batting
		/// slot above None reads tutorial stat and position rows keyed by the field type's integer
		/// value plus one and that slot; otherwise all seven batting stats get the global minimum.
		/// The pitching half does the same with the pitching slot. A missing stat row ends that
		/// player's processing at once, so a missing batting row also skips the pitching half.
		/// </summary>
		private void SetStatForceData( Team team, FieldType fieldType )
		{
			// Only the away team is written as local.
			bool bLocal = ( fieldType == FieldType.Away ) ? ( true ) : ( false );
			
			for( int i = 0 ; i < team.batters.Length ; ++i ) {
				Player batter = team.batters[i];

				if( batter == null ) {
					continue;
				}
				
				// 타자의 포지션이 '불박이'가 아니면
				if( PlayerPosition.None < batter.batterPos ) {
					// 타석 위치에 따른 타자 스텟 데이터 읽기 준비
					TutorialInGamePlayerStatData statData = TutorialInGamePlayerStatTBL.GetData( ( (int)fieldType ) + 1, (int)batter.batterPos );
					
					if( statData == null ) {
						continue;
					}
					
					// Without a position row, an array of StatCount entries all set to -1 is used
					// instead.
					TutorialInGamePlayerPositionData posData = TutorialInGamePlayerPositionTBL.GetData( ( (int)fieldType ) + 1, (int)batter.batterPos );
					int[] statsByPosition = null;
					
					if( posData != null ) {
						statsByPosition = posData.stats;
					}
					else {
						// 기본 스텟 데이터 적용
						statsByPosition = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
						for( int k = 0 ; k < statsByPosition.Length ; ++k ) {
							statsByPosition[ k ] = -1;
						}
					}
					
					// Batting stats come from columns 7 to 13 of the stat row, in this order: left
					// contact, right contact, power, throw, speed, defense, eye.
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_LContact, statData.stats[ 7 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_RContact, statData.stats[ 8 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Power,    statData.stats[ 9 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Throw,    statData.stats[ 10 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Speed,    statData.stats[ 11 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Defense,  statData.stats[ 12 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Eye,      statData.stats[ 13 ], bLocal );
					// Players whose batting slot is P get no position stats from this half.
					if( batter.batterPos != PlayerPosition.P ) {
						gameMgr.gameForce.statForce.SetPosition( batter.playerID, bLocal, statsByPosition );
					}
				}
				else {
					// 기본 스텟 데이터 적용
					int[] base_stats = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
					for( int l = 0 ; l < base_stats.Length ; ++l ) {
						base_stats[ l ] = -1;
					}
					
					// The global minimum status limit, truncated to int, fills every batting stat,
					// and the position array is all -1.
					int baseStat = (int)Singleton< GameGlobal >.Inst.minStatusLimit;
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_LContact,   baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_RContact,   baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Power,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Throw,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Speed,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Defense,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.B_Eye,        baseStat, bLocal );
					
					if( batter.batterPos != PlayerPosition.P ) {
						gameMgr.gameForce.statForce.SetPosition( batter.playerID, bLocal, base_stats );
					}
				}
				
				// The pitching half repeats the lookup with the pitching slot. Columns 0 to 6
				// become stamina, recovery, spirits, control, speed, movement and power.
				if( PlayerPosition.None < batter.pitcherPos ) {
					TutorialInGamePlayerStatData statData = TutorialInGamePlayerStatTBL.GetData( ( (int)fieldType ) + 1, (int)batter.pitcherPos );
					
					if( statData == null ) {
						continue;
					}
					
					TutorialInGamePlayerPositionData posData = TutorialInGamePlayerPositionTBL.GetData( ( (int)fieldType ) + 1, (int)batter.pitcherPos );
					int[] statsByPosition = null;
					
					if( posData != null ) {
						statsByPosition = posData.stats;
					}
					else {
						// 기본 스텟 데이터 적용
						statsByPosition = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
						for( int j = 0 ; j < statsByPosition.Length ; ++j ) {
							statsByPosition[ j ] = -1;
						}
					}
					
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Stamina,  statData.stats[ 0 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Recovery, statData.stats[ 1 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Spirits,  statData.stats[ 2 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Control,  statData.stats[ 3 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Speed,    statData.stats[ 4 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Movement, statData.stats[ 5 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Power,    statData.stats[ 6 ], bLocal );
					// Here position stats are written whatever the position, after any that the
					// batting half wrote for the same player.
					gameMgr.gameForce.statForce.SetPosition( batter.playerID, bLocal, statsByPosition );
				}
				else {
					int[] base_stats = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
					for( int l = 0 ; l < base_stats.Length ; ++l ) {
						base_stats[ l ] = -1;
					}
					
					int baseStat = (int)Singleton< GameGlobal >.Inst.minStatusLimit;
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Stamina,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Recovery, baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Spirits,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Control,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Speed,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Movement, baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( batter.playerID, PlayerAddStat.P_Power,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetPosition( batter.playerID, bLocal, base_stats );
				}
			}
			
			// Pitchers go through the same two halves as batters, and their batting half is also
			// keyed by their batting slot.
			for( int i = 0 ; i < team.pitchers.Length ; ++i ) {
				Player pitcher = team.pitchers[ i ];

				if( pitcher == null ) {
					continue;
				}
				
				// 타자의 포지션이 '불박이'가 아니면
				if( PlayerPosition.None < pitcher.batterPos ) {
					// 타석 위치에 따른 타자 스텟 데이터 읽기 준비
					TutorialInGamePlayerStatData statData = TutorialInGamePlayerStatTBL.GetData( ( (int)fieldType ) + 1, (int)pitcher.batterPos );
					
					if( statData == null ) {
						continue;
					}
					
					TutorialInGamePlayerPositionData posData = TutorialInGamePlayerPositionTBL.GetData( ( (int)fieldType ) + 1, (int)pitcher.batterPos );
					int[] statsByPosition = null;
					
					if( posData != null ) {
						statsByPosition = posData.stats;
					}
					else {
						// 기본 스텟 데이터 적용
						statsByPosition = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
						for( int k = 0 ; k < statsByPosition.Length ; ++k ) {
							statsByPosition[ k ] = -1;
						}
					}
					
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_LContact, statData.stats[ 7 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_RContact, statData.stats[ 8 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Power,    statData.stats[ 9 ],  bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Throw,    statData.stats[ 10 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Speed,    statData.stats[ 11 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Defense,  statData.stats[ 12 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Eye,      statData.stats[ 13 ], bLocal );
					if( pitcher.batterPos != PlayerPosition.P ) {
						gameMgr.gameForce.statForce.SetPosition( pitcher.playerID, bLocal, statsByPosition );
					}
				}
				else {
					// 기본 스텟 데이터 적용
					int[] base_stats = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
					for( int l = 0 ; l < base_stats.Length ; ++l ) {
						base_stats[ l ] = -1;
					}
					
					int baseStat = (int)Singleton< GameGlobal >.Inst.minStatusLimit;
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_LContact,   baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_RContact,   baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Power,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Throw,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Speed,      baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Defense,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.B_Eye,        baseStat, bLocal );
					
					if( pitcher.batterPos != PlayerPosition.P ) {
						gameMgr.gameForce.statForce.SetPosition( pitcher.playerID, bLocal, base_stats );
					}
				}
				
				if( PlayerPosition.None < pitcher.pitcherPos ) {
					// 투수 위치에 따른 투수 스텟 데이터 읽기 준비
					TutorialInGamePlayerStatData statData = TutorialInGamePlayerStatTBL.GetData( ( (int)fieldType ) + 1, (int)pitcher.pitcherPos );
					
					// Because this is the last step for the pitcher, a missing pitching row skips
					// only the pitching stats.
					if( statData == null ) {
						continue;
					}
					
					TutorialInGamePlayerPositionData posData = TutorialInGamePlayerPositionTBL.GetData( ( (int)fieldType ) + 1, (int)pitcher.pitcherPos );
					int[] statsByPosition = null;
					
					if( posData != null ) {
						statsByPosition = posData.stats;
					}
					else {
						// 기본 스텟 데이터 적용
						statsByPosition = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
						for( int j = 0 ; j < statsByPosition.Length ; ++j ) {
							statsByPosition[ j ] = -1;
						}
					}
					
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Stamina,  statData.stats[ 0 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Recovery, statData.stats[ 1 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Spirits,  statData.stats[ 2 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Control,  statData.stats[ 3 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Speed,    statData.stats[ 4 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Movement, statData.stats[ 5 ], bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Power,    statData.stats[ 6 ], bLocal );
					gameMgr.gameForce.statForce.SetPosition( pitcher.playerID, bLocal, statsByPosition );
				}
				else {
					int[] base_stats = new int[ TutorialInGamePlayerPositionTBL.StatCount ];
					for( int l = 0 ; l < base_stats.Length ; ++l ) {
						base_stats[ l ] = -1;
					}
					
					int baseStat = (int)Singleton< GameGlobal >.Inst.minStatusLimit;
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Stamina,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Recovery, baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Spirits,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Control,  baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Speed,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Movement, baseStat, bLocal );
					gameMgr.gameForce.statForce.SetStat( pitcher.playerID, PlayerAddStat.P_Power,    baseStat, bLocal );
					gameMgr.gameForce.statForce.SetPosition( pitcher.playerID, bLocal, base_stats );
				}
			}
		}
		
		/// <summary>
		/// Current tutorial step. It is set from outside, and most hooks read it; several treat
		/// null as a separate case.
		/// </summary>
		public TutorialAction_InGame tutorialAction;
		
		/// <summary>
		/// Opened in Initialize and used by every hook that plays or hides tutorial text.
		/// </summary>
		private TutorialUI tutorialUI;

		/// <summary>
		/// Passed as the first argument to gameInterface.OnTime when pitch selection begins.
		/// </summary>
		public bool bTime;
	}
}
