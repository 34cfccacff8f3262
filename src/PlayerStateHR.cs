/*
 * Runs the home-run trot as a parent sub-state machine plus one child per base: 1B, 2B, 3B and HB.
 * PlayerBatterStateHR holds shared flags and a helper that snaps the batter to a base with zero
 * rotation. On entry, each child finds the parent with FindStateMachine and writes an
 * nSituationDetailType that picks the animation. The 1B, 2B and 3B children also place the batter
 * with the helper and switch the camera. HR1B sets isTurnAround from the score, HR3B reads it
 * along with useCoach, and HRHB may activate a second player to react, then hides that player on
 * exit.
 */
using System;
using Match;


public class PlayerBatterStateHR : PlayerStateMachineBase
{
	/// <summary>
	/// Read by HR3B ahead of isTurnAround; when it is true, detail 2 or 3 is chosen.
	/// </summary>
	public bool useCoach;
	/// <summary>
	/// Set true by HR1B; read by HR3B and HRHB to choose turn-around motions.
	/// </summary>
	public bool isTurnAround;

	public PlayerBatterStateHR() :
		base()
	{
		this.m_szHashPath		= "ATTACKER.SITUATION.B_HR";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);
	}

	public void		SetPosition(int nBase)
	{
		if ( null == this.m_Player )
			return;
		
		// Rotation is reset to identity before the move, so the facing at each base does not
		// depend on the previous motion.
		this.m_Player.playerObject.transform.rotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
		UnityEngine.Vector3 v = Utility.GetBasePos(nBase);
		this.m_Player.SetPosition(v, false);
	}
}




