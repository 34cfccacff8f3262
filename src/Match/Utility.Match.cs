using UnityEngine;

namespace Match
{
    public static partial class Utility
    {
        public static Vector3 GetBasePos(BaseType type)
        {
            switch (type)
            {
                case BaseType.Base_1: return GetBasePos(1);
                case BaseType.Base_2: return GetBasePos(2);
                case BaseType.Base_3: return GetBasePos(3);
                default: return GetBasePos(0);
            }
        }

        // The run after reaching this one's base: on to the next base (home ends the run).
        public static E_RUN_STATE GetNextRunState(E_RUN_STATE state)
        {
            switch (state)
            {
                case E_RUN_STATE.RunTo1B: return E_RUN_STATE.RunTo2B;
                case E_RUN_STATE.RunTo2B: return E_RUN_STATE.RunTo3B;
                case E_RUN_STATE.RunTo3B: return E_RUN_STATE.RunToH;
                default: return state;
            }
        }

        // 도루 출발 시간: a random wait between the config's bounds for the runner's speed (a
        // faster runner goes sooner), with the AI's own bounds.
        public static float GetRandomStealDelayTime(bool isAI, float speed)
        {
            float min = isAI
                ? CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN_AI), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN_AI), speed)
                : CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN), speed);
            float max = isAI
                ? CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX_AI), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX_AI), speed)
                : CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX), speed);
            return Random.Range(Mathf.Min(min, max), Mathf.Max(min, max));
        }

        // Moves a player by its animation's root motion only while the new place is on the
        // field's floor, so a motion never carries a fielder into a wall or the stands.
        public static void Move_PlayerPos_Check_Outside(Vector3 rootPosition, Player player)
        {
            if (IsFloor_NotCheckFromSky(player.GetPosition(), rootPosition, out _))
                player.playerObject.transform.position = rootPosition;
        }

        // 점수 차 구분: a lead (or deficit) of up to this many runs is small, and so are this
        // many runs given up in an inning.
        private const int smallScoreGap = 2;

        // 이닝 종료 감정: how the fielding side feels as the inning ends, from its lead after the
        // inning and the runs it gave up in it (inningScore); in the last inning a lead is the win.
        public static INNING_END_EMOTION_TYPE GetInningEndEmotionType(int homeScore, int awayScore, int inningScore, bool isHomeTeam, int inning)
        {
            int lead = isHomeTeam ? homeScore - awayScore : awayScore - homeScore;
            bool gaveUp = 0 < inningScore;

            if (lead <= 0)
            {
                if (gaveUp)
                    return INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT;
                return (-lead <= smallScoreGap) ? INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO : INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO;
            }

            if (Config.gameMaxInning <= inning)
                return gaveUp ? INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT : INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO;

            if (!gaveUp)
                return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO;
            if (smallScoreGap < inningScore)
                return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG;

            bool wasBigLead = smallScoreGap < lead + inningScore;
            bool isBigLead = smallScoreGap < lead;
            if (isBigLead)
                return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD;
            return wasBigLead ? INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE : INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD;
        }
    }
}
