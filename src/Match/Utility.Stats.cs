using UnityEngine;

namespace Match
{
    public static partial class Utility
    {
        // 스트라이크 존: its center on the plate (x across, y up) and its rect there.
        public static Vector2 strikeZoneCenter { get; private set; }
        public static Rect strikeZoneSize { get; private set; }

        // Sets the zone from the game config: width and height, centered at StrikeZonePosY over
        // the middle of the plate.
        public static void CalcStrikeZone()
        {
            float width = GameConfigTBL.GetData(GameConfigType.StrikeZoneWidth);
            float height = GameConfigTBL.GetData(GameConfigType.StrikeZoneHeight);
            float centerY = GameConfigTBL.GetData(GameConfigType.StrikeZonePosY);

            strikeZoneCenter = new Vector2(0.0f, centerY);
            strikeZoneSize = new Rect(-width * 0.5f, centerY - height * 0.5f, width, height);
        }

        // 스트라이크 판정: the point on the plate (x across, y up) is inside the zone.
        public static bool CheckStrikeZone(Vector2 pos)
        {
            Rect zone = strikeZoneSize;
            return zone.xMin <= pos.x && pos.x <= zone.xMax && zone.yMin <= pos.y && pos.y <= zone.yMax;
        }

        // 투구 코스: the cell of the 3x3 grid over the zone (index 0 top left, as in
        // PlayerStatus.GetRandomPitchPos); a point outside the zone counts in the nearest cell.
        public static PitchCourse GetPitchCourse(Vector2 pos)
        {
            Rect zone = strikeZoneSize;
            int column = Mathf.Clamp((int)((pos.x - zone.xMin) / (zone.width / 3.0f)), 0, 2);
            int row = Mathf.Clamp((int)((zone.yMax - pos.y) / (zone.height / 3.0f)), 0, 2);
            return (PitchCourse)(row * 3 + column);
        }

        // 능력치 보간: the value for a stat, 'best' at the top of the stat range and 'worst' at its
        // bottom, in line between.
        public static float CalcStatus(float best, float worst, float stat)
        {
            float min = GameCommonTBL.GetData(GameCommonData.DefaultStatMin);
            float max = GameCommonTBL.GetData(GameCommonData.DefaultStatMax);
            return Mathf.Lerp(worst, best, Ratio(min, max, stat));
        }

        // The same between two global constants.
        public static float CalcStatus(GlobalConstType best, GlobalConstType worst, float stat)
        {
            return CalcStatus(GlobalConstTBL.GetValue(best), GlobalConstTBL.GetValue(worst), stat);
        }

        // The same between two game rule values, and between two game config values.
        public static float CalcStatus(GameRuleData best, GameRuleData worst, float stat)
        {
            return CalcStatus(GameRuleTBL.GetData(best), GameRuleTBL.GetData(worst), stat);
        }

        public static float CalcStatus(GameConfigType best, GameConfigType worst, float stat)
        {
            return CalcStatus(GameConfigTBL.GetData(best), GameConfigTBL.GetData(worst), stat);
        }

        // The same over the stat range from minStat to maxStat.
        public static float CalcStatus(GlobalConstType best, GlobalConstType worst, float stat, float minStat, float maxStat)
        {
            return Mathf.Lerp(GlobalConstTBL.GetValue(worst), GlobalConstTBL.GetValue(best), Ratio(minStat, maxStat, stat));
        }
    }
}
