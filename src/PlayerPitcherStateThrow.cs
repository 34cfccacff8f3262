/*
 * Drives the pitcher's throw sub-state machine and, through it, the rest of the field. Entering
 * one of the four throw states starts a pitch: it resets the defense AI clock, readies the
 * fielders and the home-plate umpire, and picks the catcher's catch motions from
 * ballMgr.splineZeroPos. Entering one of the three throw-end states can re-pose the pitcher, fires
 * the Throw game event and sets m_fReachTime. OnStateUpdate then counts frame time until the
 * catcher is told to catch. Leaving a throw state readies the batter, and OnStateMove applies root
 * motion to the pitcher.
 */
using UnityEngine;
using System;
using Match;

public class PlayerPitcherStateThrow : PlayerStateMachineBase
{
    /// <summary>
    /// Full-path hashes of the four throw states, two regular and two home-run-derby; entering any
    /// of them starts a pitch.
    /// </summary>
    int[] m_nMotionThrow;
    int m_nMotionThrowEnd;
    int m_nMotionThrowEndHR;
    int m_nMotionThrowEndHR_L;

    /// <summary>
    /// Seconds into a throw-end state after which the catcher gets bCatcherCatch.
    /// </summary>
    float m_fReachTime;

    public bool m_bAdjustPosition = false;     // 던질때 로케이터 vs ik 포지션 보정

    #region 초기화

    public PlayerPitcherStateThrow()
    {
        m_szHashPath = "DEFENDER.PITCHER.P_THROW";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // The hashes are built from m_szHashPath, so it must be assigned above first; each one is
        // compared against AnimatorStateInfo.fullPathHash.
        m_nMotionThrow = new int[] { Animator.StringToHash(GetHashPath("P_throw_1")), Animator.StringToHash(GetHashPath("P_throw_2")), Animator.StringToHash(GetHashPath("P_homerun_derby_throw")) 
                                    , Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw")) };
        m_nMotionThrowEnd = Animator.StringToHash(GetHashPath("P_throw_end"));
        m_nMotionThrowEndHR = Animator.StringToHash(GetHashPath("P_homerun_derby_throw_end"));
        m_nMotionThrowEndHR_L = Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw_end"));
    }

    #endregion

    #region 애니메이션 이벤트

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }

        // Array.IndexOf returns -1 for throw-end and all other states, which are handled below.
        int nIndex = Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
        if (nIndex != -1)
        {
            m_Timer.Active = true;
            // GlobalTime is zeroed here and logged when a throw-end state starts, so the log shows
            // how long the throw motion actually took.
            Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.GlobalTime = 0f;
            Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SetSimulThrowCheckTimer(true);

            // In time-based simulation, stealing is switched off and the reach time handed to the
            // AI is the throw clip's length plus gameInfo.ballSpeed.
            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE == true)
            {
                Singleton<GameGlobal>.Inst.gameMgr.playerMgr.ActiveSteal(false);
                // 공이 타자 도착하는 시점 구하기
                Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SetPitcherThrowReachTime((stateInfo.length + Match.Instance.gameMgr.gameInfo.ballSpeed));
            }

