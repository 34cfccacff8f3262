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
            Vector3 floorPos;
            if (IsFloor_NotCheckFromSky(player.GetPosition(), rootPosition, out floorPos))
                player.playerObject.transform.position = rootPosition;
        }
    }
}
