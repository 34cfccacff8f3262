using UnityEngine;

namespace Match
{
    public static partial class GameUtil
    {
        // 변화 화살표: one arrow for each this much break (m), up to this many arrows.
        private const float breakPerArrow = 0.1f;
        private const int maxArrows = 3;

        // 스윙 타이밍: the place in the hitting window (0 early, 1 late) in five equal parts.
        public static SwingTiming ConvertTiming(float timingRatio)
        {
            return (SwingTiming)Mathf.Clamp((int)(timingRatio * 5f), (int)SwingTiming.VeryFast, (int)SwingTiming.VerySlow);
        }

        // 투구 방향 표시: how the pitcher's pitch of the slot breaks, seen from the plate. direction
        // 1 to 8 runs down, down-left, left, up-left, up, up-right, right, down-right (0 none);
        // curveCount is the number of arrows.
        public static void GetPitchDirIndicatorsData(PitchType pitchType, out byte direction, out byte curveCount)
        {
            direction = 0;
            curveCount = 0;

            Team team = Instance.gameMgr.defenseTeam;
            Player pitcher = team.pitcher;
            if (pitcher == null)
                return;
            BallData ballData = BallDataTBL.GetBallData(pitcher.playerStatus.GetPitchID(pitchType), team.isAI);
            if (ballData == null || ballData.count < 3)
                return;

            // The break: where the pitch ends against where it would end going on as it left the
            // hand. The path is laid out looking from the mound to the plate, so its x is the
            // plate's -x.
            Vector3 p0 = ballData.SPMax[0];
            Vector3 p1 = ballData.SPMax[1];
            Vector3 end = ballData.SPMax[ballData.count - 1];
            if (p1.z == p0.z)
                return;
            Vector3 straight = p0 + (p1 - p0) * ((end.z - p0.z) / (p1.z - p0.z));
            Vector2 brk = new Vector2(-(end.x - straight.x), end.y - straight.y);

            curveCount = (byte)Mathf.Clamp((int)(brk.magnitude / breakPerArrow), 0, maxArrows);
            if (curveCount == 0)
                return;

            int sector = Mathf.RoundToInt(Mathf.Atan2(brk.y, brk.x) * Mathf.Rad2Deg / 45f);
            direction = (byte)((((6 - sector) % 8) + 8) % 8 + 1);
        }

        // 최적 투구 위치: on a best release the marker goes from where the pitcher aimed to where
        // the ball crosses the plate as the pitch flies; false before it leaves the hand.
        public static bool GetBallPickingPosition(Vector2 indicatorPos, Vector2 zeroPos, out Vector3 position)
        {
            float ratio = Instance.gameMgr.ballMgr.pitchRatio;
            position = indicatorPos + (zeroPos - indicatorPos) * Mathf.Clamp01(ratio);
            return 0f < ratio;
        }

        // 타이밍 원: on a failed release a ring around the zone closes from twice its size to the
        // zone itself as the pitch comes in; its size in NGUI pixels.
        public static Vector2 CalcBatterTimingSize()
        {
            Rect zone = Utility.strikeZoneSize;
            float scale = 2f - Mathf.Clamp01(Instance.gameMgr.ballMgr.pitchRatio);
            Vector2 center = Utility.strikeZoneCenter;
            Vector2 half = new Vector2(zone.width, zone.height) * (scale * 0.5f);
            Vector3 screenMin = GameWorldToScreen(center - half);
            Vector3 screenMax = GameWorldToScreen(center + half);
            return (Vector2)(screenMax - screenMin) * resolutionToWorld;
        }
    }
}
