/*
 * Picks the throw animation for a fielder and tests throw conditions during a defensive play.
 * Decide_Throw_Motion_New combines the distance from the thrower's foot position to the target
 * base, the direction of that base relative to the thrower, and the kind of catch just made, and
 * returns a throw-motion enum value as an int. It calls Calc_SlowEasyThrow to see whether a slow
 * toss to first still beats the batter-runner. Calc_TightThrow separately reports whether a live
 * runner is heading to or returning to a base. The class keeps no state and reads the game through
 * the DefenseAI's manager and Instance.
 */
using System;
using UnityEngine;

namespace Match
{
	public static class ThrowCalculator
	{
		/// <summary>
		/// Returns true only when a relaxed throw to first can still retire the batter-runner.
		/// Every guard below returns false on failure, so any single failed check rules the easy
		/// throw out.
		/// </summary>
		public static bool Calc_SlowEasyThrow(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase, float fThrowDelay)
		{
			if (throwAI == null || throwAI.m_Manager == null)
			{
				return false;
			}
			if (throwAI.m_Manager.SIMULATION_TIME_BASE)
			{
				return false;
			}
			if (TargetBase != DEFENSE_ACTION_BASE.Base1)
			{
				return false;
			}
			// The thrower must stand at least Toss_Dist_New from first base; nearer fielders use
			// the toss motions instead.
			float num = Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(BaseType.Base_1));
			if (num < DefenseConst_No_TBL.Toss_Dist_New)
			{
				return false;
			}
			// Continues only when no runner is alive or there are already two outs, so the
			// batter-runner is the only play that matters.
			if (throwAI.m_Manager.gameMgr.playerMgr.GetAliveRunnerCount() > 0 && throwAI.m_Manager.gameInfo.outCount < 2)
			{
				return false;
			}
			PlayerAIAttack runner = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
			// The batter must be the runner whose next base is first, still running there and not
			// out.
			if (runner.m_Player.playerRole != Instance.gameMgr.playerMgr.runnerMgr.GetRunnerAheadToBase(1))
			{
				return false;
			}
			if (runner.m_Player.runState != E_RUN_STATE.RunTo1B)
			{
				return false;
			}
			if (runner.isOut)
			{
				return false;
			}
			// Only the pitcher, first baseman and second baseman may make the easy throw.
			if (throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_P && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_1B && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_2B)
			{
				return false;
			}
			// The caller passes the throw time as an absolute time; subtracting the current time
			// turns it into the delay still to wait, which is negative if that time has passed.
			fThrowDelay -= throwAI.m_Manager.CurTime;
			// A runner whose remaining time is already used up but who is still more than 20 units
			// from the base is treated as beaten by any throw.
			if (runner.RemainTime <= 0f && Vector3.Distance(runner.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)TargetBase)) > 20f)
			{
				return true;
			}
			// Requires the runner's remaining time to cover motion delay, ball travel, wait and
			// margin. For example, with 0.5 + 0.8 + 0.2 + 0.3 = 1.8, a runner with 1.5 left gives
			// false and one with 2.0 gives true.
			if (runner.RemainTime < DefenseConst_No_TBL.Easy_Throw_Motion_Delay + DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time + fThrowDelay + DefenseConst_No_TBL.Easy_Throw_Time_Margin)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when a runner who is not out is moving toward, or back to, the target base,
		/// so the throw there has a live play.
		/// </summary>
		public static bool Calc_TightThrow(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase)
		{
			if (throwAI == null || throwAI.m_Manager == null)
			{
				return false;
			}
			PlayerAIAttack playerAIAttack = null;
			switch (TargetBase)
			{
			case DEFENSE_ACTION_BASE.Base1:
			case DEFENSE_ACTION_BASE.Base2:
			case DEFENSE_ACTION_BASE.Base3:
				// For first to third base the enum's integer value is used as the base number to
				// find the runner heading there; home uses base 4 instead.
				playerAIAttack = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(Instance.gameMgr.playerMgr.runnerMgr.GetRunnerAheadToBase((int)TargetBase));
				break;
			case DEFENSE_ACTION_BASE.BaseH:
				playerAIAttack = Instance.gameMgr.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
				break;
			}
			// Any other target value leaves no runner and yields false.
			if (playerAIAttack == null)
			{
				return false;
			}
			if (playerAIAttack.m_Player.runState != E_RUN_STATE.RunTo1B && playerAIAttack.m_Player.runState != E_RUN_STATE.Return1B && playerAIAttack.m_Player.runState != E_RUN_STATE.RunTo2B && playerAIAttack.m_Player.runState != E_RUN_STATE.Return2B && playerAIAttack.m_Player.runState != E_RUN_STATE.RunTo3B && playerAIAttack.m_Player.runState != E_RUN_STATE.Return3B && playerAIAttack.m_Player.runState != E_RUN_STATE.RunToH)
			{
				return false;
			}
			if (playerAIAttack.isOut)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Chooses the throw motion in ordered stages where later stages mostly fill in only when
		/// nothing is chosen yet: diving jump throws, short tosses, base-step throws, double-step
		/// turns, then distance bands. Returns 0 without a thrower or manager.
		/// </summary>
		public static int Decide_Throw_Motion_New(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase, Vector3 vBasePos, float fThrowDealy)
		{
			if (throwAI == null || throwAI.m_Manager == null)
			{
				return 0;
			}
			// A catcher taking a throw from the pitcher gets fixed motion 203 and skips every
			// other rule.
			if (throwAI.m_Manager.CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
			{
				if (throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
				{
					return 203;
				}
			}
			E_DEF_THROW_TYPE_NEW e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.None;
			Vector3 footStepPos_YZero = throwAI.m_Player.GetFootStepPos_YZero();
			float num = Vector3.Distance(vBasePos, footStepPos_YZero);
			BALL_CATCH_DIRECTION ball_CATCH_DIRECTION = throwAI.Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(vBasePos - footStepPos_YZero);
			E_DEF_CATCH_TYPE_NEW e_DEF_CATCH_TYPE_NEW = E_DEF_CATCH_TYPE_NEW.none;
			// The catch type is read only while a catch motion plays; otherwise it stays none,
			// which later forces the plain toss.
			if (throwAI.GetValueDelegate(DefenseValueType.OnCatchMotion))
			{
				e_DEF_CATCH_TYPE_NEW = (E_DEF_CATCH_TYPE_NEW)throwAI.CatchType;
			}
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			switch (e_DEF_CATCH_TYPE_NEW)
			{
			case E_DEF_CATCH_TYPE_NEW.STEP1:
			case E_DEF_CATCH_TYPE_NEW.STEP2:
			case E_DEF_CATCH_TYPE_NEW.STEP3:
			case E_DEF_CATCH_TYPE_NEW.STEP4:
			case E_DEF_CATCH_TYPE_NEW.STEP5:
			case E_DEF_CATCH_TYPE_NEW.STEP6:
			case E_DEF_CATCH_TYPE_NEW.STEP7:
			case E_DEF_CATCH_TYPE_NEW.STEP8:
				break;
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
			case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
				flag2 = true;
				break;
			case E_DEF_CATCH_TYPE_NEW.DIVING1:
			case E_DEF_CATCH_TYPE_NEW.DIVING2:
			case E_DEF_CATCH_TYPE_NEW.DIVING3:
				flag3 = true;
				break;
			}
			// The base-step flag is set only when the previous action was running to a base and
			// stepping on it, and that step motion is playing.
			if (throwAI.BeforeAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP)
			{
				if (throwAI.GetValueDelegate(DefenseValueType.OnBaseStepMotion))
				{
					flag = true;
				}
			}
			if (flag3 && throwAI.IsInFielder)
			{
				switch (ball_CATCH_DIRECTION)
				{
				case BALL_CATCH_DIRECTION.Front:
				case BALL_CATCH_DIRECTION.Front_ForeHand:
				case BALL_CATCH_DIRECTION.Front_BackHand:
					if (num >= 6f && num < 16f)
					{
						// Random.Range with floats includes both ends, so values up to 1 pick the
						// second jump throw and the rest the first, about an even split.
						e_DEF_THROW_TYPE_NEW = ((UnityEngine.Random.Range(0f, 2f) <= 1f) ? E_DEF_THROW_TYPE_NEW.THROW_BASEJUMP2 : E_DEF_THROW_TYPE_NEW.THROW_BASEJUMP1);
					}
					break;
				}
			}
			if (e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.None)
			{
				// Infielders within 2 to 10 units toss; the hand side of the base picks the toss,
				// a double-step catch swaps it, and no catch motion overrides both with the plain
				// toss.
				if (num >= 2f && num < 10f && throwAI.IsInFielder)
				{
					switch (ball_CATCH_DIRECTION)
					{
					case BALL_CATCH_DIRECTION.BackHand:
					case BALL_CATCH_DIRECTION.Front_BackHand:
					case BALL_CATCH_DIRECTION.Back_BackHand:
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS2;
						if (flag2)
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS5;
						}
						if (e_DEF_CATCH_TYPE_NEW == E_DEF_CATCH_TYPE_NEW.none)
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
						}
						break;
					case BALL_CATCH_DIRECTION.ForeHand:
					case BALL_CATCH_DIRECTION.Front_ForeHand:
					case BALL_CATCH_DIRECTION.Back_ForeHand:
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS6;
						if (flag2)
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS4;
						}
						if (e_DEF_CATCH_TYPE_NEW == E_DEF_CATCH_TYPE_NEW.none)
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
						}
						break;
					case BALL_CATCH_DIRECTION.Front:
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
						break;
					}
				}
				// Anything still closer than 10 units falls back to TOSS10, so short distances
				// always get a motion in this stage.
				if (e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.None && num < 10f)
				{
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TOSS10;
				}
			}
			// This check does not test for None, so a base-step throw at 26 to 31 units replaces
			// any motion chosen above.
			if (flag && num >= 26f && num < 31f && throwAI.IsInFielder)
			{
				switch (ball_CATCH_DIRECTION)
				{
				case BALL_CATCH_DIRECTION.Front:
				case BALL_CATCH_DIRECTION.BackHand:
				case BALL_CATCH_DIRECTION.Front_BackHand:
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_BASEJUMP1;
					break;
				default:
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP3;
					break;
				}
			}
			// Double-step catches by fielders other than catcher and pitcher turn or sidestep
			// before throwing.
			if (flag2 && throwAI.IsInFielder && e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.None && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_C && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_P)
			{
				switch (ball_CATCH_DIRECTION)
				{
				case BALL_CATCH_DIRECTION.BackHand:
				case BALL_CATCH_DIRECTION.Back_BackHand:
					if (num >= 6f && num < 26f && throwAI.IsInFielder)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TURN1;
					}
					break;
				case BALL_CATCH_DIRECTION.Front_BackHand:
					if (num >= 6f && num < 26f && throwAI.IsInFielder)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_SIDESTEP1;
					}
					break;
				case BALL_CATCH_DIRECTION.Back:
				case BALL_CATCH_DIRECTION.Back_ForeHand:
					if (num >= 26f && num < 41f && throwAI.IsInFielder)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TURN4;
					}
					break;
				}
			}
			if (e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.None)
			{
				// A possible easy throw takes priority over every distance band.
				if (Calc_SlowEasyThrow(throwAI, TargetBase, fThrowDealy))
				{
					float num2 = UnityEngine.Random.Range(0f, 2f);
					if (num2 > 1f)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_EASY1;
					}
					else
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_EASY2;
					}
				}
				else if (num >= 6f && num < 16f)
				{
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_NORMAL1;
				}
				else if (num >= 16f && num < 21f)
				{
					float num2 = UnityEngine.Random.Range(0f, 2f);
					if (num2 > 1f)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP1;
					}
					else
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP2;
					}
				}
				else if (num >= 21f && num < 26f)
				{
					float num2 = UnityEngine.Random.Range(0f, 2f);
					if (num2 > 1f)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_SWINGSTEP1;
					}
					else
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_SWINGSTEP2;
					}
				}
				else if (num >= 26f && num < 31f)
				{
					if (throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_2B || throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_SS)
					{
						float num2 = UnityEngine.Random.Range(0f, 2f);
						if (num2 > 1f)
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_SPINSTEP1;
						}
						else
						{
							e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_SPINSTEP2;
						}
					}
					else
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP3;
					}
				}
				else if (num >= 31f && num < 41f)
				{
					float num2 = UnityEngine.Random.Range(0f, 2f);
					if (num2 > 1f)
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TURN4;
					}
					else
					{
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_TURN1;
					}
				}
				else if (num >= 41f && num < 61f)
				{
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP5;
				}
				// Distances of 61 or more always get the double-step throw.
				if (num >= 61f)
				{
					e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_DOUBLESTEP1;
				}
				// When the base lies behind the thrower, these short-step motions become ONESTEP2;
				// for example a back-facing throw at 18 units goes from HALFSTEP1 or HALFSTEP2 to
				// ONESTEP2.
				if (e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP1 || e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP2 || e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.THROW_NORMAL1 || e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.THROW_ONESTEP1)
				{
					switch (ball_CATCH_DIRECTION)
					{
					case BALL_CATCH_DIRECTION.Back:
					case BALL_CATCH_DIRECTION.BackHand:
					case BALL_CATCH_DIRECTION.Back_BackHand:
					case BALL_CATCH_DIRECTION.Back_ForeHand:
						e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP2;
						break;
					}
				}
			}
			// Anything still unchosen defaults to ONESTEP2, so the method returns a real motion
			// here.
			if (e_DEF_THROW_TYPE_NEW == E_DEF_THROW_TYPE_NEW.None)
			{
				e_DEF_THROW_TYPE_NEW = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP2;
			}
			return (int)e_DEF_THROW_TYPE_NEW;
		}
	}
}
