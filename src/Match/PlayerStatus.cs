/*
 * Computes and stores one player's match stats. It also picks random pitches and target spots from
 * table weights. Build it with the default constructor, then call Init to bind a Player, create
 * the pitch slots and load the pitcher weight table. After that, call RefreshStatus whenever
 * inputs change. RefreshStatus folds base stats, condition, stamina, position penalties and
 * optional stat-adjustment overrides into the statusValue and pitchValue arrays. It then derives
 * the running, defense and overall figures from them. Every getter reads those arrays. The pitch
 * pickers also need reportPitcher, so they work only after Init or the copy constructor.
 */
using UnityEngine;
using System;

namespace Match
{
    public class PlayerStatus
    {
        // 플레이어 모델
        private Player player = null;

        // 선수 능력치
        private float[] statusValue = null;
        /// <summary>
        /// One slot per PitchType index. A slot whose pitchID is greater than 0 counts as a pitch
        /// the player throws; 0 means the slot is empty.
        /// </summary>
        private PlayerPitchStat[] pitchValue = null;

        // 실측 투수 설정 테이블 데이터
        private PlayerReportPitcherData reportPitcher = null;
        // overall
        private int overall = 0;


        /// <summary>
        /// Sizes both arrays to their enum Max values. The pitchValue entries stay null, and
        /// reportPitcher stays unset, until Init runs.
        /// </summary>
        public PlayerStatus()
        {
            player = null;

            statusValue = new float[(int)PlayerStatusType.Max];
            pitchValue = new PlayerPitchStat[(int)PitchType.Max];
        } 

        /// <summary>
        /// Copies the array references, not their contents, so both instances read and write the
        /// same stat and pitch storage. The source must already have a player, because that player
        /// is dereferenced to reload the pitcher table.
        /// </summary>
        public PlayerStatus(PlayerStatus status)
        {
            player = status.player;

            statusValue = status.statusValue;
            pitchValue = status.pitchValue;

            reportPitcher = PlayerReportPitcherTBL.GetData(player.playerBase.playerData.reportPitcherID);
        }

        /// <summary>
        /// Shortcut to the shared game manager. RefreshStatus reads the stat-adjustment flags and
        /// override values through it.
        /// </summary>
        private GameManager gameMgr{ get{ return Instance.gameMgr; } }

        //--------------------------------------------------------------------------

        public void Init(Player player)
        {
            this.player = player;

            // 구종 초기화
            for (int i = 0; i < pitchValue.Length; i++)
            {
                // Each slot gets a fresh, empty stat object. RefreshStatus later fills in the IDs
                // and values, and the ID scans below read pitchID on every slot, so none can stay
                // null.
                pitchValue[i] = new PlayerPitchStat();
            }

            // 실측 투수 설정 테이블 데이터 할당
            reportPitcher = PlayerReportPitcherTBL.GetData(player.playerBase.playerData.reportPitcherID);
          
        }

        //--------------------------------------------------------------------------

        public void SetStatus(PlayerStatusType type, float fValue)
        {
            // Stores the value as given, with no clamping. Callers that need bounds pass the value
            // through LimitStatus or CalcBaseStatus first.
            statusValue[(int)type] = fValue;
        }

        public float GetStatus(PlayerStatusType type)
        {
            return statusValue[(int)type];
        }

        //--------------------------------------------------------------------------
		
        // 야구 5툴 수치만 있는 구조체라서 비율 계산을 위해서 하나 만든거임..
		public float GetStatusRatio(PlayerStatusType type)
        {
            // Returns the stored value unchanged, exactly like GetStatus.
            return statusValue[(int)type];
        }

        public int GetPitchID(PitchType type)
        {
            // Max means no pitch, as returned by the lookup methods. Returning 0 here avoids
            // indexing past the array, and 0 is also the empty-slot ID.
            if (type == PitchType.Max)
                return 0;
            return pitchValue[(int)type].pitchID;
        }

        /// <summary>
        /// Linear scan that returns the first slot whose ID matches, or Max if none does. Passing 0
        /// returns the first empty slot.
        /// </summary>
        public PitchType GetPitchTypeByID(int pitchId)
        {
            for (int i = 0; i < pitchValue.Length; i++)
            {
                if (pitchValue[i].pitchID == pitchId)
                    return (PitchType)i;
            }
            return PitchType.Max;
        }