            Player batter = Match.Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (batter != null)
            {
                // A batter set to bunt is readied as soon as the throw starts; every other batter
                // is readied when the throw state exits.
                if (batter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()) == true)
                {
                    batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), true);
                }
            }

            // 수비수 시프트 정지
            Player[] players = Match.Instance.gameMgr.playerMgr.GetDefenderPlayerList();
            for (int i = 0; i < players.Length; ++i)
            {
                // First and second base get detail type 1, third base and shortstop get 2, and
                // outfielders get 3. The pitcher and catcher fall through the switch unchanged.
                // Each matched fielder has Wait cleared and Ready set.
                switch (players[i].playerRole)
                {
                    case E_PLAYER_POSITION.ePP_1B:
                    case E_PLAYER_POSITION.ePP_2B:
                        players[i].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);	// OR
                        players[i].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                        players[i].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString());
                        break;

                    case E_PLAYER_POSITION.ePP_3B:
                    case E_PLAYER_POSITION.ePP_SS:
                        players[i].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
                        players[i].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                        players[i].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString());
                        break;

                    case E_PLAYER_POSITION.ePP_LF:
                    case E_PLAYER_POSITION.ePP_CF:
                    case E_PLAYER_POSITION.ePP_RF:
                        players[i].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 3);	// OF
                        players[i].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                        players[i].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString());
                        break;
                }
            }

            // 캐처도 IK코드로 가야하므로 캐처가 캐치할 모션 데이터 가져옴
            Player catcher = Match.Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
            if (catcher != null)
            {
                int nMotion, nMotionEx;
                // nMotion is the cell for the clamped grid position and nMotionEx the cell for the
                // out-of-grid position; the two are equal when the position lies inside the
                // enlarged zone.
                GetCatcherCatchMotion((Vector3)Match.Instance.gameMgr.ballMgr.splineZeroPos, out nMotion, out nMotionEx);
                catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nMotion);	// 스트레이트
                catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nMotionEx);	// 스트레이트
                catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), true);
            }

            // 심판 이벤트
            Judge judge = Match.Instance.gameMgr.playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null)
            {
                judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), true);
            }

        }

        if (m_nMotionThrowEnd == stateInfo.fullPathHash || m_nMotionThrowEndHR == stateInfo.fullPathHash || m_nMotionThrowEndHR_L == stateInfo.fullPathHash)
        {
            bool bApply = true;
            // Left-handers are corrected only when playerBase.isSpecialMotion is set, and the
            // home-run-derby end states are never corrected.
            if (m_Player.isLeftHand == true)
            {
                if (m_Player.playerBase.isSpecialMotion == false)			// wrist나 팔꿈치로 로케이터 오른쪽 계산이면 보정이 틀어짐.
                {
                    bApply = false;
                }
            }

            // 홈런 더비때는 왼손을 직접 틀어주기 때문에 보정 안하면 오른쪽 손이 됨
            if (m_nMotionThrowEndHR == stateInfo.fullPathHash || m_nMotionThrowEndHR_L == stateInfo.fullPathHash)
            {
                bApply = false;
            }


            // 로케이터 마지막 위치로 최종 보정
            if (bApply == true)
            {
                // Sampling the current clip at time 0 poses the Animator's object as at the start
                // of the throw-end clip. playerBody's local position is saved and restored so the
                // sample does not move it. With no clip, only the saved value is written back.
                AnimatorClipInfo[] anInfo = animator.GetCurrentAnimatorClipInfo(layerIndex);
                Vector3 backup = m_Player.playerBody.transform.localPosition;
                if (anInfo.Length > 0 && anInfo[0].clip != null)
                {
                    anInfo[0].clip.SampleAnimation(animator.gameObject, 0);
                }
                m_Player.playerBody.transform.localPosition = backup;
            }

            // The catcher is also told to start its catch cast at this point, before the Throw
            // event and the reach timer.
            Player catcher = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
            if (catcher != null)
            {
                catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchCast.ToString(), true);
            }
            // 던지기 관련 게임 이벤트
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Throw, m_Player);

            Debug.LogWarningFormat("투수 투구 모션 실제 시간 : {0}", Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.GlobalTime);
            // Example: a ballSpeed of 1.2 gives a reach time of 0.6 s after this state starts.
            m_fReachTime = (float)Match.Instance.gameMgr.gameInfo.ballSpeed - 0.6f;	// 공이 캐처에 도착하기 바로 전에 캐치
            m_Timer.Active = true;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }

        // Exiting any throw state readies the batter, whether or not the batter is bunting.
        int nIndex = Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
        if (nIndex != -1)
        {
            Player batter = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (batter != null)
            {
                batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), true);		// 짧게 하려면 바로 준비 세팅
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        // 오브젝트 없을경우
        if (m_Player == null) { return; }

        if (m_nMotionThrowEnd == stateInfo.fullPathHash || m_nMotionThrowEndHR == stateInfo.fullPathHash || m_nMotionThrowEndHR_L == stateInfo.fullPathHash)
        {
            // While the pitcher's bHit parameter is false, frame time accumulates. Once the timer
            // is active and past m_fReachTime, the catcher gets bCatcherCatch and the timer is
            // deactivated, so this happens once per throw. If no catcher is found, the check
            // repeats every frame.
            if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString()) == false)
            {
                m_Timer.Time += Time.deltaTime;

                if (m_Timer.Active == true && m_fReachTime < m_Timer.Time)
                {
                    Player catcher = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if (catcher != null)
                    {
                        catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), true);
                        m_Timer.Active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Overriding this callback makes the behaviour apply root motion itself. The Animator's object
    /// takes rootPosition in both branches, and when a player is set, playerObject also takes
    /// rootRotation.
    /// </summary>
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            //투구가 움직이게
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
            //투구가 움직이게
            animator.gameObject.transform.position = animator.rootPosition;

            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }


    }

    #endregion

    #region 함수

    // 1-12	c_4s
    // 2-3s		c_2z
    // 4-4 z	c_1
    // 15-16	c_4z
    void GetCatcherCatchMotion(Vector3 Pos, out int nMotion, out int nMotionEx)
    {
        // Splits a strike zone enlarged by 1.4 into a 3×3 grid centred on x = 0 and the real
        // zone's vertical middle, giving column X and row Y from 0 to 2. Positions past the
        // enlarged edges set bEx, with X2 or Y2 one step outside the grid (-1 or 3).
        float width = Match.Utility.strikeZoneSize.width;
        float height = Match.Utility.strikeZoneSize.height;
        float yMin = Match.Utility.strikeZoneSize.yMin;
        // center uses the unscaled height, so the grid's vertical middle stays at the real zone's
        // middle.
        Vector2 center = new Vector3(0, yMin + height * 0.5f);

        width *= 1.4f;
        height *= 1.4f;

        float xOffset = width / 3;
        float yOffset = height / 3;

        // Example: a zone width of 0.5 becomes 0.7, with each column 0.233 wide. Pos.x = 0 gives
        // fX = 0.35 and X = 1, the middle column. Pos.x = 0.4 gives fX = 0.75 and X = 3, so X
        // clamps to 2 and X2 = 3.
        float fX = Pos.x + width * 0.5f;
        int X = (int)(fX / xOffset);

        int Y = 0;

        bool bEx = false;
        int X2 = X;
        int Y2 = 0;

        if (X >= 3)
        {
            bEx = true;
            X = 2;
            X2 = 3;
        }
        else if ((fX / xOffset) > 2)
        {
            X = 2;
        }
        else if ((fX / xOffset) < 0)
        {
            // Reached when fX is negative; the int cast truncates toward zero, so X may already
            // read 0 even though the position is left of the grid.
            bEx = true;
            X = 0;
            X2 = -1;
        }

        // 존이 1, 2, 3이 몸쪽 낮은코스,4,5,6 가운데 코스,7,8,9 바깥쪽 코스이다.
        float fHeight = Pos.y - center.y;									// 존 세로 센터 부터 떨어진 값
        // Rows split half a row above and below the centre: above +yOffset/2 is row 2, below
        // -yOffset/2 is row 0, and anything between, including exactly the centre, is row 1.
        if (fHeight > 0)													// 센터보다 높이가 높을 경우
        {
            if (fHeight > yOffset * 0.5f)									// 3칸안에 있을 경우
            {
                Y = 2;
                // Above the enlarged zone's top, Y2 = 3 marks a high pitch outside the grid.
                if (Pos.y > center.y + height * 0.5f)
                {
                    bEx = true;
                    Y2 = 3;
                }
                else
                {
                    Y2 = 2;
                }
            }
            else                                                         // 가운데 있을 경우
            {
                Y = 1;
                Y2 = 1;
            }
        }
        else if (Mathf.Abs(fHeight) > yOffset * 0.5f)			// 낮을 경우(낮으면 3행이 캐치 모션이 없으므로, 2행 모션 사용)
        {
            Y = 0;
            // The low limit uses 0.6 of the enlarged height, a wider margin than the top's 0.5; a
            // low pitch inside it keeps Y2 = 0.
            if (Pos.y < center.y - height * 0.6f)					// 존에서 벗어난 코스 확인
            {
                Y2 = -1;
                bEx = true;
            }
        }
        else
        {
            Y = 1;
            Y2 = 1;
        }

        // Example: X = 1, Y = 1 gives motion 5. X = 2, Y = 0 with X2 = 3 gives nMotion 7 and
        // nMotionEx 15.
        nMotion = GetCatchPos(GetCatcherMotionNo(X, Y));
        nMotionEx = nMotion;
        if (bEx == true)
        {
            nMotionEx = GetCatchPos(GetCatcherMotionNo(X2, Y2));
        }
    }
    /// <summary>
    /// Values 1 to 17 are returned unchanged; anything else becomes 5.
    /// </summary>
    int GetCatchPos(int nMotion)
    {
        switch (nMotion)
        {
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;

            case 4:
                return 4;
            case 5:
                return 5;
            case 6:
                return 6;
            case 7:
                return 7;
            case 8:
                return 8;
            case 9:
                return 9;
            case 10:
                return 10;
            case 11:
                return 11;
            case 12:
                return 12;

            case 13:
                return 13;
            case 14:
                return 14;
            case 15:
                return 15;

            case 16:
                return 16;
            case 17:
                return 17;
        }


        // 미 처리건 맨 밑에 코스로 변경
        return 5;
    }
    /// <summary>
    /// Table lookup by column -1 to 3 and row -1 to 3; any pair outside these ranges returns 1.
    /// </summary>
    int GetCatcherMotionNo(int xIndex, int yIndex)
    {
        #region GetCatcherMotionNo
        switch (xIndex)
        {
            case -1:
                if (yIndex == -1)
                {
                    return 17;
                }
                else if (yIndex == 0)
                {
                    return 17;
                }
                else if (yIndex == 1)
                {
                    return 14;
                }
                else if (yIndex == 2)
                {
                    return 12;
                }
                else if (yIndex == 3)
                {
                    return 12;
                }
                break;
            case 0:
                if (yIndex == -1)
                {
                    return 17;
                }
                else if (yIndex == 0)
                {
                    return 9;
                }
                else if (yIndex == 1)
                {
                    return 6;
                }
                else if (yIndex == 2)
                {
                    return 3;
                }
                else if (yIndex == 3)
                {
                    return 12;
                }
                break;
            case 1:
                if (yIndex == -1)
                {
                    return 16;
                }
                else if (yIndex == 0)
                {
                    return 8;
                }
                else if (yIndex == 1)
                {
                    return 5;
                }
                else if (yIndex == 2)
                {
                    return 2;
                }
                else if (yIndex == 3)
                {
                    return 11;
                }
                break;
            case 2:
                if (yIndex == -1)
                {
                    return 15;
                }
                else if (yIndex == 0)
                {
                    return 7;
                }
                else if (yIndex == 1)
                {
                    return 4;
                }
                else if (yIndex == 2)
                {
                    return 1;
                }
                else if (yIndex == 3)
                {
                    return 10;
                }
                break;
            case 3:
                if (yIndex == -1)
                {
                    return 15;
                }
                else if (yIndex == 0)
                {
                    return 15;
                }
                else if (yIndex == 1)
                {
                    return 13;
                }
                else if (yIndex == 2)
                {
                    return 10;
                }
                else if (yIndex == 3)
                {
                    return 10;
                }
                break;

            default:
                break;
        }
        #endregion

        return 1;
    }
    #endregion
}
