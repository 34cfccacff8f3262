/*
 * Makes the computer-controlled decisions in a baseball match: whether and when an AI batter
 * swings, whether it bunts and in which direction, how well and where an AI pitcher throws, runner
 * holds, leads and steals, hit angle and power, and which substitutes to bring in. The class keeps
 * no state of its own; each call reads the live match through gameMgr, gameInfo and playerMgr, and
 * takes tuning numbers from GlobalConstTBL, GameConfigTBL, GameRuleTBL and the AI condition
 * tables. CalcPitching writes the release grade, position, pitch id, movement and speed into
 * gameInfo, and CalcAIContactMiss and CalcHitPower read those values back, so a pitch must be
 * computed before they run. Most decisions multiply or add table factors and end in a random
 * percentage roll, so the same situation can give different results. The substitution checks
 * return a roster index, or -1 when nothing changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

/// <summary>
/// Derives from nothing and holds no fields; the three handle properties below are evaluated on
/// every access, so they follow whatever Match.Instance holds at the moment of the call.
/// </summary>
public class AIPlayerFunction {
	
	//! 참조 객체 핸들들
	public GameManager gameMgr { get{ return Match.Instance.gameMgr; } }
	
	/// <summary>
	/// Chains through gameMgr, which itself goes through Match.Instance, so a null match or manager
	/// at call time raises NullReferenceException here rather than at construction.
	/// </summary>
	public GameInfo gameInfo { get{ return gameMgr.gameInfo; } }

	public PlayerManager playerMgr { get{ return gameMgr.playerMgr; } }
	
	//! AI 배팅
	//! fRange : 치기 판정의 범위 (0.0 ~ 1.0)
	private float BatterAI_GetHitTiming(float fRange)
	{
		// The zone bounds come from config, and the window is centred on their midpoint with a
		// half-width of a fraction of the zone. Example: bounds 0.4 and 0.8 with fRange 0.5 give a
		// half-width of 0.4*0.5/2 = 0.1 around 0.6, so the timing is drawn from 0.5 to 0.7. fRange
		// 1 spans the whole zone, and fRange 0 gives exactly the midpoint.
		float fMinZone = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
		float fMaxZone = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);

		//! 스트라이크 존 범위
		float fZoneDist = (fMaxZone - fMinZone) * fRange / 2f;
		//! fRange와 상관없이 스트라이크 존 비율의 중앙값(임계점)을 기준으로 실제 치기 판정의 범위
		float fZoneMiddle = (fMaxZone + fMinZone) / 2f;
		
		//! fZoneMiddle을 기준으로 fZoneDist만큼 떨어진 누적확률을 추려준다
		return Random.Range(fZoneMiddle - fZoneDist, fZoneMiddle + fZoneDist);
	}

	//! AI가 선택한 타이밍에 따른 타격 타이밍 계산
	public float CalcAIHitTimming(PitchRelease pitchRelease) {

		// Stays 1 for any release value outside the four handled cases (for example
		// PitchRelease.Max), which makes the timing window cover the full configured zone.
		float fRange = 1f;

		// Each release grade maps to its own Hit_Timming constant, which sets how wide the random
		// timing window in BatterAI_GetHitTiming is.
		switch (pitchRelease) {
		case PitchRelease.Fail:		fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_FAIL);	break;
		case PitchRelease.Normal:	fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_NORMAL);	break;
		case PitchRelease.Power:	fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_POWER);	break;
		case PitchRelease.Best:		fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_BEST);	break;
		}
		
		// The returned value is a random point inside the window. It does not depend on the pitch
		// position, only on the release grade and the config zone bounds.
		return BatterAI_GetHitTiming(fRange);
	}
	
	//! AI 타입권 분류
	private AIHitCalc CalcAISwingCase (PitchRelease pitchRelease, Vector2 zeroPos, float battingEye) {

		// Models what the batter perceives: the true position is shifted by a random point inside
		// a unit circle. The circle's radius comes from Utility.CalcStatus, using the focus
		// constant for this release grade, the constant of the next higher grade, and battingEye.
		Vector2 vTargetPos = zeroPos;
		
		switch (pitchRelease) {
		case PitchRelease.Fail:		vTargetPos += Random.insideUnitCircle*Utility.CalcStatus(GlobalConstType.Hit_Focus_FAIL, GlobalConstType.Hit_Focus_NORMAL, battingEye);	break;
		case PitchRelease.Normal:	vTargetPos += Random.insideUnitCircle*Utility.CalcStatus(GlobalConstType.Hit_Focus_NORMAL, GlobalConstType.Hit_Focus_POWER, battingEye);		break;
		case PitchRelease.Power:	vTargetPos += Random.insideUnitCircle*Utility.CalcStatus(GlobalConstType.Hit_Focus_POWER, GlobalConstType.Hit_Focus_BEST, battingEye);		break;
		case PitchRelease.Best:		vTargetPos += Random.insideUnitCircle*Utility.CalcStatus(GlobalConstType.Hit_Focus_BEST, GlobalConstType.Hit_Focus_MAX, battingEye);		break;
		}
		
		// bCaseBall tests the perceived (shifted) position and bCaseStrike tests the true
		// position. Their four combinations give Case1 (in, seen in), Case2 (in, seen out), Case3
		// (out, seen in) and Case4 (out, seen out).
		bool bCaseBall = Utility.CheckStrikeZone(vTargetPos);
		bool	bCaseStrike  = Utility.CheckStrikeZone(zeroPos);
		
		// The four branches below cover every combination of the two flags, so this default is
		// always replaced.
		AIHitCalc result = AIHitCalc.Case4;
		
		if ( bCaseStrike && bCaseBall == true )	result = AIHitCalc.Case1;	//! ※ Check Zone IN, Result IN ( 스존 내에 볼이 있음, 실제 결과 스존 내에 위치 )
		else if( bCaseStrike && !bCaseBall)	result = AIHitCalc.Case2;	//! ※ Check Zone IN, Result OUT( 스존 내에 볼이 있음, 실제 결과 스존 밖에 위치 )
		else if(!bCaseStrike && bCaseBall == true	)	result = AIHitCalc.Case3;	//! ※ Check OUT, Result IN ( 스존 밖에 볼이 있음, 실제 결과 스존 내에 위치 )
		else if(!bCaseStrike && !bCaseBall	)	result = AIHitCalc.Case4;	//! ※ Check OUT, Result OUT( 스존 밖에 볼이 있음, 실제 결과 스존 밖에 위치 )
		
		// CalcAISwing uses the case both to pick the base swing factor and to decide which
		// pitching-factor table applies.
		return result;
	}
	
	//! bLeft - 타자 방향(True: 좌, False: 우) , fPitchRelease - 투구 타입
	public bool CalcAISwing (PitchRelease pitchRelease, Vector2 pitchPos, float battingEye, int ballCount, int strikeCount, bool bLeft)
	{
		
		// Every factor starts at 1, so any factor that no branch sets leaves the product
		// unchanged. For example, ball counts not listed in the count block (such as 1-1) keep
		// fCountValue at 1, and strike cases skip the distance factor.
		float fCaseValue = 1f;
		float fBallDist = 1f;
		float fCountValue = 1f;
		float fPitchingValue = 1f;
		float fBallPitchingValue = 1f;
		float fLocationValue = 1f;
		
		//! 1. 스윙 또는 헛스윙 판단 
		AIHitCalc hitCalc = CalcAISwingCase(pitchRelease, pitchPos , battingEye);
		
		//! 1-1. Case 1,2,3,4 별로 판단
		switch (hitCalc) {
		// Strike cases (1 and 2) scale the case constant with the STRIKE_SWING_EYE pair, and ball
		// cases (3 and 4) with the BALL_SWING_EYE pair, so the batting eye acts differently on
		// true strikes than on true balls.
		case AIHitCalc.Case1: fCaseValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE1)*Utility.CalcStatus(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX, GlobalConstType.Swing_STRIKE_SWING_EYE_MIN, battingEye);	break;
		case AIHitCalc.Case2: fCaseValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE2)*Utility.CalcStatus(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX, GlobalConstType.Swing_STRIKE_SWING_EYE_MIN, battingEye);	break;
		case AIHitCalc.Case3: fCaseValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE3)*Utility.CalcStatus(GlobalConstType.Swing_BALL_SWING_EYE_MAX, GlobalConstType.Swing_BALL_SWING_EYE_MIN, battingEye);	break;
		case AIHitCalc.Case4: fCaseValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE4)*Utility.CalcStatus(GlobalConstType.Swing_BALL_SWING_EYE_MAX, GlobalConstType.Swing_BALL_SWING_EYE_MIN, battingEye);	break;
		}
		
		//! BallDis 볼 거리별 적용
		if (hitCalc == AIHitCalc.Case3 || hitCalc == AIHitCalc.Case4) {
			
			// Per axis, this is the distance from the zone centre minus half the zone size:
			// positive means outside on that axis. Max keeps the larger overshoot. Example: a
			// half-width of 0.25 and |x| offset 0.4 give 0.15; a y inside the zone is negative, so
			// fBallExt is 0.15.
			float fBallW_Ext = Mathf.Abs(pitchPos.x - Utility.strikeZoneCenter.x) - Utility.strikeZoneSize.width * 0.5f;
			float fBallH_Ext = Mathf.Abs(pitchPos.y - Utility.strikeZoneCenter.y) - Utility.strikeZoneSize.height * 0.5f;
			float fBallExt = Mathf.Max(fBallW_Ext, fBallH_Ext);
			
			// The bands are tested in ascending order and the first threshold above the distance
			// wins, and anything at or beyond StrikeZoneDistance4 takes AREA5. This relies on the
			// four config distances being increasing.
			if (fBallExt < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance1))
				fBallDist = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA1);
			else if (fBallExt < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance2))
				fBallDist = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA2);
			else if (fBallExt < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance3))
				fBallDist = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA3);
			else if (fBallExt < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance4))
				fBallDist = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA4);
			else
				fBallDist = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA5);
		}
		
		//! 2. Count 별 치기판정 보정
		if (ballCount == 0 && strikeCount == 0)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_0B0S);
		else if (ballCount == 0 && strikeCount == 2)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_0B2S);
		else if (ballCount == 3 && strikeCount == 1)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_3B1S);
		else if (ballCount == 3 && strikeCount == 2)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_3B2S);
		else if (ballCount == 2 && strikeCount == 0)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_2B0S);
		else if (ballCount == 3 && strikeCount == 0)
			fCountValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_3B0S);
		
		
		//! 3. 투구 판단에서 투구타입에 따른 치기 판정
		//! Case1, Case3에 따른 치기판정 비율
		if (hitCalc == AIHitCalc.Case1 || hitCalc == AIHitCalc.Case3) {
			// Cases 1 and 3 (perceived inside) set fPitchingValue, and cases 2 and 4 set
			// fBallPitchingValue from the _BALL constants. Only one of the two is set per call;
			// the other stays 1 in the product.
			switch (pitchRelease) {
			case PitchRelease.Fail:		fPitchingValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_FAIL);	break;
			case PitchRelease.Normal:	fPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_NORMAL);	break;
			case PitchRelease.Power:	fPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_POWER);	break;
			case PitchRelease.Best:		fPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_BEST);	break;
			}
		} 
		//! Case2, Case4에 따른 치기판정 비율
		else {
			switch( pitchRelease )
			{
			case PitchRelease.Fail:		fBallPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_FAIL_BALL);	break;
			case PitchRelease.Normal:	fBallPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_NORMAL_BALL);	break;
			case PitchRelease.Power:	fBallPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_POWER_BALL);	break;
			case PitchRelease.Best:	fBallPitchingValue =GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_BEST_BALL);	break;
			}
		}
		
		//! 4. 코스에 따른 판정
		PitchCourse pitchCourse = Utility.GetPitchCourse(pitchPos);
		// Off-centre courses are mirrored by batter side. For a right-side batter (bLeft false),
		// LeftUp uses the HIGH_RIGHT constant, and for a left-side batter it uses HIGH_LEFT. The
		// centre column (Up, Center, Down) uses the same CENTER_H, CENTER_C or CENTER_L constant
		// for both sides.
		switch (pitchCourse) {
		case PitchCourse.LeftUp:	fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_HIGH_RIGHT : GlobalConstType.Swing_LOCATION_OUTSIDE_HIGH_LEFT);		break;
		case PitchCourse.Up:		fLocationValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_H);				break;
		case PitchCourse.RightUp:	fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_HIGH_LEFT : GlobalConstType.Swing_LOCATION_OUTSIDE_HIGH_RIGHT);		break;
		case PitchCourse.Left:		fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_RIGHT : GlobalConstType.Swing_LOCATION_OUTSIDE_LEFT);			break;
		case PitchCourse.Center:	fLocationValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_C);			break;
		case PitchCourse.Right:		fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_LEFT : GlobalConstType.Swing_LOCATION_OUTSIDE_RIGHT);			break;
		case PitchCourse.LeftDown:	fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_LOW_RIGHT : GlobalConstType.Swing_LOCATION_OUTSIDE_LOW_LEFT);		break;
		case PitchCourse.Down:		fLocationValue = GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_L);				break;
		case PitchCourse.RightDown:	fLocationValue = GlobalConstTBL.GetValue(bLeft == false ? GlobalConstType.Swing_LOCATION_OUTSIDE_LOW_LEFT : GlobalConstType.Swing_LOCATION_OUTSIDE_LOW_RIGHT);		break;
		}
		
		//! 5. 위에서 구한 부분들을 곱해서 최종 스윙 판정 %로 만들고
		float fResult = fCaseValue * fBallDist * fCountValue * 
			fPitchingValue * fBallPitchingValue * fLocationValue;
		
		//! 6. CheckRandomPer100로 스윙 여부 반환
		bool bResult = Utility.CheckRandomPer100(fResult*100f);

		// When gameForce is active the swing is forced, and the random result computed just above
		// is discarded.
		if( Instance.gameMgr.gameForce.isActive ) return true;

		// Otherwise the product of the six factors, scaled by 100, decided the roll. Example: 0.8
		// * 1 * 1.2 * 0.9 * 1 * 1 = 0.864 gives CheckRandomPer100(86.4).
		return bResult;
	}
	
	//! 컨텍트 시 AI의 컨택트 미스체크
	public bool CalcAIContactMiss(Player pitcher)
	{
		// A pitch id of 0 or less means there is no current pitch, and it is reported as no miss.
		if (gameInfo.pitchID <= 0) return false;
		
		// A pitcher without stats for the current pitch id also reports no miss instead of
		// failing.
		PlayerPitchStat pitchStat = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
		if (pitchStat == null) return false;
		
		// The miss chance is the sum of four contributions, one each from the pitch's speed,
		// power, control and movement. Each comes from its own MAX/MIN constant pair through
		// Utility.CalcStatus with the shared default stat and maxStatusLimit.
		float fResult = Utility.CalcStatus(GlobalConstType.MissSwing_SPD_MAX, GlobalConstType.MissSwing_SPD_MIN, pitchStat.speed, GlobalConstTBL.GetValue(GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		fResult += Utility.CalcStatus(GlobalConstType.MissSwing_POW_MAX, GlobalConstType.MissSwing_POW_MIN, pitchStat.power, GlobalConstTBL.GetValue(GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		fResult += Utility.CalcStatus(GlobalConstType.MissSwing_CON_MAX, GlobalConstType.MissSwing_CON_MIN, pitchStat.control, GlobalConstTBL.GetValue(GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		fResult += Utility.CalcStatus(GlobalConstType.MissSwing_MOV_MAX, GlobalConstType.MissSwing_MOV_MIN, pitchStat.move, GlobalConstTBL.GetValue(GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		
		// The sum is then scaled by the AI control multiplier for the current release grade; any
		// other release value leaves it unscaled.
		switch (gameInfo.pitchRelease) {
		case PitchRelease.Fail:	fResult *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_FAIL);	break;
		case PitchRelease.Normal:	fResult *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_Normal);	break;
		case PitchRelease.Power:	fResult *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_Power);	break;
		case PitchRelease.Best:	fResult *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_Best);	break;
		}
		
		// Unlike CalcAISwing, the sum is passed without multiplying by 100, so the MissSwing
		// constants are expressed directly on the scale CheckRandomPer100 expects.
		if (Utility.CheckRandomPer100(fResult)) return true;
		
		return false;
	}

	//! TOTAL 강제 번트 상황 체크
	public bool CalcAIBuntPossible1()
	{
		//! 노도루
		if (playerMgr.IsEmptyRunner()) return false;

		//! 2스트라이크
		if (gameInfo.strikeCount >= 2) return false;

		//! 2아웃
		if (gameInfo.outCount >= 2) return false;

		//! 투수타석 (1~8)
		int nCurOrder = gameMgr.attackTeam.curBattingOrder;
		// Batting orders 2, 3 and 4 are never sent to a forced bunt, and orders 1 and 5 and above
		// pass this filter.
		if (1 < nCurOrder && nCurOrder < 5) return false;

		//! 7회이전
		if (gameInfo.inning <= 5) return false;

		//! 점수겟차이 3점이하
		int nScoreDist = gameInfo.homeScore - gameInfo.awayScore;
		// Only the size of the gap counts, not which team leads: gaps of 0, 1 or 2 pass, and 3 or
		// more stop the check.
		nScoreDist = Mathf.Abs(nScoreDist);
		if (nScoreDist >= 3) return false;

		//! 투수가 타자보다 능력이 낮을 경우에는 강제 번트 모드로 보내지 않음
		if (gameMgr.defenseTeam.pitcher.playerBase.overall < gameMgr.attackTeam.curBatter.playerBase.overall) return false;

		// Reached only when runners are on base, with fewer than two strikes and two outs, an
		// order outside 2 to 4, inning 6 or later, a gap under 3, and a pitcher overall not below
		// the current batter's overall.
		return true;
	}

	//! TOTAL 강제 번트 상황 체크
	public bool CalcAIBuntPossible2(Player pitcher, Player batter)
	{
		//! 투수,타자 능력치 비교시 타자가 월등히 높을 경우 강제번트 상황 아님
		bool bResult = false;

		//! 투수의 능력치가 딸릴 경우
		if (gameMgr.defenseTeam.pitcher.playerBase.overall - gameMgr.attackTeam.curBatter.playerBase.overall >= 20) bResult = true;

		//! 추가되는 기준 (투수/타자의 컨택과 파워가 평균적으로 낮을 때
		float fContact = batter.playerStatus.GetStatus(pitcher.isLeftHand ? PlayerStatusType.B_ContactL : PlayerStatusType.B_ContactR);
		// Power is read without a left/right split, while contact is picked by the pitcher's
		// throwing hand.
		float fPower = batter.playerStatus.GetStatus(PlayerStatusType.B_Power);

		// Example with maxStatusLimit 100: contact 50 and power 60 average to 55, which is at or
		// below 60 and sets the result. The same average passes the 80 limit used in the
		// late-inning check.
		float fResult = (fContact + fPower) * 0.5f;
		if (fResult <= Singleton<GameGlobal>.Inst.maxStatusLimit * 0.6f) bResult = true;

		//! 점수획득 성공중 타자 고전중일 때 번트시도
		if (fResult <= Singleton<GameGlobal>.Inst.maxStatusLimit * 0.8f && gameInfo.inning >= 6) {
			// Applies only from inning 6 on, when the average is at or below 80% of the max. It
			// then also requires a score gap of at most 1 and at least one runner.
			int nScoreDist = gameInfo.homeScore - gameInfo.awayScore;
			nScoreDist = Mathf.Abs(nScoreDist);
			if (nScoreDist <= 1 && playerMgr.GetRunnerCount() >= 1)
				bResult = true;			
		}

		// The three conditions are independent and any one of them sets true; nothing resets the
		// flag to false. The overall comparison reads gameMgr's current pitcher and batter, while
		// the stat checks use the passed players.
		return bResult;
	}

	//! TOTAL AI 번트 연출 체크 (메뉴얼 밸런스로 체크)
	public bool CalcActiveBunt(Player pitcher, Player batter)
	{
		//! 타자의 컨택, 파워, 스피드를 체크
		float fContact = batter.playerStatus.GetStatus(pitcher.isLeftHand ? PlayerStatusType.B_ContactL : PlayerStatusType.B_ContactR);
		// Power and speed come from playerBase.GetStat, while contact comes from
		// playerStatus.GetStatus, so they may be on different bases.
		float fPower = batter.playerBase.GetStat(PlayerAddStat.B_Power);
		float fSpeed = batter.playerBase.GetStat(PlayerAddStat.B_Speed);

		// Rows are scanned in table order. Each row acts as a filter plus a try-chance range.
		List<AIBuntConditionData> arrData = AIBuntConditionTBL.GetData();
		//! 점수상황
		int nScoreDist = (gameMgr.attackTeam != gameMgr.homeTeam) ? gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;
		// The first row that passes every filter decides the outcome by returning true or false,
		// so later rows are never tried once one matches.
		foreach (AIBuntConditionData data in arrData) {

			// A row's inning is the last inning it applies to, so rows with an inning below the
			// current one are skipped.
			if (data.inning < gameInfo.inning) continue;
			// The batter's contact must lie within the row's contactMin to contectMax range,
			// inclusive.
			if (data.contectMax < fContact) continue;
			if (fContact < data.contectMin) continue;
			// The batter must have no more power than the row allows and at least the row's speed.
			if (data.power < fPower) continue;
			if (fSpeed < data.speed) continue;

			int nCaseType = 0;	//! 볼카운트
			// For a non-zero gap, a positive (leading) gap gives case 1 and a negative (trailing)
			// gap gives case 2; a tie keeps 0.
			if (nScoreDist != 0) nCaseType = ( 0 >= nScoreDist) ? 2 : 1;	//! 리드 or 지고있음
			// IsEqualSituation matches the row's situation id against the case type and gap; rows
			// that fail it are skipped before any roll.
			if (!gameMgr.IsEqualSituation(data.situationID, nCaseType, nScoreDist)) continue;

			// The try chance is interpolated with one minus the contact ratio, so a ratio of 0
			// gives tryMax and 1 gives tryMin. Example: tryMin 10, tryMax 30 and ratio 0.25 give
			// Lerp(10, 30, 0.75) = 25.
			float fResult = Utility.Ratio(data.contectMin, data.contectMax, fContact);
			float fTryPer = Mathf.Lerp(data.tryMin, data.tryMax, 1f - fResult);

			if (Utility.CheckRandomPer100(fTryPer)) return true;
			
			return false;
		}

		// Also reached when the table is empty or no row passes the filters.
		return false;
	}

	//! AI 번트 방향 결정
	public BuntType CalcAIBuntLR()
	{
		//! Right 1, 2 루 주자가 모두 있을 때
		//! Left 그 외

		bool bRunner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null;
		// Whether 3B is occupied does not matter: only runners on both 1B and 2B give a Right
		// bunt.
		bool bRunner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null;
		if( bRunner1B && bRunner2B ) return BuntType.Right;
		return BuntType.Left;
	}
	
	//! AI의 투수 컨트롤에 의한 투구판정
	public PitchRelease CalcAIPitchRelease(float pitchControl, float releaseRate)
	{
		// The three chances are stacked as cumulative bands on a 0 to 100 roll, and their order
		// matters. Example: Best 20, Power 30 and Normal 40 make a roll of 15 Best, 45 Power, 85
		// Normal and 95 Fail. If the three add up to 100 or more, Fail cannot occur.
		float fBestProbability = Utility.CalcStatus(GlobalConstType.AIPitcherControl_MAX_BEST, GlobalConstType.AIPitcherControl_MIN_BEST, pitchControl);
		float fPowerProbability = Utility.CalcStatus(GlobalConstType.AIPitcherControl_MAX_POWER, GlobalConstType.AIPitcherControl_MIN_POWER, pitchControl);
		float fNormalProbability = Utility.CalcStatus(GlobalConstType.AIPitcherControl_MAX_NORMAL, GlobalConstType.AIPitcherControl_MIN_NORMAL, pitchControl);
		
		// releaseRate is expected in 0 to 1; CalcPitching draws it with Random.Range(0f, 1f).
		float fProbability = releaseRate * 100f;
		
		if (fProbability < fBestProbability)
			return PitchRelease.Best;
		
		if (fProbability < fBestProbability + fPowerProbability)
			return PitchRelease.Power;
		
		if (fProbability < fBestProbability + fPowerProbability + fNormalProbability)
			return PitchRelease.Normal;
		
		return PitchRelease.Fail;
	}
	//! AI의 투수 컨트롤에 의한 투구 오차 (구종, 투수)
	public float CalcAIPitcherControlWidth(int ballID, Player pitcher, PitchRelease pitchRelease)
	{
		// Control is read for the given ball id, and the pitch error width is derived from it.
		float fPitcherControl = pitcher.playerStatus.GetPitchStat(ballID, PlayerStatPitcherPitch.Control);
		
		//! 투수 능력치 따른 컨트롤 오차
		float fWidth = Utility.CalcStatus(0f, GameRuleTBL.GetData(GameRuleData.Normal_Control_Miss)*0.72f*0.1f, fPitcherControl);
		
		//! 파워 투구일경우 오차 증폭
		if (pitchRelease == PitchRelease.Power)
			fWidth *= GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss);
		
		// The width comes from Utility.CalcStatus between 0 and Normal_Control_Miss * 0.072 for
		// this control, and is multiplied by PowerPitching_Miss only for Power releases.
		return fWidth;
	}

	//! AI 타입팅 타입
	public AIPitchSideType CalcAIPitcherThrowSideType()
	{

		int nStrikeCount = gameInfo.strikeCount;
		int nBallCount = gameInfo.ballCount;

		// Max serves as a marker for no count-specific constant. Only 0-0, 0S2B, 0S3B, 1S3B, 2S0B
		// and 2S3B have their own entries.
		GlobalConstType eConst = GlobalConstType.Max;
		if (nStrikeCount == 0) {
			if		(nBallCount == 0) eConst = GlobalConstType.AIPitchingInside_First;
			else if (nBallCount == 2) eConst = GlobalConstType.AIPitchingInside_0S2B;
			else if (nBallCount == 3) eConst = GlobalConstType.AIPitchingInside_0S3B;
		}
		else if (nStrikeCount == 1) {
			     if (nBallCount == 3) eConst = GlobalConstType.AIPitchingInside_1S3B;
		}
		else if (nStrikeCount == 2) {
				 if (nBallCount == 0) eConst = GlobalConstType.AIPitchingInside_2S0B;
			else if (nBallCount == 3) eConst = GlobalConstType.AIPitchingInside_2S3B;
		}

		// Every other count, including 1-1 or any count with three strikes, falls back to
		// AIPitchingInside_def.
		if (eConst == GlobalConstType.Max) eConst = GlobalConstType.AIPitchingInside_def;
		// The chosen constant is the chance of throwing Inside; a failed roll means Outside.
		if (Utility.CheckRandomPer100(GlobalConstTBL.GetValue(eConst))) return AIPitchSideType.Inside;
		return AIPitchSideType.Outside;
	}
	
	//! AI의 투수 코너별 투구 좌표 계산
	//! selectedCourse 선택된 투구 코너, sideType 가로 코너별 안팎
	//! fControlWidth 투구 오차 편차
	public Vector3 CalcAIPitchingPositionByConner(PitchCourse selectedCourse, float fControlWidth, AIPitchSideType sideType)
	{
		
		//! 스트라이크존 사이즈로 각 코너별 분할
		float fZoneW = Utility.strikeZoneSize.width;	//! 스트라이크 가로 크기
		float fZoneH = Utility.strikeZoneSize.height;	//! 스트라이크 세로 크기
		float fZoneY = Utility.strikeZoneSize.yMin;		//! 스트라이크 윗쪽 좌표

		// Indexing this table with (int)selectedCourse assumes the enum's integer values 0 to 8
		// follow the same order as the rows here. Each entry gives the column (x) and the row (y),
		// with y 2 the Up row and 0 the Down row.
		Vector2[] cornerIdxs = { 
			new Vector2(0, 2), new Vector2(1, 2), new Vector2(2, 2),
			new Vector2(0, 1), new Vector2(1, 1), new Vector2(2, 1),
			new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0)
		};
		
		// The zone is split into a 3 by 3 grid. Example: width 0.6 and height 0.9 give cells of
		// 0.2 by 0.3. Right, entry (2, 1), then gives an offset of (0.4, 0.3) and maxima of (0.6,
		// 0.6).
		float fCornerW = fZoneW / 3f;
		float fCornerH = fZoneH / 3f;
		
		float fOffsetX = fCornerW * cornerIdxs[(int)selectedCourse].x;
		float fOffsetY = fCornerH * cornerIdxs[(int)selectedCourse].y;
		
		float fMaxX = fOffsetX + fCornerW;
		float fMaxY = fOffsetY + fCornerH;
		
		// Positions here are local to the grid, measured from its left and lower edge. They are
		// shifted into zone space only after the switch.
		Vector2 pitchPos = Vector2.zero;
		
		switch (selectedCourse) {
		// Corner courses pick one of two edges with a 50% roll. Either x lands within
		// fControlWidth of the cell's side edge (Inside on one side of it, Outside on the other),
		// with y anywhere in the row, or x spans the cell and y lands within fControlWidth of the
		// top edge.
		case PitchCourse.LeftUp:
			pitchPos = new Vector2(fOffsetX, fMaxY);
			
			if (Utility.CheckRandomPer100(50)) {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX - fControlWidth, fOffsetX);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fOffsetX + fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				}
			} else {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fMaxY + fControlWidth, fMaxY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fMaxY, fMaxY - fControlWidth);
				}
			}
			
			break;
		// Up has no side option: only the top edge is used, with Inside and Outside choosing
		// different vertical ranges.
		case PitchCourse.Up:
			pitchPos = new Vector2(fOffsetX, fMaxY);
			
			if (sideType == AIPitchSideType.Inside) {
				pitchPos.x = Random.Range(fOffsetX, fMaxX);
				pitchPos.y = Random.Range(fMaxY + fControlWidth, fMaxY);
			} else {
				pitchPos.x = Random.Range(fOffsetX, fMaxX);
				pitchPos.y = Random.Range(fOffsetY, fMaxY - fControlWidth);
			}	
			
			break;
		case PitchCourse.RightUp:
			pitchPos = new Vector2(fMaxX, fMaxY);
			
			if (Utility.CheckRandomPer100(50)) {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fMaxX, fMaxX + fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				} else {
					pitchPos.x = Random.Range(fMaxX, fMaxX - fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				}
			} else {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fMaxY + fControlWidth, fMaxY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fMaxY, fMaxY - fControlWidth);
				}
			} 
			
			break;
		// Left only varies x around the cell's left edge, with y anywhere in the middle row.
		case PitchCourse.Left:
			pitchPos = new Vector2(fOffsetX, fOffsetY);
			
			if (sideType == AIPitchSideType.Inside) {
				pitchPos.x = Random.Range(fOffsetX - fControlWidth, fOffsetX);
				pitchPos.y = Random.Range(fOffsetY, fMaxY);
			} else {
				pitchPos.x = Random.Range(fOffsetX, fOffsetX + fControlWidth);
				pitchPos.y = Random.Range(fOffsetY, fMaxY);
			}
			
			break;
		// Center ignores both fControlWidth and sideType and picks a uniform point inside the
		// middle cell.
		case PitchCourse.Center:
			pitchPos.x = Random.Range(fOffsetX, fMaxX);
			pitchPos.y = Random.Range(fOffsetY, fMaxY);
			
			break;
		// Right mirrors Left around the cell's right edge at fMaxX.
		case PitchCourse.Right:
			pitchPos = new Vector2(fMaxX, fOffsetY);
			
			if (sideType == AIPitchSideType.Inside) {
				pitchPos.x = Random.Range(fMaxX, fMaxX + fControlWidth);
				pitchPos.y = Random.Range(fOffsetY, fMaxY);
			} else {
				pitchPos.x = Random.Range(fMaxX, fMaxX - fControlWidth);
				pitchPos.y = Random.Range(fOffsetY, fMaxY);
			}
			
			break;
		// LeftDown, like LeftUp, splits between the side edge and the cell's bottom edge at
		// fOffsetY.
		case PitchCourse.LeftDown:
			pitchPos = new Vector2(fOffsetX, fOffsetY);
			
			if (Utility.CheckRandomPer100(50)) {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX - fControlWidth, fOffsetX);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fOffsetX + fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				}
			} else {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fOffsetY - fControlWidth, fOffsetY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fOffsetY, fOffsetY + fControlWidth);
				}
			}
			
			break;
		// Down only varies y around the bottom edge of the lower row.
		case PitchCourse.Down:
			pitchPos = new Vector2(fOffsetX, fOffsetY);
			
			if (sideType == AIPitchSideType.Inside) {
				pitchPos.x = Random.Range(fOffsetX, fMaxX);
				pitchPos.y = Random.Range(fOffsetY - fControlWidth, fOffsetY);
			} else {
				pitchPos.x = Random.Range(fOffsetX, fMaxX);
				pitchPos.y = Random.Range(fOffsetY, fOffsetY + fControlWidth);
			}
			
			break;
		// RightDown's side branch uses the right edge fMaxX, and its bottom branch uses the bottom
		// edge like Down.
		case PitchCourse.RightDown:
			pitchPos = new Vector2(fOffsetX, fOffsetY);
			
			if (Utility.CheckRandomPer100(50)) {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fMaxX, fMaxX + fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				} else {
					pitchPos.x = Random.Range(fMaxX, fMaxX - fControlWidth);
					pitchPos.y = Random.Range(fOffsetY, fMaxY);
				}
			} else {
				if (sideType == AIPitchSideType.Inside) {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fOffsetY - fControlWidth, fOffsetY);
				} else {
					pitchPos.x = Random.Range(fOffsetX, fMaxX);
					pitchPos.y = Random.Range(fOffsetY, fOffsetY + fControlWidth);
				}
			}
			
			break;
		}
		
		// The x shift puts the zone's horizontal centre at 0 (local 0.5 becomes 0.2 for a width of
		// 0.6), and y is offset by the zone's yMin. The z of -1 is fixed for every course.
		pitchPos.x -= fZoneW/2f;						//! 스트라이크존 중앙점 기준으로 offset 보정
		pitchPos.y += fZoneY;							//! 스트라이크존 윗쪽 기준으로 offset 보정
		
		return new Vector3(pitchPos.x, pitchPos.y, -1);
	}
	
	//! 투구 구속에 따른 도달 시간
	//! pitcher 투수, ballID 구종, speedRate 투구 이동 템포, bAI AI 여부
	public float CalcBallSpeed (Player pitcher, int ballID, float speedRate, bool bAI)
	{
		//! 1. 구종별 기본 구속을 받아옴
		BallData ballData = BallDataTBL.GetBallData(ballID, bAI);
		// Both stats are read with ballData.uID from the ball table entry, not directly with the
		// ballID argument.
		float fPitcherPitchSpeed = pitcher.playerStatus.GetPitchStat(ballData.uID, PlayerStatPitcherPitch.Speed);
		float fPitcherPitchCon = pitcher.playerStatus.GetPitchStat(ballData.uID, PlayerStatPitcherPitch.Control);
		
		//! 2. 투수의 구위를 비율로 환산
		float fSpeedRatio = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, fPitcherPitchSpeed);
		//! 2. 투수 구위비율에 따른 최대, 최소 구속 사이의 구속 값을 뽑아옴
		float fReachSpeed = Mathf.Lerp(ballData.minSpeed, ballData.maxSpeed, fSpeedRatio);
		
		//! 3. 차징시간에 따른 구위 감소치를 계산
		float fSubSpeed = fReachSpeed - GameRuleTBL.GetData(GameRuleData.Gauge_Charging_Speed)*1000f * (fPitcherPitchCon / Singleton<GameGlobal>.Inst.maxStatusLimit);
		
		//! 5. 투수의 공릴리즈 타이밍 비율을 보정
		float fSpeed = Mathf.Lerp(fSubSpeed, fReachSpeed, speedRate);
		
		//! 6. 해당 구인에 따른 피봇에서 투구인별 발사지점의 데리바에 따른 투구 발사 m/h를 구함
		float fThrowSpeed = fSpeed / ballData.throwViewThrowRatio;
		
		//! 7. 홈플에서 투구 발사 m/h에 대한 최대 도달 시간
		float fEndTime = GameConfigTBL.GetData(GameConfigType.ThrowDistance) / (fThrowSpeed / 3600f) ;	
		
		// Example: min/max speed 130 to 150 with a speed ratio of 0.5 give 140. A charging cut of
		// 10 leaves 130, and speedRate 0.5 gives 135. With throwViewThrowRatio 1, 135 per hour
		// divided by 3600 is 0.0375 per second, so a throw distance of 0.0375 takes 1 second.
		return fEndTime;
	}

	//! 투구 계산
	public void CalcPitching(Player pitcher, bool bAI = true)
	{
		//! 아웃일 경우 처리 종료
		if (gameInfo.pitchID <= 0) return;

		//! 1. 구속에 따른 투수 컨트롤로 투구 종료 판정 결과 (결과값 매거진 참조)
		if (bAI) {
			// Control for the chosen pitch; a value of exactly 0 is treated as the pitcher not
			// owning the pitch, so it is logged and graded Fail.
			float fPitchControl = pitcher.playerStatus.GetPitchStat(gameInfo.pitchID, PlayerStatPitcherPitch.Control);
			if (fPitchControl != 0) {

				// Stamina caps the random speed rate, so a tired or tense pitcher's top speed rate
				// is lower. CalcBallSpeed then lerps toward the slower charged speed.
				float fStaminaRate = pitcher.StaminaRate;

				//! 긴장확률에 따른 기력보정
				if (Utility.IsTense()) fStaminaRate -= Utility.CalcStatus(0f, GameRuleTBL.GetData(GameRuleData.Mental_Tension_Const) * 0.01f, pitcher.playerStatus.GetStatus(PlayerStatusType.P_Spirit));

				// Stored in gameInfo because CalcBallSpeed, CalcHitPower and StealAICheck read
				// ballSpeedRate later. It is only refreshed on the AI path.
				gameInfo.ballSpeedRate = Random.Range(0f, fStaminaRate);
				
				// The raw roll is kept in gameInfo.releaseRate alongside the grade it produced.
				gameInfo.releaseRate = Random.Range(0f, 1f);
				gameInfo.pitchRelease = CalcAIPitchRelease(fPitchControl, gameInfo.releaseRate);
			} else {
				Debug.LogErrorFormat("not exist pitch ID : {0}", gameInfo.pitchID);
				gameInfo.pitchRelease = PitchRelease.Fail;
			}
	
			//! 2. 투수 선호 코드에서 투구 코너 결정
			PitchCourse selectedCourse = pitcher.playerStatus.GetRandomPitchCourse();

			//! 상대(방)이 컴퓨터일 경우 모드에 따라 중앙투구 확률 추가
			if (!gameMgr.defenseTeam.isMyTeam) {
				// Only when the defending team is not the local player's team, a table chance
				// replaces the chosen course with Center.
				if (Utility.CheckRandomPer100(GlobalConstTBL.GetValue(GlobalConstType.CenterPitchingRatio))) {
					selectedCourse = PitchCourse.Center;
				}
			}
			
			//! 3. 투구 판정에 따른 컨트롤 오차 → Max
			float fControlWidth = CalcAIPitcherControlWidth(gameInfo.pitchID, pitcher, gameInfo.pitchRelease);
			
			//! 4. 투수 컨트롤에 따른 안쪽투구, 바깥쪽 투구
			AIPitchSideType sideType = AIPitchSideType.Inside;
			// Center skips the side logic and keeps the default Inside, which the Center placement
			// ignores anyway.
			if (selectedCourse != PitchCourse.Center) {
				// The count gives the first side, and then a control-based roll can flip it.
				// Inside can become Outside through the STRIKE pair, and Outside can become Inside
				// through the BALL pair.
				sideType = CalcAIPitcherThrowSideType();
				if (sideType == AIPitchSideType.Inside) {
					if (Utility.CheckRandomPer100(Utility.CalcStatus(GlobalConstType.AIPitchingInside_STRIKE_MAX, GlobalConstType.AIPitchingInside_STRIKE_MIN, fPitchControl))) {
						sideType = AIPitchSideType.Outside;
					}
				} else {
					if (Utility.CheckRandomPer100(Utility.CalcStatus(GlobalConstType.AIPitchingInside_BALL_MAX, GlobalConstType.AIPitchingInside_BALL_MIN, fPitchControl))) {
						sideType = AIPitchSideType.Inside;
					}
				}
			}
			
			//! 5. AI의 투수 코너별 투구 좌표 계산
			gameInfo.pitchPos = CalcAIPitchingPositionByConner(selectedCourse, fControlWidth, sideType);
		} else {
			
			//! 수동이일경우 낮은확률로 스트라이크 존밖을 향하는 일이 발생하는 이슈 수정 (스트라이크 확정구가 아닌)
			float fControlWidth = CalcAIPitcherControlWidth(gameInfo.pitchID, pitcher, gameInfo.pitchRelease);
			// A manual pitch lands at a random offset from the player's indicator, inside a circle
			// whose radius is the control width.
			Vector2 unitRandVec = Random.insideUnitCircle;
			
			//! 강제구, 간섭 이슈 체크
			if (gameInfo.pitchRelease == PitchRelease.Power && fControlWidth < GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss_Min) * 0.01f ) {
				// For a Power release whose width is below PowerPitching_Miss_Min * 0.01, the
				// offset is pushed to exactly that length in a random direction, so it misses by
				// at least the minimum.
				unitRandVec = unitRandVec.normalized * GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss_Min) * 0.01f;
			} else {
				unitRandVec *= fControlWidth;	
			}	
			
			// The indicator is moved to the landing point so that later reads of pitchIndicatorPos
			// see where the ball actually goes.
			gameInfo.pitchPos = gameInfo.pitchIndicatorPos + unitRandVec;
			gameInfo.pitchIndicatorPos = gameInfo.pitchPos;
		}

		//! 6. 투구 판단이 Fail일 경우 결과를 볼으로 돌림
		if (gameInfo.pitchRelease == PitchRelease.Fail) {			
			// A Fail pitch is moved to the zone centre and switched to the pitcher's first pitch,
			// on both the AI and the manual path.
			gameInfo.pitchPos = Utility.strikeZoneCenter;
			gameInfo.pitchID = pitcher.playerStatus.GetFirstPitchID();
		}
		
		//! 강제 속성 체크
		if( gameMgr.gameForce.isActive ) {
			// Forced settings are applied after the Fail handling, so a forced position or pitch
			// overrides the centre placement. A forced release of Max is turned into Best.
			if( gameMgr.gameForce.pitchForce.isForceRelease ) {
				gameInfo.pitchRelease = gameMgr.gameForce.pitchForce.pitchRelease;
				if( gameInfo.pitchRelease == PitchRelease.Max ) gameInfo.pitchRelease = PitchRelease.Best;
			}

			if( gameMgr.gameForce.pitchForce.isForcePitch ) {
				// If the forced pitch type is not one the pitcher owns (id 0 or less), the first
				// pitch is used instead, while the forced position is still applied.
				gameInfo.pitchID = pitcher.playerStatus.GetPitchID( gameMgr.gameForce.pitchForce.pitchType );
				if( gameInfo.pitchID <= 0 ) gameInfo.pitchID = pitcher.playerStatus.GetFirstPitchID();
				gameInfo.pitchPos = gameMgr.gameForce.pitchForce.pitchPosition;
				gameInfo.pitchIndicatorPos = gameMgr.gameForce.pitchForce.pitchPosition;
			}
		}

		//! 7. 투수의 공이동 정보를 구종별로 받아옴
		float fPitcherPitchMov = pitcher.playerStatus.GetPitchStat(gameInfo.pitchID, PlayerStatPitcherPitch.Movement);

		//! 공이동 비율을 계산
		float fResult = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, fPitcherPitchMov);

		// Movement is stored as a ratio between the global min and max stat limits, and speed is
		// computed last from the final pitch id and speed rate.
		gameInfo.ballMovement = fResult;
		//! 8. 투구 속도의 계산
		gameInfo.ballSpeed = CalcBallSpeed(pitcher, gameInfo.pitchID, gameInfo.ballSpeedRate, bAI);			
	}

	//! 러너의 타겟 홀드 대상 찾기
	public BaseType FindRunnerHoldTarget(out Player runner)
	{
		// With two outs and a full count, no hold target is chosen.
		if (gameInfo.outCount == 2 && gameInfo.strikeCount == 2 && gameInfo.ballCount == 3) {
			runner = null;
			return BaseType.Max;
		}

		//! 주자가 발견되면 반환
		Player p1B, p2B, p3B;
		p1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		p2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		p3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
		// A 2B runner is targeted only when 3B is empty; otherwise a 1B runner is targeted only
		// when 2B is empty. A 3B runner is never a target. Example: runners on 1B and 3B give
		// Base_1, and runners on 2B and 3B give Max.
		if (p2B != null && p3B == null) {
			runner = p2B;
			return BaseType.Base_2;
		}
		if (p2B == null && p1B != null) {
			runner = p1B;
			return BaseType.Base_1;
		}
		runner = null;
		return BaseType.Max;
	}
	
	//! 타겟 홀드 액션 여부 판단
	public bool CalcExecuteAIRunnerHold(Player runner)
	{
		//! 주자 속도 스탯
		float fRunnerSpeed = runner.playerStatus.GetStatus(PlayerStatusType.C_Speed);
		
		//! AI_TBL_AI_Runner_Constant_No.tsv에서 홀드확률 참조
		float min = 0f, max = 0f;
		
		// Each base has its own chance range. A runner in any other role keeps both bounds at 0.
		if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B) {
			max = GlobalConstTBL.GetValue(GlobalConstType.AI_1BRunner_Hold_PROTAGE_MAX);
			min = GlobalConstTBL.GetValue(GlobalConstType.AI_1BRunner_Hold_PROTAGE_MIN);	
		}
		else if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B){
			max = GlobalConstTBL.GetValue(GlobalConstType.AI_2BRunner_Hold_PROTAGE_MAX);
			min = GlobalConstTBL.GetValue(GlobalConstType.AI_2BRunner_Hold_PROTAGE_MIN);	
		} 
		else if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B) {
			max = GlobalConstTBL.GetValue(GlobalConstType.AI_3BRunner_Hold_PROTAGE_MAX);
			min = GlobalConstTBL.GetValue(GlobalConstType.AI_3BRunner_Hold_PROTAGE_MIN);	
		}
	
		//! 선수 스피드 능력치를 백분율 환산
		float fProtage = Utility.CalcStatus(max, min, fRunnerSpeed);
		
		//! Check RandomPer100(fProtage)
		if (true == Utility.CheckRandomPer100(fProtage)) return true;
		
		// The chance is taken from the role's MAX/MIN pair and the runner's speed through
		// Utility.CalcStatus, and rolled once.
		return false;
	}
	
	//! AI 투수일 경우 주자 홀드 판단
	public BaseType CalcAIPitcherRunnerHold()
	{
		Player runner;
		//! 주자 도루에 대한 판단 여부 살펴보기
		BaseType eType = FindRunnerHoldTarget(out runner);
		// The && short-circuits, so CalcExecuteAIRunnerHold is never called with the null runner
		// that comes with a Max target.
		if (eType != BaseType.Max && CalcExecuteAIRunnerHold(runner) == true)	return eType;
	
		return BaseType.Max;
	}

	//! AI 도루 판단
	public void CalcRunnerSteal()
	{
		Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		bool bStealToggle2 = false;
		bool bStealToggle3 = false;

		// Runners are checked from the lead base backward. 2B is tried only if 3B is empty or its
		// runner chose to steal, and 1B only if 2B is empty or stealing. Example: with runners on
		// 1B and 2B, a 2B refusal means 1B is never checked.
		if (runner3B != null) {
			if (bStealToggle3 = StealAICheck(E_PLAYER_POSITION.ePP_RUNNER_3B)) gameMgr.SetStealToggle(E_PLAYER_POSITION.ePP_RUNNER_3B, true);
		}
		if (runner2B != null) {
			if (runner3B == null || bStealToggle3)
				if (bStealToggle2 = StealAICheck(E_PLAYER_POSITION.ePP_RUNNER_2B)) gameMgr.SetStealToggle(E_PLAYER_POSITION.ePP_RUNNER_2B, true);
		}
		if (runner1B != null) {
			if (runner2B == null || bStealToggle2)
				if (StealAICheck(E_PLAYER_POSITION.ePP_RUNNER_1B)) gameMgr.SetStealToggle(E_PLAYER_POSITION.ePP_RUNNER_1B, true);

		}
	}

	//! TOTAL AI 도루 판단 수정
	private bool StealAICheck(E_PLAYER_POSITION position)
	{
		//! 1. 주력 캐릭터가 다음베이스에 도달하는 시간 
		PlayerAIAttack runner = gameMgr.playerMgr.runnerMgr.GetRunner(position);
		// Without an AI runner at this position there is nothing to evaluate, and no steal is
		// made.
		if (runner == null) return false;

		//! 도루의 상황 판정
		int nRunnerState = 1;

		//! 러너가 달리는 시간
		float fRunTime = gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(runner, runner.m_Player.GetPosition(), Utility.GetBasePos(runner.currentBase+1), false, false);

		//! 2. 볼 던진 시간
		float fThrowTime = Utility.GetPlayerAnimationPlayTime(E_PLAYER_POSITION.ePP_P, "P_throw_1");			//! Pitching AI animation 재생 시간
		
		// Throw time is the pitch animation plus the flight time of the pitcher's first pitch,
		// padded by 1.1 at the current gameInfo.ballSpeedRate.
		Player pPitcher = gameMgr.playerMgr.pitcher;
		if (pPitcher != null) {
			int nBallID = pPitcher.playerStatus.GetFirstPitchID();

			//! 1.1배 보정 (플레이어가 선호투구 안할 수 있으니)
			fThrowTime += CalcBallSpeed(pPitcher, nBallID, gameInfo.ballSpeedRate, true) * 1.1f;
		}

		//! 3. AI unit 이동 속도
		float fThrowerSpeed = 0f;
		// The catcher's throw goes to the base after the runner's startBase, plus the default tag
		// timing. Without a catcher this part is 0.
		Player pThrower = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
		if (pThrower != null) {
			fThrowerSpeed = Utility.GetExpectedThrowTime(pThrower.GetFootStepPos_YZero(), Utility.GetBasePos(runner.startBase+1), pThrower.aiDefense.fThrowSpeed);			
			fThrowerSpeed += DefenseConst_No_TBL.Default_Tag_Timing;
		}

		//! 4. AI 성공 보장 시간
		float fWarranty = AIRunnerConstTBL.GetData(AIRunnerConstType.STEAL_SUCCESS_PROTAGE);

		//! 도루의 상황 판정
		//! 5. 시간값 인식하고 AI가 도루 시도할 경우 성공 실패 판단
		float fResultTime = fRunTime - (fThrowTime + fThrowerSpeed);
		// The margin compares the run time with the defence time. At or below -warranty it is
		// state 1, strictly inside plus or minus warranty it is state 0, and otherwise state 2.
		// Example with a warranty of 0.2 and a run of 3.0: defence 3.5 gives -0.5 (1), 3.1 gives
		// -0.1 (0), and 2.5 gives 0.5 (2).
		if (fResultTime <= -fWarranty) {
			nRunnerState = 1;
		} else if ((-fWarranty < fResultTime) && (fResultTime < fWarranty)) {
			nRunnerState = 0;
		} else {
			nRunnerState = 2;
		}
		
		//! 6. 득점 볼카운트 체크
		int nCaseType = 0;	//! 볼카운트
		// For a home-team runner this is home minus away; otherwise away minus home.
		int nScoreDist = (runner.m_Player.isHomeTeam) ? gameMgr.gameInfo.homeScore - gameMgr.gameInfo.awayScore : gameMgr.gameInfo.awayScore - gameMgr.gameInfo.homeScore;
		// A positive gap (runner's team ahead) gives case 1, negative gives 2, and a tie keeps 0.
		if (nScoreDist != 0) nCaseType = (0 >= nScoreDist) ? 2 : 1;	//! 리드 or 지고있음

		// With two outs and a full count, the case type, gap and runner state are all set to -1
		// before the table lookup.
		if (gameInfo.outCount == 2 && gameInfo.ballCount == 3 && gameInfo.strikeCount == 2) {	//! 아웃 리얼 체크할 시점에 득점 조건 제외하여 체크
			nCaseType = -1;
			nScoreDist = -1;
			nRunnerState = -1;
		}

		//! 7. 도루 테이블 참조 도루 연출 판단
		AISituationData runnerSituationData = AISituationTBL.GetData(playerMgr.runnerMgr.GetBaseRunnerState(), gameInfo.outCount, gameInfo.ballCount, gameInfo.strikeCount, nCaseType, nScoreDist);
		// Both lookups must succeed. The situation row is found from base state, count and score,
		// then the runner row from startBase, runner state and situation id.
		if (runnerSituationData != null) {
			AIRunnerConditionData runnerData = AIRunnerConditionTBL.GetData(runner.startBase, nRunnerState, runnerSituationData.id);
			if (runnerData != null) {
				// The runner's speed ratio picks a try chance between stealTryMin and stealTryMax,
				// which is multiplied by 100 for the roll.
				float fRunnerSpeed = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, runner.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
				if (true == Utility.CheckRandomPer100(Mathf.Lerp(runnerData.stealTryMin, runnerData.stealTryMax, fRunnerSpeed)*100f)) return true;
			}
		}

		return false;
	}

	private bool StealAICheck2NDRunner(float fRunnerSpeed)
	{
		return false;
	}
	private bool StealAICheck1STRunner(float fRunnerSpeed)
	{
		return false;
	}
	
	//! Swing 후 타격 컨텍트 결과
	//! 추가 타격 요소 TBL 
	//! 튀는 타구 판정 분기: 컨텍트 + 타이밍
	//! 		라인 타구일 경우 타이밍으로만 체크 판정
	//! 왼손 타자 스트라이크 존 IN 판정일 경우 컨텍트에 따라 왼, 코어, 라이트
	//! 왼손 타자 스트라이크 존 밖 볼 판단일 경우 타이밍에 따라 왼, 부정확, 라이트
	//! TOTAL 각도 계산
	public float CalcContactZoneOutLHHitAngle(int hitParamID, Vector3 hitPos, float battingEye, float contact, float ratio)
	{
		float fHitAngle = 0f;

		// With auto-tracking, or when the attacking team is AI, the angle is drawn between a low
		// and a high bound. Each bound comes from contact through CalcStatus plus its Ran config
		// value.
		if( gameMgr.isAutoTracking || gameMgr.attackTeam.isAI ) {
			//! 타자가 AI일 경우 컨택이 작동을 안하기 때문에 수동과 비슷하게 계산함
			float fMax = Utility.CalcStatus(GameConfigType.Hit_Zone_Contect_Degree_H_Min, GameConfigType.Hit_Zone_Contect_Degree_H_Max, contact)
							+ GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_H);
		
			float fMin = Utility.CalcStatus(GameConfigType.Hit_Zone_Contect_Degree_L_Min, GameConfigType.Hit_Zone_Contect_Degree_L_Max, contact)
							+ GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_L);
		
			fHitAngle = Random.Range(fMin, fMax);
		} else {
			float fValue = 0f;
			// Manual: a ratio below 0 moves from the Mid angle toward Min, and above 0 toward Max.
			// Example: Mid 10, Min 0 and ratio -0.5 give 5. Mathf.Lerp clamps, so ratios beyond -1
			// or 1 stop at the ends.
			if (ratio < 0)
				fValue = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Min), -ratio);
			else
				fValue = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Max), ratio);
		
			fHitAngle = fValue;
		
			float fRand = 0f;
		
			//! Contact에 따른 보정치
			float fMax = Utility.CalcStatus(fValue / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LH_Max), 0, contact);
			float fMin = Utility.CalcStatus(fValue / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LH_Min), 0, contact);
		
			fRand = Random.Range(fMin, fMax);
		
			//! Contact에 따른 범위의 값을 랜덤하게 뽑아서 기본값에서 뺌
			fHitAngle -= fRand;
		}

		//! BatterEye에 의한 보정
		//! Caclulate BatterEye By Contact and BatterEye
		//! 최소, 최대 파울 각도 영역에는 BatterEye에 의한 보정이 없다
		float fBattingEyeValue = 0f;
		// The eye bonus is added only when the angle lies strictly between the two BattingEye
		// bounds. Example: an eye of 50 with Correct 10 adds 5 degrees.
		if (GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Min) < fHitAngle
				&& fHitAngle < GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Max)) {
			
			fBattingEyeValue = (battingEye) / GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Correct);
		}

		fHitAngle += fBattingEyeValue;

		// hitParamID and hitPos do not affect the result.
		return fHitAngle;
	}
	
	//! 스트라이크 != 좌
	//! 타격 타이밍 Const
	//! 각도 오차 랜덤
	//! TOTAL 각도 계산
	public float CalcContactZoneOutLRHitAngle(int hitParamID, Vector3 hitPos, float hitTiming, float contact, float ratio, bool isLeftHand)
	{
		// The base angle follows the same ratio scheme as the LH method, but with the LR Mid, Min
		// and Max constants.
		float fHitAngle = 0;
		//! 타격 포지션에 따른 기본 계산
		if (ratio < 0)
			fHitAngle = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Min), -ratio);
		else
			fHitAngle = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Max), ratio);

		float fRand = 0;

		// AI or auto-tracked swings divide the base angle by the Hit_Zone LR constants, and manual
		// swings by the Hit_Manual LR constants. Either way, a random amount in that
		// contact-scaled range is removed.
		if( gameMgr.isAutoTracking || gameMgr.attackTeam.isAI ) {
			//! 컨택트에 따른 보정치
			float fMax = Utility.CalcStatus(fHitAngle / GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_LR_Max), 0, contact);
			float fMin = Utility.CalcStatus(fHitAngle / GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_LR_Min), 0, contact);
		
			//! 컨택트에 따른 범위의 값을 랜덤하게 뽑음
			fRand = Random.Range(fMin, fMax);
		} else {
			//! 수동 체크 	//! 컨택트에 따른 보정치
			float fMax = Utility.CalcStatus(fHitAngle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LR_Max), 0, contact);
			float fMin = Utility.CalcStatus(fHitAngle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LR_Min), 0, contact);
			
			//! 컨택트에 따른 범위의 값을 랜덤하게 뽑음
			fRand = Random.Range(fMin, fMax);
		}

		//! 기본값에서 범위의 값을 뺌
		fHitAngle -= fRand;

		//! 타이밍 Const 값을 가감 (히트 좌표 방향에서 타격 타이밍 비율을 추가 * 각도로 치환)		
		//! 타이밍이 늦을 경우 타구 방향은 우측, 빠를 경우 좌, 
		//! 우타자는 타이밍이 느린경우 타구 방향은 우측 빠를 경우 좌
		float fTimingValue = 0;
		// A positive hitTiming uses the Slow constant and zero or negative uses Fast; the size is
		// |hitTiming| times that constant. For a left-handed batter the sign is flipped. Example:
		// 0.2 with Slow 30 gives +6 for a right-hander and -6 for a left-hander.
		if (isLeftHand) {
			if (0f < hitTiming) fTimingValue = Mathf.Abs(hitTiming) * - GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Slow_Max);
			else fTimingValue = Mathf.Abs(hitTiming) * - GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Fast_Max);
		} else {
			if (0f < hitTiming) fTimingValue = Mathf.Abs(hitTiming) * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Slow_Max);
			else fTimingValue = Mathf.Abs(hitTiming) * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Fast_Max);
												
		}

		//! 각도에 적용
		fHitAngle += fTimingValue;

		return fHitAngle;
	}
	
	//! TOTAL 파워 계산
	public float CalcHitPower(int hitParamID, float pitchPower, float hitPower, Vector3 hitPos, float contact)
	{
		// Uses gameInfo.ballSpeedRate, which CalcPitching sets on the AI path, to pick a speed
		// bonus between the two config limits.
		float fPitcherBallSpeed = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Speed_Min), GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Speed_Max), gameInfo.ballSpeedRate);
				
		//! 공의 힘에 타자의 파워 비율을 곱해서 최종적인 타구의 힘을 계산한다
		//! 타자의 스윙 타입에 따른 상수 값으로 공의 파워를 나뉨		
		float fPower = hitPower + fPitcherBallSpeed
			- GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable1) * ((pitchPower - GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable2)) / GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable3)) ;
		
		// Power is hitPower plus that bonus, minus V1 * (pitchPower - V2) / V3. Example: V1 2, V2
		// 50 and V3 10 with pitchPower 70 subtract 4, while pitchPower 30 adds 4. A V3 of 0 makes
		// the float result infinite or NaN.
		return fPower;	
	}

	//! TOTAL 배트 컨텍트 볼 판정
	public bool HitPenalty(PlayerPitchStat pitchStat, Vector2 splineZeroPos, float batterForce, float battingEye, out float penaltyPower, out float penaltyLHValue, out float penaltyLRValue)
	{
		// The same outside-the-zone distance as in CalcAISwing: per-axis overshoot beyond half the
		// zone, keeping the larger one.
		float fExtX = Mathf.Abs(splineZeroPos.x - Utility.strikeZoneCenter.x) - Utility.strikeZoneSize.width * 0.5f;
		float fExtY = Mathf.Abs(splineZeroPos.y - Utility.strikeZoneCenter.y) - Utility.strikeZoneSize.height * 0.5f;
		float fDist = Mathf.Max (fExtX, fExtY);
		
		//! 컨트롤 스탯 - 투수 컨트롤 강제 투구안일 경우 따로 계수를 곱한다
		float fControlRate = 1f;
		// The release grade sets a control multiplier, and any other release keeps 1.
		switch (gameInfo.pitchRelease) {
		case PitchRelease.Best:	fControlRate = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Best);		break;
		case PitchRelease.Power:	fControlRate = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Power);	break;
		case PitchRelease.Normal:	fControlRate = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Normal);	break;
		case PitchRelease.Fail:	fControlRate = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Fail);	break;
		}

		//! 파워 패널티계산 파워 패널티 = (구속/만땅구속)*(1- 거리패널티)
		penaltyPower = (pitchStat.power / Singleton<GameGlobal>.Inst.maxStatusLimit) * fControlRate;

		//! 거리계산 각 거리별 패널티값 지정
		float penalty = 0f;
		// The same ascending distance bands as in the swing logic, here selecting PenaltyPower1 to
		// 5.
		if (fDist < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance1))
			penalty = GameConfigTBL.GetData(GameConfigType.PenaltyPower1);
		else if (fDist < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance2))
			penalty = GameConfigTBL.GetData(GameConfigType.PenaltyPower2);
		else if (fDist < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance3))
			penalty = GameConfigTBL.GetData(GameConfigType.PenaltyPower3);
		else if (fDist < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance4))
			penalty = GameConfigTBL.GetData(GameConfigType.PenaltyPower4);
		else
			penalty = GameConfigTBL.GetData(GameConfigType.PenaltyPower5);
					
		// Example: power 80 of a max of 100, control rate 1 and penalty 0.25 give 0.8 * 0.75 =
		// 0.6.
		penaltyPower = penaltyPower * (1 - penalty);

		//! 판정치 각 좌표별 판정치 반환
		penaltyLHValue = 0f;
		// Both outputs stay 0 on an axis where the ball is inside the zone.
		penaltyLRValue = 0f;

		//! 이동값 계산
		float distLHRValue = (GameConfigTBL.GetData(GameConfigType.PenaltyPowerConstMove) 
		                      * (1f - pitchStat.move / Singleton<GameGlobal>.Inst.maxStatusLimit)) * fControlRate;
		
		//! 바로 휘는 수치
		if (0f < fExtX) {
			// Horizontal push is signed by which side of centre the ball is on. Its size,
			// PenaltyPowerConstMove * (1 - move/max) * control rate, shrinks as the pitch's
			// movement stat grows.
			if (splineZeroPos.x - Utility.strikeZoneCenter.x < 0f) penaltyLRValue = - distLHRValue;
			else penaltyLRValue = distLHRValue;
		}

		//! 나중에 휘어지는 수치
		if (0f < fExtY) {
			// Vertical push uses the same size and sign rule, additionally scaled by an eye factor
			// from the Ball_Penalty_Decreas pair.
			if (splineZeroPos.y - Utility.strikeZoneCenter.y < 0f) penaltyLHValue = - distLHRValue * Utility.CalcStatus(GameConfigType.Ball_Penalty_Decreas_Eye_Max, GameConfigType.Ball_Penalty_Decreas_Eye_Min, battingEye);
			else penaltyLHValue = distLHRValue * Utility.CalcStatus(GameConfigType.Ball_Penalty_Decreas_Eye_Max, GameConfigType.Ball_Penalty_Decreas_Eye_Min, battingEye);
		}
		
		// Returns true on every path; the results are carried by the three out values.
		return true;
	}

	//! Check Inside BoxCollider CenterPosition
	public bool CheckBoxInside(Vector2 checkPos, Vector2 boxCenterPos, float fBoxSize)
	{
		// The box is a square of side fBoxSize around its centre, and its edges count as inside.
		// Example: size 0.2 accepts a point 0.1 away on both axes.
		float halfBoxSize = fBoxSize * 0.5f;

		float fYExt = checkPos.y - boxCenterPos.y;	//! BoxCenter - ClickPointY
		float fYExtAbs = (fYExt > 0 ? fYExt : -fYExt);
		float fXExt = checkPos.x - boxCenterPos.x;	//! BoxCenter - ClickPointX
		float fXExtAbs = (fXExt > 0 ? fXExt : -fXExt);

		if (fXExtAbs <= halfBoxSize &&
			fYExtAbs <= halfBoxSize) return true;

		return false;
	}
	
	//! TOTAL 타격 시점의 Bat의 컨텍트 범위에 마우스가 닿은건지 판단
	//! 컨택트 박스 범위 판단	//! 타격시점에 Contact에 따라 마우스 커서 포지션과 비교해 볼때 오브젝트가 있는지 없는지 판단합니다
	public bool CheckContactBoxExtInside(float contact, Vector2 HitPos, Vector2 centerPos) {
		//! 콘택트 박스 크기를 정하기 비율 체크
		float fRatio = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, contact);
		
		//! 컨택트 박스 MAX, MIN사이의 값을 비율에 따라 지정
		float fBoxSize = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin), GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax), fRatio);
		// Higher contact, as a ratio of the global limits, widens the box from ContactBoxExtMin
		// toward ContactBoxExtMax.
		return CheckBoxInside (HitPos, centerPos, fBoxSize);	
	}

	//! 투수 변경 체크
	public int CheckPitcherChange()
	{
		Player pitcher = gameMgr.defenseTeam.pitcher;

		// A pitcher-type player who has not thrown yet is never replaced.
		if( pitcher.playerBase.isPitcher && pitcher.playerBase.pitchCount < 1 ) {
			return -1;
		}
	
		int nPitcherIdx = pitcher.playerBase.pitcherIndex;
		int nScoreDist = 0;
		// Score gap from the defending team's side: positive means the defence leads.
		if (gameMgr.defenseTeam == gameMgr.homeTeam)
			nScoreDist = gameInfo.homeScore - gameInfo.awayScore;
		else
			nScoreDist = gameInfo.awayScore - gameInfo.homeScore;

		Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
		
		List<AIPlayerChangeData> arrPlayerChange = AIPlayerChangeConstTBL.GetData();
		Player pPlayer = null;
		int selectPitcherIdx = -1;

		// Rows are scanned in order, and -1 in a field means no constraint. The first row passing
		// every filter ends the scan after its candidate search, even if no replacement is found,
		// so later rows are not considered.
		foreach (AIPlayerChangeData data in arrPlayerChange) {

			//!　TOTAL 원본로직은 수정되어 있는 게 없어서 패스라이이 필요가 없지만 예외 처리 - 교체 불가능한 투수 예외처리
			if (data.mode != -1) {
				// Mode 1 rows apply only to local games and mode 2 only to network games; other
				// modes are not filtered.
				if (data.mode == 1 && !gameMgr.isLocalGame)		continue;	//! 로컬이 아닐 경우
				if (data.mode == 2 && !gameMgr.isNetworkGame)	continue;	//! 네트워크가 아닐 경우
			}
			
			// A current pitcher who is not a pitcher-type player matches only position 13.
			// Otherwise pitcherIndex below 5 needs 10, 5 to 9 needs 11, and exactly 10 needs 12;
			// indexes above 10 are not filtered.
			if (data.position != -1) {
				if (pitcher.playerBase.isPitcher == false) {
					//! 선발 투수 아닐경우는 불펜만 교체
					if (data.position != 13)	continue;
				} else {
					//! 투수 교체의 경우 해당 투수의 순위에 따라 순환하기 때문에 계산
					if (nPitcherIdx < 5) {	//! 1 ~ 4
						if (data.position != 10)	continue;
					} else if (nPitcherIdx < 10) {	//! 5 ~ 9
						if (data.position != 11)	continue;
					} else if (nPitcherIdx == 10) {	//! 10
						if (data.position != 12)	continue;
					}
				}
			}

			// Inning, outs, strikes and balls must match exactly when the row sets them.
			if (data.inning != -1 && data.inning != gameInfo.inning)	continue;
			if (data.outCount != -1 && data.outCount != gameInfo.outCount) continue;
			if (data.strikeCount != -1 && data.strikeCount != gameInfo.strikeCount) continue;
			if (data.ballCount != -1 && data.ballCount != gameInfo.ballCount) continue;
			
			// Codes: 0 bases empty, 1 only 1B, 2 only 2B, 3 only 3B, 4 loaded, 5 1B and 2B, 6 1B
			// and 3B, 7 2B and 3B. Other values impose no base filter.
			if (data.runnerState != -1) {
				if (data.runnerState == 0) { //! Runner.No
					if (runner1B != null || runner2B != null || runner3B != null) continue;
				}
				if (data.runnerState == 1) {
					if (runner1B == null || runner2B != null || runner3B != null) continue;
				}
				if (data.runnerState == 2) {
					if (runner1B != null || runner2B == null || runner3B != null) continue;
				}
				if (data.runnerState == 3) {
					if (runner1B != null || runner2B != null || runner3B == null) continue;
				}
				if (data.runnerState == 4) {
					if (runner1B == null || runner2B == null || runner3B == null) continue;
				}
				if (data.runnerState == 5) {
					if (runner1B == null || runner2B == null || runner3B != null) continue;
				}
				if (data.runnerState == 6) {
					if (runner1B == null || runner2B != null || runner3B == null) continue;
				}
				if (data.runnerState == 7) {
					if (runner1B != null || runner2B == null || runner3B == null) continue;
				}
			}

			// Lead 0 needs a tie, 1 needs the defence ahead and 2 needs it behind.
			if (data.lead != -1) {
				if (data.lead == 0 && nScoreDist != 0) continue;
				if (data.lead == 1 && nScoreDist <= 0) continue;
				if (data.lead == 2 && nScoreDist >= 0) continue;
			}
			// scoreGap is an upper limit on the absolute gap.
			if (data.scoreGap != -1 && data.scoreGap < Mathf.Abs(nScoreDist)) continue;
			// Hits, homeruns, BSD, inning runs, runs and outs act as minimum records. The
			// inning-level ones come from GameRecorder.InningPitcherRecord and the last two from
			// the pitcher's own recorder.
			if (data.hits != -1 && data.hits > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHit)) continue;
			if (data.homerun != -1 && data.homerun > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHomerun)) continue;
			if (data.BSD != -1 && data.BSD > GameRecorder.InningPitcherRecord().BSD) continue;
			// stamina is an upper limit: the row applies only when the current StaminaRate is at
			// or below it.
			if (data.stamina != -1 && data.stamina < pitcher.StaminaRate) continue;
			if (data.inningRuns != -1 && data.inningRuns > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PRuns)) continue;
			if (data.runs != -1 && data.runs > pitcher.recorder.GetRecord(PitcherRecord.Type.PRuns)) continue;
			if (data.outs != -1 && data.outs > pitcher.recorder.GetRecord(PitcherRecord.Type.Outs)) continue;
	

			// Up to six preferred types are tried in order; the first usable pitcher wins.
			for (int i=0; i<6; ++i) {
				// Type n maps to pitchers slot n + 4. Example: 1 gives 5 and 6 gives 10, while 0
				// gives 4, which is out of range and stops the search.
				selectPitcherIdx = data.pitcherType[i] - 1 + 5;

				// A type outside slots 5 to 10 ends the list, and the method returns -1 for this
				// row.
				if (selectPitcherIdx < 5 || 10 < selectPitcherIdx) {
					pPlayer = null;
					selectPitcherIdx = -1;
					break;
				} else {
					pPlayer = gameMgr.defenseTeam.pitchers[selectPitcherIdx];

					//! 교체 불가능하거나 기력이 기준치 미만인 투수는 제외
					if (pPlayer.isChangable == false || pPlayer.StaminaRate < GameRuleTBL.GetData(GameRuleData.ChangePitcherStamina)) {
						pPlayer = null;
						selectPitcherIdx = -1;
						continue;
					} else break;
				}
			}

			// Stops after the first matching row regardless of the candidate search result.
			break;
		}

		// Either a pitchers slot from 5 to 10 or -1.
		return selectPitcherIdx;
	}

	//! 투수 변경 체크
	public int CheckPitcherChange_AllStar()
	{
		Player pitcher = gameMgr.defenseTeam.pitcher;
		
		// As in CheckPitcherChange, a pitcher-type player who has not yet pitched is kept.
		if( pitcher.playerBase.isPitcher && pitcher.playerBase.pitchCount < 1 ) {
			return -1;
		}

		// A pitcher still above the stamina threshold must have recorded at least 3 outs before
		// being changed.
		if (GameRuleTBL.GetData(GameRuleData.ChangePitcherStamina) < pitcher.StaminaRate) {
			if (pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs) < 3) return -1;
		}
		
		// Slot 10 is chosen first in inning 9 when it is filled and changeable.
		Player pPlayer = gameMgr.defenseTeam.pitchers[10];
		int selectPitcherIdx = -1;
		if (gameInfo.inning == 9) {
			if (pPlayer != null && pPlayer.isChangable) {
				return 10;
			}
		}

		// Otherwise the first changeable pitcher in slots 1 to 10 is taken, so slot 10 can also be
		// returned in other innings.
		for (int i=0; i<10; ++i) {
			pPlayer = gameMgr.defenseTeam.pitchers[i+1];
			if (pPlayer == null || pPlayer.isChangable == false) {
				pPlayer = null;
				selectPitcherIdx = -1;
				continue;
			} else {
				selectPitcherIdx = i+1;
				break;
			}
		}
		
		return selectPitcherIdx;
	}

	//! 타자 변경 체크
	public int CheckBatterChange()
	{
		Player pitcher = gameMgr.defenseTeam.pitcher;
		Player batter = gameMgr.attackTeam.curBatter;
		
		// A batter whose Bat record is 0 is never replaced.
		if (batter.recorder.GetRecord(BatterRecord.Type.Bat) == 0) return -1;
		
		List<AIBatterChangeData> arrBatterChange = AIBatterChangeConstTBL.GetData();
		Player pPlayer = null;
		int selectBatterIdx = -1;

		//! 점수 차이
		int nScoreDist = (gameMgr.attackTeam != gameMgr.homeTeam) ? gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;

		int nCaseType = 0;
		if (nScoreDist != 0) nCaseType = ( 0 >= nScoreDist) ? 2 : 1;	//! 리드 or 지고있음

		foreach (AIBatterChangeData data in arrBatterChange) {
			
			// A row is skipped when its batter flag equals the current batter's isPitcher, so a
			// true flag only applies to non-pitcher batters and a false flag only to pitcher-type
			// batters.
			if (data.batter == batter.playerBase.isPitcher) continue;
			// A row's inning is the earliest inning it applies to.
			if (gameInfo.inning < data.inning) continue;

			// When set, the batter must have no hits yet, and the at-bats must be exactly 3
			// (condition 1), exactly 4 (2), or at least 5 (3).
			if (data.hitCondition != -1) {
				if (batter.recorder.batterRecord.HIT != 0) continue;
				if (data.hitCondition == 1 && batter.recorder.batterRecord.AB != 3)	continue;
				else if (data.hitCondition == 2 && batter.recorder.batterRecord.AB != 4) continue;
				else if (data.hitCondition == 3 && batter.recorder.batterRecord.AB < 5) continue;
			}

			if (!gameMgr.IsEqualSituation(data.situationID, nCaseType, nScoreDist))	continue;
			
			// The current batter's field position is used to reject bench players below the
			// minimum stat there when positionMatching is set.
			PlayerPosition position = batter.batterPos;

			// Bench slots are batters[9] to batters[14].
			for (int i=0; i<6; ++i) {
					
				pPlayer = gameMgr.attackTeam.batters[9 + i];
					
				if (pPlayer == null || pPlayer.isChangable == false)	continue;
					
				if (data.positionMatching && pPlayer.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit)		continue;

				// statType -1 takes the first eligible bench player. Types 0 and 1 keep scanning
				// and raise the bar to each better player found, so the strongest bench player who
				// beats the current batter is chosen.
				if (data.statType == -1) {
					//! Random
					selectBatterIdx = pPlayer.playerBase.batterIndex;
					break;	//! 타자 결정
				} else if (data.statType == 0)	{
					//! contactRight or contactLeft
					PlayerStatusType statType = pitcher.isLeftHand ? PlayerStatusType.B_ContactL : PlayerStatusType.B_ContactR;
					if (batter.playerStatus.GetStatus(statType) < pPlayer.playerStatus.GetStatus(statType)) {
						selectBatterIdx = pPlayer.playerBase.batterIndex;
						batter = pPlayer;
					}
				} else if (data.statType == 1) {
					//! power
					if (batter.playerStatus.GetStatus(PlayerStatusType.B_Power) < pPlayer.playerStatus.GetStatus(PlayerStatusType.B_Power)) {
						selectBatterIdx = pPlayer.playerBase.batterIndex;
						batter = pPlayer;
					}
				}
			}

			// The first row that yields a substitute ends the scan; rows without one let the next
			// row try.
			if (selectBatterIdx != -1) break;
		}	
		
		return selectBatterIdx;
	}

	//! 주자 변경
	public int CheckRunnerChange(out Player runner)
	{
		// Cleared first so that the empty-bases return leaves it null.
		runner = null;
		
		Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
		
		// With all bases empty there is no one to replace.
		if (runner1B == null && runner2B == null && runner3B == null) return -1;
		
		List<AIRunnerChangeData> arrRunnerChange = AIRunnerChangeConstTBL.GetData();
		Player pPlayer = null;
		int selectRunnerIdx = -1;
		
		//! 점수 차이
		int nScoreDist = (gameMgr.attackTeam != gameMgr.homeTeam) ? gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;
		int nCaseType = 0;
		if (nScoreDist != 0) nCaseType = ( 0 >= nScoreDist) ? 2 : 1;	//! 리드 or 지고있음
		
		foreach (AIRunnerChangeData data in arrRunnerChange) {
			
			// Rows need the current inning to have reached theirs and an occupied runner on the
			// row's base.
			if (gameInfo.inning < data.inning) continue;
			if (data.runnerBase == 1 && runner1B == null) continue;
			if (data.runnerBase == 2 && runner2B == null) continue;
			if (data.runnerBase == 3 && runner3B == null) continue;
			
			if (!gameMgr.IsEqualSituation(data.situationID, nCaseType, nScoreDist))	continue;

			// The out parameter holds the runner being replaced. A speed row that picks a
			// substitute overwrites it with that substitute, and a -1 return can still leave it
			// set from the last row tried.
			if (data.runnerBase == 1) runner = runner1B;
			else if (data.runnerBase == 2) runner = runner2B;
			else if (data.runnerBase == 3) runner = runner3B;
			
			if (runner == null) continue;
			
			// The replaced runner's field position is used for the positionMatching check.
			PlayerPosition position = runner.batterPos;
			
			for (int i=0; i<6; ++i) {
				
				pPlayer = gameMgr.attackTeam.batters[9 + i];
				
				if (pPlayer == null || pPlayer.isChangable == false)	continue;
				
				if (data.positionMatching && pPlayer.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit)		continue;
				
				// statType -1 takes the first eligible bench player, and 1 picks the fastest bench
				// player who beats the runner's speed.
				if (data.statType == -1) {
					//! Random
					selectRunnerIdx = pPlayer.playerBase.batterIndex;
					break;
				} else if (data.statType == 1)	{
					//! speed
					if (runner.playerStatus.GetStatus(PlayerStatusType.C_Speed) < pPlayer.playerStatus.GetStatus(PlayerStatusType.C_Speed)) {
						selectRunnerIdx = pPlayer.playerBase.batterIndex;
						runner = pPlayer;
					}
				}
			}
			
			// The first row yielding a substitute ends the scan.
			if (selectRunnerIdx != -1) break;
		}	

		return selectRunnerIdx;
	}

	//! 수비수 변경
	public int CheckDefenderChange(out PlayerPosition position)
	{
		// Rows are scanned in order for a fielder to replace from the defence's bench.
		List<AIDefenseChangeData> arrDefenseChange = AIDefenseChangeConstTBL.GetData();
		position = PlayerPosition.Max;
		Player defender = null;
		Player pPlayer = null;
		int selectDefenderIdx = -1;
		
		//! 점수 차이
		int nScoreDist = (gameMgr.defenseTeam != gameMgr.homeTeam) ? gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;
		int nCaseType = 0;
		if (nScoreDist != 0) nCaseType = ( 0 >= nScoreDist) ? 2 : 1;	//! 리드 or 지고있음
		
		foreach (AIDefenseChangeData data in arrDefenseChange) {
			
			if (gameInfo.inning < data.inning) continue;

			if (!gameMgr.IsEqualSituation(data.situationID, nCaseType, nScoreDist))	continue;

			defender = null;
			// Only the eight mapped field positions select a defender; any other value leaves it
			// null and the row is skipped.
			PlayerPosition temp = (PlayerPosition)data.position;
			switch (temp)
			{
			case PlayerPosition.C:	defender = gameMgr.defenseTeam.defender[PlayerPosition.C];	break;
			case PlayerPosition.FB:	defender = gameMgr.defenseTeam.defender[PlayerPosition.FB];	break;
			case PlayerPosition.SB:	defender = gameMgr.defenseTeam.defender[PlayerPosition.SB];	break;
			case PlayerPosition.TB:	defender = gameMgr.defenseTeam.defender[PlayerPosition.TB];	break;
			case PlayerPosition.SS:	defender = gameMgr.defenseTeam.defender[PlayerPosition.SS];	break;
			case PlayerPosition.LF:	defender = gameMgr.defenseTeam.defender[PlayerPosition.LF];	break;
			case PlayerPosition.CF:	defender = gameMgr.defenseTeam.defender[PlayerPosition.CF];	break;
			case PlayerPosition.RF:	defender = gameMgr.defenseTeam.defender[PlayerPosition.RF];	break;
			}

			// A defender with a Bat record of 0 is not replaced.
			if (defender == null || defender.recorder.GetRecord(BatterRecord.Type.Bat) == 0) continue;

			// The out position is set as soon as a defender qualifies, so it can stay set even
			// when -1 is returned.
			position = defender.batterPos;
			
			for (int i=0; i<6; ++i) {
				// Bench slots 9 to 14 of the defending team.
				pPlayer = gameMgr.defenseTeam.batters[9 + i];

				if (pPlayer == null || pPlayer.isChangable == false)	continue;
				
				if (data.positionMatching && pPlayer.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit)		continue;
				
				// statType -1 takes the first eligible player, and 1 picks the best defence stat
				// that beats the current defender, raising the bar as it scans.
				if (data.statType == -1) {
					//! Random
					selectDefenderIdx = pPlayer.playerBase.batterIndex;
					break;
				} else if (data.statType == 1)	{
					//! defense
					if (defender.playerStatus.GetStatus(PlayerStatusType.C_Defense) < pPlayer.playerStatus.GetStatus(PlayerStatusType.C_Defense)) {
						selectDefenderIdx = pPlayer.playerBase.batterIndex;
						defender = pPlayer;
					}
				}
			}
			
			// The first row yielding a substitute ends the scan.
			if (selectDefenderIdx != -1) break;
		}

		return selectDefenderIdx;	
	}

	//! 주자 리드
	public void CalcRunnerLead()
	{
		//! 리드 거리 산출
		int iBase;
		// Bases 1 to 3 are computed first, so the lead positions read below are the ones just set.
		for (iBase = 1; iBase < 4; iBase++) {
			CalcRunnerLeadDistance(iBase);
		}
		//! 메시지 주고
		float fRunner1BLeadOff = 0f, fRunner2BLeadOff = 0f, fRunner3BLeadOff = 0f;

		PlayerAIAttack runner1B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
		if (runner1B != null)
			fRunner1BLeadOff = runner1B.leadEndPosition;

		PlayerAIAttack runner2B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
		if (runner2B != null)
			fRunner2BLeadOff = runner2B.leadEndPosition;

		PlayerAIAttack runner3B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
		if (runner3B != null)
			fRunner3BLeadOff = runner3B.leadEndPosition;

		// Nothing is sent when no runner has a non-zero lead, including when the bases are empty.
		if (fRunner1BLeadOff == 0f && fRunner2BLeadOff == 0f && fRunner3BLeadOff == 0f) return;

		// Empty bases are sent as 0.
		Match.Instance.matchProtocol.OnSend_N_MATCH_LEAD(fRunner1BLeadOff, fRunner2BLeadOff, fRunner3BLeadOff);
	}

	//! 러너 AI의 리드 거리 산출
	public void CalcRunnerLeadDistance(int nBase)
	{
		// Adding nBase - 1 to RUNNER_1B assumes the 1B, 2B and 3B runner values are consecutive;
		// nBase is 1 to 3.
		PlayerAIAttack runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + (nBase - 1));
		if (runner != null) {
			//! 고정 상수
			//! 홀드 예상 시간 +
			//! 귀루 동작 시간 +
			//! Tag 동작 시간
			float fTotalHoldTime = gameMgr.defenseAIMgr.GetExpectedHoldTime(nBase) 
									+ AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_TAGMOTION_TIME) 
									+ DefenseConst_No_TBL.Default_Tag_Timing;		//! 기본 태그 타이밍
			
			//! 1m 귀루하는데 필요한 시간(s)
			float fReturnTime = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.Best_LeadOff_Return_Speed), AIRunnerConstTBL.GetData(AIRunnerConstType.Worst_LeadOff_Return_Speed), runner.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
			//! 전력질주 (초당 이동 거리(m))
			fReturnTime = 100 / fReturnTime * Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_RETURN_RATE_BEST), AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_RETURN_RATE_WORST), runner.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
			//! TotalHoldTime 동안 귀루하는것과 동일 (B_Speed에 의해 능력치만큼 동일시간동안 더 멀리 리드 가능)
			float fLeadOff = fReturnTime * fTotalHoldTime;
		
			//! 여유값 삽입
			float fMin = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DECREASE_BEST_MAX), AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DECREASE_WORST_MAX), runner.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
			// The lead is the return speed times the hold time, plus a random adjustment. Example:
			// a CalcStatus value of 10 and a rate of 0.9 give 100 / 10 * 0.9 = 9, so a total hold
			// time of 1.5 gives 13.5 before the adjustment.
			float fMax = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DECREASE_BEST_MIN), AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DECREASE_WORST_MIN), runner.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
			
			// The adjustment is drawn between values built from the DECREASE_*_MAX pair (fMin) and
			// the *_MIN pair (fMax), and it is added, so its sign comes from the table.
			float fLeadDecrease = Random.Range(fMin, fMax);
			
			// The final lead is stored on the runner, and CalcRunnerLead later reads it back as
			// leadEndPosition.
			runner.SetLeadPosition(fLeadOff + fLeadDecrease);
		}
	}
}