        /// <summary>
        /// Returns the lowest-index slot that holds a real pitch, or Max if the player has none.
        /// </summary>
        public PitchType GetFirstPitchType()
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (pitchValue[i].pitchID > 0)
                    return (PitchType)i;
            }
            return PitchType.Max;
        }

        /// <summary>
        /// Converts the weighted random ID back to its slot. If the roll yields 0 because there are
        /// no pitches, the result is the first empty slot, or Max.
        /// </summary>
        public PitchType GetRandomPitchType()
        {
            int id = GetRandomPitchID();
            return GetPitchTypeByID(id);
        }

        /// <summary>
        /// Same scan as GetFirstPitchType, but returns the ID. Gives 0 when the player has no
        /// pitches; GetRandomPitchID uses this as its fallback.
        /// </summary>
        public int GetFirstPitchID()
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (pitchValue[i].pitchID > 0)
                    return pitchValue[i].pitchID;
            }
            return 0;
        }

        /// <summary>
        /// Weighted roulette over owned pitches only. Example: only slots 0 and 2 hold pitches,
        /// with weights 30 and 70, so the total is 100 and the roll is 0 to 99. A roll of 45 fails
        /// slot 0 (45 is not below 30) and drops to 15, then wins slot 2 (15 is below 70).
        /// </summary>
        public int GetRandomPitchID()
        {
            int totalWeight = 0;
            int i;
            for(i = 0; i < (int)PitchType.Max; i++)
            {
                if(pitchValue[i].pitchID > 0)
                {
                    // pitchWeight is indexed by PitchType position, so the table needs at least
                    // PitchType.Max entries. Weights of empty slots never count.
                    totalWeight += reportPitcher.pitchWeight[i];
                }
            }

            int randValue = UnityEngine.Random.Range(0, totalWeight);

            for(i = 0; i < (int)PitchType.Max; i++)
            {
                if (pitchValue[i].pitchID > 0)
                {
                    if (randValue < reportPitcher.pitchWeight[i])
                        return pitchValue[i].pitchID;

                    randValue -= reportPitcher.pitchWeight[i];
                }
            }               
                
            // Reached when no band wins, for example when all owned weights are 0. Falls back to
            // the first owned pitch.
            return GetFirstPitchID();
        }

        /// <summary>
        /// Same roulette over every course. The total includes all Max weights, but the second loop
        /// stops one short. A roll landing in the last course's band therefore falls through and
        /// returns Center.
        /// </summary>
        public PitchCourse GetRandomPitchCourse()
        {
            int totalWeight = 0;
            for(int i = 0; i < (int)PitchCourse.Max; i++)
            {               
                totalWeight += reportPitcher.courseWeight[i];
            }

            int randValue = UnityEngine.Random.Range(0, totalWeight);

            for(int i = 0; i < (int)PitchCourse.Max -1; i++)
            {
                if (randValue < reportPitcher.courseWeight[i])
                {                    
                    return (PitchCourse)i;
                }

                randValue -= reportPitcher.courseWeight[i];
            }            

            return PitchCourse.Center;
        }

        

        /// <summary>
        /// Picks a course by weight, then a uniform random point inside that course's cell of a 3
        /// by 3 grid over the strike zone. X is centred on 0; Y starts at the zone's yMin.
        /// </summary>
        public Vector2 GetRandomPitchPos()
        {
            float strikeWidth = Utility.strikeZoneSize.width;
            float strikeHeight = Utility.strikeZoneSize.height;
            float basePosY = Utility.strikeZoneSize.yMin;
            
            PitchCourse courseType = GetRandomPitchCourse();
            int courseTypeIndex = (int)courseType;

            float WidthPerCell = strikeWidth / 3.0f;
            float hegitPerCell = strikeHeight / 3.0f;

            // Column is index % 3 and row is index / 3, with row 0 at the top. Example: width 0.6,
            // height 0.9, base 0.5, index 5 gives column 2 and row 1. So xMin = 0.4 - 0.3 = 0.1,
            // yMin = 0.3 + 0.5 = 0.8, and the cell spans x 0.1 to 0.3 and y 0.8 to 1.1. Indices 0
            // to 8 fall inside the zone.
            float xMin = ((courseTypeIndex % 3) * WidthPerCell) - (strikeWidth * 0.5f);
            float yMin = (2 - (courseTypeIndex / 3)) * hegitPerCell + basePosY;

            float xMax = xMin + WidthPerCell;
            float yMax = yMin + hegitPerCell;

            return new Vector2(UnityEngine.Random.Range(xMin, xMax), UnityEngine.Random.Range(yMin, yMax));
        }

        /// <summary>
        /// Logs an error and returns null when no slot has this ID. Callers such as GetPitchStat
        /// must check for null.
        /// </summary>
        public PlayerPitchStat GetPitch(int pitchID)
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (pitchValue[i].pitchID == pitchID)
                    return pitchValue[i];
            }
            Debug.LogError("Not Exist Pitch : " + pitchID);
            return null;
        }

        /// <summary>
        /// Returns null for Max. Otherwise returns the slot itself, not a copy, so edits to it
        /// change this player's pitch data.
        /// </summary>
        public PlayerPitchStat GetPitch(PitchType type)
        {
            if (type == PitchType.Max)
                return null;

            return pitchValue[(int)type];
        }

        /// <summary>
        /// Returns the chosen figure for the pitch. Returns 0 when the ID is unknown, after
        /// GetPitch has logged an error, or when the stat type is not one of the four handled.
        /// </summary>
        public float GetPitchStat(int pitchID, PlayerStatPitcherPitch type)
        {
            PlayerPitchStat pitchStat = GetPitch(pitchID);
            if(pitchStat != null)
            {
                switch(type)
                {
                    case PlayerStatPitcherPitch.Control:
                        return pitchStat.control;

                    case PlayerStatPitcherPitch.Movement:
                        return pitchStat.move;

                    case PlayerStatPitcherPitch.Power:
                        return pitchStat.power;

                    case PlayerStatPitcherPitch.Speed:
                        return pitchStat.speed;
                }
            }

            return 0;
        }

        //--------------------------------------------------------------------------

        public float GetReactionTime()
        {
            // Both reaction times are written by RefreshStatus. This picks the infield or outfield
            // one by where the player currently stands.
            if (player.IsInFielder())
                return GetStatus(PlayerStatusType.D_ReactionTime);

            return GetStatus(PlayerStatusType.D_ReactionTimeOutField);
        }

        //--------------------------------------------------------------------------

        // 스텟의 상한선과 하한선을 검사
        private float LimitStatus(float fValue)
        {
            // Clamps to the global range. Example: with limits 1 to 100, 120 becomes 100 and -5
            // becomes 1.
            if (fValue < Singleton<GameGlobal>.Inst.minStatusLimit)
                return Singleton<GameGlobal>.Inst.minStatusLimit;
            else if (Singleton<GameGlobal>.Inst.maxStatusLimit < fValue)
                return Singleton<GameGlobal>.Inst.maxStatusLimit;

            return fValue;
        }

        // 일반능력치 계산 (원래값 + 추가 값) * 배수
        public float CalcBaseStatus(float ori, float add, float mult)
        {
            // The condition value is added before multiplying, not multiplied in. Example: base
            // 60, condition 5 and multiplier 0.9 give 58.5, which is then clamped.
            float result = (ori + add) * mult;
            return LimitStatus(result);
        }

        //--------------------------------------------------------------------------

        // 체력 계산
        public float FindStaminaDecRate(float fStaminaRate)
        {
            // Five stamina bands with strict comparisons. A rate of exactly 0.8 falls into the
            // second band, and 0.2 or below takes the fifth.
            if (fStaminaRate > 0.8f)
                return GameConfigTBL.GetData(GameConfigType.StaminaEffect1st);
            else if (fStaminaRate > 0.6f)
                return GameConfigTBL.GetData(GameConfigType.StaminaEffect2nd);
            else if (fStaminaRate > 0.4f)
                return GameConfigTBL.GetData(GameConfigType.StaminaEffect3rd);
            else if (fStaminaRate > 0.2f)
                return GameConfigTBL.GetData(GameConfigType.StaminaEffect4th);

            return GameConfigTBL.GetData(GameConfigType.StaminaEffect5th);
        }

        // 컨디션 체크
        public float GetConditionStat(ConditionState condition)
        {
            // Returns 0 for any condition not listed, so such a player gets no condition bonus or
            // malus in CalcBaseStatus.
            float result = 0.0f;

            switch (condition)
            {
                case ConditionState.Worst:
                    result = GameConfigTBL.GetData(GameConfigType.ConditionEffectWorst);
                    break;

                case ConditionState.Bad:
                    result = GameConfigTBL.GetData(GameConfigType.ConditionEffectBad);
                    break;

                case ConditionState.Normal:
                    result = GameConfigTBL.GetData(GameConfigType.ConditionEffectNormal);
                    break;

                case ConditionState.Good:
                    result = GameConfigTBL.GetData(GameConfigType.ConditionEffectGood);
                    break;

                case ConditionState.Best:
                    result = GameConfigTBL.GetData(GameConfigType.ConditionEffectBest);
                    break;
            }

            return result;
        }

        // 포지션 패널티
        public float GetPositionPenalty(PositionPenaltyType type)
        {
            // The penalty applies only when the position stat exactly equals the table's penalty
            // marker. The table value is a percent: 20 turns into a 0.8 multiplier. Any other
            // position stat gives 1.0, so the stat is unchanged.
            if (GetStatus(PlayerStatusType.D_Position) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat))
                return 1.0f - (PlayerDefinePositionPenaltyTBL.GetData(type) * 0.01f);

            return 1.0f;
        }

        // 능력치를 다시 계산
        public void RefreshStatus()
        {
            // D_Position must be set first. The condition penalty, the spirit and pitch
            // multipliers, GetPositionPenalty and the defense branches below all read it.
            SetStatus(PlayerStatusType.D_Position, player.playerBase.GetPositionStat(player.position));

            // 포지션 능력치가 페널티 기준값일 경우 컨디션을 페널티 값으로 설정한다.
            if (GetStatus(PlayerStatusType.D_Position) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat)
                && PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty) > -1)
            {
                // Overwrites the condition stored on the base player, not just a local copy. A
                // table value of -1 or lower disables this. It runs before conditionRate is read,
                // so the forced condition feeds every stat below.
                player.playerBase.condition = (ConditionState)(int)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
            }
          
            float temp;
            // Both factors are read once and reused for all calculations in this pass.
            float staminaDecRate = FindStaminaDecRate(player.StaminaRate);
            float conditionRate = GetConditionStat(player.playerBase.condition);

            // 0. 투수 스텟
            #region 투수 스텟 계산
            temp = player.playerBase.GetStat(PlayerAddStat.P_Stamina);
            // Stamina is stored raw, with no condition, penalty or clamp.
            SetStatus(PlayerStatusType.P_Stamina, temp);
            // The multiplier combines stamina and position as a percent. Example: stamina factor
            // 1.0 and position 80 give 0.8. With base 70 and condition 5 that yields (70 + 5) *
            // 0.8 = 60.
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.P_Spirits), conditionRate, staminaDecRate * GetStatus(PlayerStatusType.D_Position) * 0.01f);
            SetStatus(PlayerStatusType.P_Spirit, temp);
            temp= CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.P_Recovery), conditionRate, staminaDecRate);
            SetStatus(PlayerStatusType.P_Recovery, temp);
            #endregion

            // 1. 타자 스텟
            #region 타자 스텟 계산
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_RContact), conditionRate, GetPositionPenalty(PositionPenaltyType.Rcontact_Penalty));
            // Batting, speed and throw stats are scaled only by the position penalty, not by
            // stamina.
            SetStatus(PlayerStatusType.B_ContactR, temp);
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_LContact), conditionRate, GetPositionPenalty(PositionPenaltyType.Lcontact_Penalty));
            SetStatus(PlayerStatusType.B_ContactL, temp);
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Power), conditionRate, GetPositionPenalty(PositionPenaltyType.Power_Penalty));
            SetStatus(PlayerStatusType.B_Power, temp);
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Eye), conditionRate, GetPositionPenalty(PositionPenaltyType.Eye_Penalty));
            SetStatus(PlayerStatusType.B_BattingEye, temp);
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Speed), conditionRate, GetPositionPenalty(PositionPenaltyType.Speed_Penalty));
            SetStatus(PlayerStatusType.C_Speed, temp); 
            #endregion

            // 2. 아웃필더 스텟
            #region 아웃필더 스텟
            temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Throw), conditionRate, GetPositionPenalty(PositionPenaltyType.Throw_Penalty));
            SetStatus(PlayerStatusType.C_Throw, temp); 
            #endregion

            // 3. 수비 스텟
            #region 수비 스텟
            if (GetStatus(PlayerStatusType.D_Position) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat))
            {
                // A player at the penalty position value gets the minimum defense, whatever the
                // base stat.
                SetStatus(PlayerStatusType.C_Defense, Singleton<GameGlobal>.Inst.minStatusLimit);
            }
            else
            {
                temp = CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Defense), conditionRate, staminaDecRate);
                SetStatus(PlayerStatusType.C_Defense, temp);
            }
            #endregion

            #region 스텟보정 팀에 따른 스텟 셋팅
            // 스텟보정 팀이라면 선수의 능력치를 스텟보정이 제공하는 값으로 덮어 씌운다.
            if ((player.isHomeTeam && gameMgr.gameForce.statForce.isHomeAdjust) || (!player.isHomeTeam && gameMgr.gameForce.statForce.isAwayAdjust))
            {
                // Stat-adjusted teams replace the computed values with the ones supplied for this
                // player ID, with the away flag selecting the side. Stamina is reset to the raw
                // base value, as above.
                temp = player.playerBase.GetStat(PlayerAddStat.P_Stamina);
                SetStatus(PlayerStatusType.P_Stamina, temp);
                SetStatus(PlayerStatusType.P_Spirit,    gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Spirits,   !player.isHomeTeam));
                SetStatus(PlayerStatusType.P_Recovery,  gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Recovery,  !player.isHomeTeam));
                SetStatus(PlayerStatusType.B_ContactR,  gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_RContact,  !player.isHomeTeam));
                SetStatus(PlayerStatusType.B_ContactL,  gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_LContact,  !player.isHomeTeam));
                SetStatus(PlayerStatusType.B_Power,     gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_Power,     !player.isHomeTeam));
                SetStatus(PlayerStatusType.B_BattingEye, gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_Eye,      !player.isHomeTeam));
                SetStatus(PlayerStatusType.C_Speed,     gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_Speed,     !player.isHomeTeam));
                SetStatus(PlayerStatusType.C_Throw,     gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_Throw,     !player.isHomeTeam));
                SetStatus(PlayerStatusType.C_Defense,   gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.B_Defense,   !player.isHomeTeam));
            }
            #endregion

            #region 각종 파라메터 계산
            // 가정 기본 스피드
            float moveSpeedTime;

            // 루상에서의 스피드
            moveSpeedTime = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime), AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime), GetStatus(PlayerStatusType.C_Speed));
            // Reads C_Speed after the override block, so adjusted teams run with the forced speed.
            SetStatus(PlayerStatusType.R_SpeedTime, moveSpeedTime);

            // 다음 베이스 진루 판단 거리
            float bestNextBaseRunJudgmentRange   = AIRunnerConstTBL.GetData(AIRunnerConstType.BestNextBaseRunJudgmentRange);
            float worstNextBaseRunJudgmentRange  = AIRunnerConstTBL.GetData(AIRunnerConstType.WorstNextBaseRunJudgmentRange);
            float nextBaseDistance = Utility.CalcStatus(bestNextBaseRunJudgmentRange, worstNextBaseRunJudgmentRange, GetStatus(PlayerStatusType.C_Speed));
            SetStatus(PlayerStatusType.R_NextBaserunningDistance, nextBaseDistance);
            #endregion

            #region 수비 스텟
            // Defense scaled by position as a percent and clamped. Example: defense 70 at position
            // 50 gives 35. Only the fielder branch uses it, as the input for moving and reacting.
            float tempSpeed = CalcBaseStatus(GetStatus(PlayerStatusType.C_Defense), 0.0f, GetStatus(PlayerStatusType.D_Position) * 0.01f);

            // 선수의 키를 셋팅
            SetStatus(PlayerStatusType.D_Height, 1.8f);            

            float bestValue  = 0.0f;
            float worstValue = 0.0f;
            // 포지션 별 스텟
            // 기본 수비
            if (GetStatus(PlayerStatusType.D_Position) < 0)
            {
                moveSpeedTime = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time), AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time), GetStatus(PlayerStatusType.C_Speed));
                SetStatus(PlayerStatusType.D_MoveSpeedTime, moveSpeedTime / AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Run_Offset));
                SetStatus(PlayerStatusType.D_ReactionTime, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Reaction_Time_Infielder));
                SetStatus(PlayerStatusType.D_ReactionTimeOutField, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Reaction_Time_Outfielder));
                SetStatus(PlayerStatusType.D_DirectThrowLimit, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Direct_Throw_Limit));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
                SetStatus(PlayerStatusType.D_ThrowPower, Utility.CalcStatus(bestValue, worstValue, GetStatus(PlayerStatusType.C_Throw)));
            }
                // 투수 수비
            else if (player.playerRole == E_PLAYER_POSITION.ePP_P)
            {
                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_Offset);

                float bestSpeed  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_SPEED_STAT);
                float bestforce  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_DEFENSE_STAT);
                float bestThrow  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_THROW_STAT);

                moveSpeedTime = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time), AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time),   bestSpeed);
                // The move time is divided by an offset drawn from the best and worst run offsets.
                SetStatus(PlayerStatusType.D_MoveSpeedTime, moveSpeedTime / Utility.CalcStatus(bestValue, worstValue, bestforce));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Infielder);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Infielder);
                SetStatus(PlayerStatusType.D_ReactionTime, Utility.CalcStatus(bestValue, worstValue, bestforce));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Outfielder);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Outfielder);
                SetStatus(PlayerStatusType.D_ReactionTimeOutField, Utility.CalcStatus(bestValue, worstValue, bestforce));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Direct_Throw_Limit);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Direct_Throw_Limit);
                SetStatus(PlayerStatusType.D_DirectThrowLimit, Utility.CalcStatus(bestValue, worstValue, bestThrow));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
                SetStatus(PlayerStatusType.D_ThrowPower, Utility.CalcStatus(bestValue, worstValue, bestThrow));
            }
                // 야수 수비
            else
            {
                // 기본 수비
                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_Offset);
                moveSpeedTime = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time), AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time), GetStatus(PlayerStatusType.C_Speed));
                // Same division as the pitcher branch, but the offset comes from tempSpeed, so
                // better position-scaled defense changes the effective move time.
                SetStatus(PlayerStatusType.D_MoveSpeedTime, moveSpeedTime / Utility.CalcStatus(bestValue, worstValue, tempSpeed));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Infielder);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Infielder);
                SetStatus(PlayerStatusType.D_ReactionTime, Utility.CalcStatus(bestValue, worstValue, tempSpeed));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Outfielder);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Outfielder);
                SetStatus(PlayerStatusType.D_ReactionTimeOutField, Utility.CalcStatus(bestValue, worstValue, tempSpeed));

                // 스로잉
                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Direct_Throw_Limit);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Direct_Throw_Limit);
                SetStatus(PlayerStatusType.D_DirectThrowLimit, Utility.CalcStatus(bestValue, worstValue, GetStatus(PlayerStatusType.C_Throw)));

                bestValue  = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
                worstValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
                SetStatus(PlayerStatusType.D_ThrowPower, Utility.CalcStatus(bestValue, worstValue, GetStatus(PlayerStatusType.C_Throw)));
            }            
            #endregion

            #region 구종 능력치 계산
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
               // Reloads each slot's ID from the base player on every refresh, so a slot can
               // become empty or change pitch.
               pitchValue[i].pitchID = player.playerBase.GetPitchID((PitchType)i);

               // Uses the same stamina and position multiplier as spirit. The int cast truncates,
               // so 58.9 is stored as 58.
               pitchValue[i].control = (int)CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)i, PlayerAddStat.P_Control), conditionRate, staminaDecRate * GetStatus(PlayerStatusType.D_Position) * 0.01f);
               pitchValue[i].move    = (int)CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)i, PlayerAddStat.P_Movement), conditionRate, staminaDecRate * GetStatus(PlayerStatusType.D_Position) * 0.01f);
               pitchValue[i].power   = (int)CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)i, PlayerAddStat.P_Power), conditionRate, staminaDecRate * GetStatus(PlayerStatusType.D_Position) * 0.01f);
               pitchValue[i].speed   = (int)CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)i, PlayerAddStat.P_Speed), conditionRate, staminaDecRate * GetStatus(PlayerStatusType.D_Position) * 0.01f);

                 // 스텟보정 팀이라면 선수의 능력치를 스텟보정이 제공하는 값으로 덮어 씌운다.
                if ((player.isHomeTeam && gameMgr.gameForce.statForce.isHomeAdjust) || (!player.isHomeTeam && gameMgr.gameForce.statForce.isAwayAdjust))
                {
                    // The override takes only the player ID and stat type, so every slot,
                    // including empty ones, receives the same four values.
                    pitchValue[i].control   = (int)gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Control,  !player.isHomeTeam);
                    pitchValue[i].move      = (int)gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Movement, !player.isHomeTeam);
                    pitchValue[i].power     = (int)gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Power,    !player.isHomeTeam);
                    pitchValue[i].speed     = (int)gameMgr.gameForce.statForce.GetStat(player.playerID, PlayerAddStat.P_Speed,    !player.isHomeTeam);
                    // Rewrites D_Position after the defense figures above were computed from the
                    // earlier value. Later readers such as GetPositionPenalty see this new value.
                    SetStatus(PlayerStatusType.D_Position, gameMgr.gameForce.statForce.GetPosition(player.playerID, (int)player.position, !player.isHomeTeam));
                }
            }
            #endregion
            #region 종합
            int tempValue = 0;
            // Pitcher positions sum seven pitching figures and everyone else sums seven batting
            // and fielding figures. Each figure is rounded first.
            if (player.playerBase.mainPosition == PlayerPosition.P
                || player.playerBase.mainPosition == PlayerPosition.SP
                || player.playerBase.mainPosition == PlayerPosition.RP
                || player.playerBase.mainPosition == PlayerPosition.CP)
            {
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.P_Recovery));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.P_Spirit));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.P_Stamina));
                tempValue += Mathf.RoundToInt(GetPitchPowerAVG());
                tempValue += Mathf.RoundToInt(GetPitchMoveAVG());
                tempValue += Mathf.RoundToInt(GetPitchControlAVG());
                tempValue += Mathf.RoundToInt(GetPitchSpeedAVG());
            }
            else
            {
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.B_ContactL));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.B_ContactR));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.B_Power));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.B_BattingEye));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.C_Speed));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.C_Defense));
                tempValue += Mathf.RoundToInt(GetStatus(PlayerStatusType.C_Throw));
            }

            // tempValue / 7 is integer division before the clamp. Example: a sum of 500 gives 71,
            // not 71.43.
            overall = Mathf.RoundToInt(LimitStatus(tempValue / 7));
           
            #endregion
        }

        /// <summary>
        /// Averages only owned pitches, using integer division: controls 70 and 75 give 145 / 2 =
        /// 72. Returns 0 when the player has no pitches. The three methods below follow the same
        /// rule.
        /// </summary>
        public float GetPitchControlAVG()
        {
            int total = 0;
            int cnt = 0;

            foreach (PlayerPitchStat stat in pitchValue)
            {
                if (stat.pitchID > 0)
                {
                    total += stat.control;
                    cnt++;
                }
            }

            if (cnt == 0)
                return 0;

            return total / cnt;
        }

        public float GetPitchMoveAVG()
        {
            int total = 0;
            int cnt = 0;

            foreach (PlayerPitchStat stat in pitchValue)
            {
                if (stat.pitchID > 0)
                {
                    total += stat.move;
                    cnt++;
                }
            }

            if (cnt == 0)
                return 0;

            return total / cnt;

        }

        public float GetPitchPowerAVG()
        {
            int total = 0;
            int cnt = 0;

            foreach (PlayerPitchStat stat in pitchValue)
            {
                if (stat.pitchID > 0)
                {
                    total += stat.power;
                    cnt++;
                }
            }

            if (cnt == 0)
                return 0;

            return total / cnt;
        }

        public float GetPitchSpeedAVG()
        {
            int total = 0;
            int cnt = 0;

            foreach (PlayerPitchStat stat in pitchValue)
            {
                if (stat.pitchID > 0)
                {
                    total += stat.speed;
                    cnt++;
                }
            }

            if (cnt == 0)
                return 0;

            return total / cnt;
        }

        public void SetHomerunDerbyStatProbability(float probability)
        {
            // Scales raw base contact by a percent, skipping condition and penalties. Example:
            // base 80 at 50 gives 40, then clamped. The next RefreshStatus overwrites these
            // values.
            SetStatus(PlayerStatusType.B_ContactR, LimitStatus(player.playerBase.GetStat(PlayerAddStat.B_RContact) * probability * 0.01f));
            SetStatus(PlayerStatusType.B_ContactL, LimitStatus(player.playerBase.GetStat(PlayerAddStat.B_LContact) * probability * 0.01f));
        }

        public int GetRealOverall()
        {
            // Value from the last RefreshStatus call; 0 before the first one.
            return overall;
        }
    }
}