public class PlayerBatterStateHR1B : PlayerStateMachineBase
{
	public PlayerBatterStateHR1B() :
		base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR.1B";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HR_1B_NORMAL_1", true);
		this.AddHash("HR_1B_NORMAL_2", true);
		this.AddHash("HR_1B_WITH_COACH", true);
	}

	public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
	{
		if ( null == this.m_Player )
			return;

		// 레퍼런스 보관
		PlayerBatterStateHR hr = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if ( null == hr )
			return;

		// nScore is the batting team's score and nResultScore the opponent's. nRunner counts
		// runners on base plus the batter, which is the number of runs this home run adds.
		int nScore = this.m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.homeScore : Match.Instance.gameMgr.gameInfo.awayScore;
		int nResultScore = this.m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.awayScore : Match.Instance.gameMgr.gameInfo.homeScore;
		int nRunner = Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount + 1;
		// Example: trailing 2-4 with two runners on, nRunner is 3 and 2+3=5 > 4, so the flag is
		// set. Trailing 2-5 with the same runners, 5 > 5 fails. A tied score qualifies too: 3 <= 3
		// and 3+1 > 3.
		if ( nScore <= nResultScore && nScore+nRunner > nResultScore )
			hr.isTurnAround = true;

		hr.SetPosition(1);
		Match.Instance.gameMgr.gameCamera.ActiveCamera( CameraType.HomeRun_base1 );

		int n = 0;
		if ( Utility.CheckRandomPer100(50f) )
		{
			// 솔로홈런 과속방지턱 돌때
			n = 1;
		}
		else
		{
			// 솔로홈런 1루 보고 실망
			n = 2;
		}
		// The random check above chooses 1 or 2, and the choice reaches the animator here.
		this.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), n);
	}
}
	public class PlayerBatterStateHR2B : PlayerStateMachineBase
	{
		public PlayerBatterStateHR2B() :
			base()
		{
			this.m_szHashPath = "ATTACKER.SITUATION.B_HR.2B";
			this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

			this.AddHash("HR_2B_NORMAL_1", true);
			this.AddHash("HR_2B_NORMAL_2", true);
		}

		/// <summary>
		/// Unlike 1B, this entry does not touch isTurnAround. It places the batter at base 2,
		/// switches to the HomeRun_base2 camera and picks detail 1 or 2 at random.
		/// </summary>
		public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			if ( null == this.m_Player )
				return;

			// 레퍼런스 보관
			PlayerBatterStateHR hr = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
			if ( null == hr )
				return;
		
			hr.SetPosition(2);
			Match.Instance.gameMgr.gameCamera.ActiveCamera( CameraType.HomeRun_base2 );

			int n = 0;
			if ( Utility.CheckRandomPer100(50f) )
			{
				// 투런,쓰리런 점프
				n = 1;
			}
			else
			{
				// 투런,쓰리런 실망
				n = 2;
			}
			this.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), n);
		}
	}
		public class PlayerBatterStateHR3B : PlayerStateMachineBase
		{
			public PlayerBatterStateHR3B() :
				base()
			{
				this.m_szHashPath = "ATTACKER.SITUATION.B_HR.3B";
				this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

				this.AddHash("HR_3B_NORMAL", true);
				this.AddHash("HR_3B_WITH_COACH_1", true);
				this.AddHash("HR_3B_WITH_COACH_2", true);
				this.AddHash("HR_3B_TURN_AROUND", true);
			}

			public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
			{
				if ( null == this.m_Player )
					return;

				// 레퍼런스 보관
				PlayerBatterStateHR hr = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
				if ( null == hr )
					return;

				hr.SetPosition(3);
				Match.Instance.gameMgr.gameCamera.ActiveCamera( CameraType.HomeRun_base3 );

				int n = 0;
				// useCoach is checked before isTurnAround. With useCoach the detail is 2 or 3,
				// with a turn-around it is 4 or 1, and otherwise it is always 1.
				if ( hr.useCoach )
				{
					if ( Utility.CheckRandomPer100(50f) )
					{	
						// 트리플 코치, 마지막루 코치 자신있게
						n = 2;
					}
					else
					{
						// 트리플 코치, 마지막루 코치 고민
						n = 3;
					}
				}
				else if ( hr.isTurnAround )
				{
					if ( Utility.CheckRandomPer100(50f) )
					{	
						// 트리플 일단 전력 질주
						n = 4;
					}
					else
					{
						// 트리플 일단 조깅
						n = 1;
					}
				}
				else
				{
					n = 1;
				}
				this.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), n);
			}
		}
	public class PlayerBatterStateHRHB : PlayerStateMachineBase
	{
		/// <summary>
		/// The reactor activated at home plate, either the next batter or a runner.
		/// OnStateMachineExit hides it again.
		/// </summary>
		private Player situationPlayer = null;

		public PlayerBatterStateHRHB() :
			base()
		{
			this.m_szHashPath = "ATTACKER.SITUATION.B_HR.HB";
			this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

			this.AddHash("HR_HB_SOLO_NORMAL_1", true);
			this.AddHash("HR_HB_SOLO_NORMAL_2", true);
			this.AddHash("HR_HB_SOLO_NORMAL_3", true);
			this.AddHash("HR_HB_SOLO_TURN_AROUND_1", true);
			this.AddHash("HR_HB_SOLO_TURN_AROUND_2", true);
			this.AddHash("HR_HB_MULTI_WITH_NEXT", true);
			this.AddHash("HR_HB_MULTI_WITH_PREV_1", true);
			this.AddHash("HR_HB_MULTI_WITH_PREV_2", true);
		}

		public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			if ( null == this.m_Player )
				return;

			// 레퍼런스 보관
			PlayerBatterStateHR hr = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
			if ( null == hr )
				return;


			// Cleared first, so a branch that picks no reactor does not leave an exit hiding a
			// player from an earlier home run.
			this.situationPlayer = null;
			this.m_Player.SetPosition(Utility.GetBasePos(4), false);


			// 0 to 3 runners map to HomeRun_Score1 through HomeRun_Score4; any other count falls
			// back to Score1.
			int n = Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount;
			switch ( n )
			{
			case 0: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score1);	break;
			case 1: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score2);	break;
			case 2: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score3);	break;
			case 3: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score4);	break;
			default: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score1);	break;
			}

			// Solo home runs choose details 1, 3, 4 or 5. With runners on, Random.Range(0, 100)
			// yields 0..99: 0-33 gives 6, 34-66 gives 7 and 67-99 gives 8.
			n = 0;
			if ( Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount == 0 )
			{	// 러너 없는 솔로홈런
				if ( hr.isTurnAround )
				{	// 턴어라운드 있는 솔로홈런
					if ( Utility.CheckRandomPer100(50f) )
					{
						n = 4;
					}
					else
					{
						n = 5;
					}
				}
				else
				{
					int r = UnityEngine.Random.Range(0, 100);
					if ( r < 50 )
						n = 1;
					else
						n = 3;
				}
			}
			else
			{	// 러너 있는 투런,쓰리런
				int ran = UnityEngine.Random.Range(0, 100);
				if ( ran < 34 )
					n = 6;
				else if ( ran < 67 )
					n = 7;
				else
					n = 8;

				switch ( n )
				{
				case 6:
					{
						// The order wraps after index 8, so a current order of 8 gives 9, which
						// becomes 0.
						int battingorder = Match.Instance.gameMgr.attackTeam.curBattingOrder + 1;
						if ( 8 < battingorder )	battingorder = 0;

						Match.Player next = Match.Instance.gameMgr.attackTeam.batters[battingorder];
						if ( null != next )
						{
							// A next batter without attack AI cannot react, so the detail falls
							// back to solo 1. If the batters slot is null, n stays 6 and no
							// reactor is set.
							if ( null == next.aiAttack )
							{
								this.situationPlayer = null;
								n = 1;
							}
							else
							{
								this.situationPlayer = next;

								// situationPlayer must be assigned before SetReactPlayer, which
								// moves whoever it holds. The next batter then gets situation type
								// 10, detail 1 and the situation trigger.
								SetReactPlayer();
								next.SetActive(true);

								next.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), 10);
								next.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), 1);
								next.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);
							}
						}
					}
					break;
				default:
					{	// 먼저간 놈들이 있나?
						// The search runs 1B, then 2B, then 3B, so the runner on the lowest
						// occupied base reacts.
						PlayerAIAttack runner = null;
						runner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
						if ( null == runner )
						{
							runner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
							if ( null == runner )
							{
								runner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
							}
						}

						if ( null != runner )
						{
							this.situationPlayer = runner.m_Player;

							SetReactPlayer();
							runner.m_Player.SetActive(true);
							// Detail 7 maps to runner detail 2 and detail 8 to runner detail 3;
							// the batter keeps 7 or 8. If no runner is found, there is no reactor.
							GameGlobal.Inst.playerMgr.runnerMgr.SetSituation(runner.m_Player.playerRole, 10, n == 7 ? 2 : 3);
						}						
					}
					break;
				}
			}
			this.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), n);
		}

		public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			if( null == this.m_Player )
				return;

			// Only the reactor chosen on entry is hidden; the batter stays active while his attack
			// situation is reset to 0.
			if ( null != this.situationPlayer )
			{
				this.situationPlayer.SetActive(false);
			}
		
			GameGlobal.Inst.playerMgr.SetAtkSituation(this.m_Player.playerRole , 0);
		}

		private void SetReactPlayer()
		{
			// Returns when there is no reactor or it has no playerObject, because the rotation
			// below needs that object.
			if ( null == this.situationPlayer || ( null != this.situationPlayer && null == this.situationPlayer.playerObject ) )
				return;

			this.situationPlayer.playerObject.transform.rotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
			UnityEngine.Vector3 v = Utility.GetBasePos(4);
			this.situationPlayer.SetPosition(v, false);
		}
	}
