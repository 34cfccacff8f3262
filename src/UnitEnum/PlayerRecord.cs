using UnityEngine;

namespace UnitEnum
{
    /// <summary>
    /// 기록 표시 목록
    /// </summary>
    public enum PlayerRecord
    {
        /// <summary>
        /// Batter records sit in 101 to 120 and pitcher records in 201 to 222, so a range test
        /// against the Min and Max markers tells which side a record belongs to.
        /// </summary>
        None = 0,
        B_MinRange = 100,
        B_Game,
        B_Bat,
        B_SacrificeHit,
        B_Hit1,
        B_Hit2,
        B_Hit3,
        B_Homerun,
        B_RBI,
        B_Runs,
        B_StrikeOut,
        B_Balls,
        B_BallD,
        B_StealTry,
        B_StealSuccess,

        /// <summary>
        /// These derived batting values come after the counted stats, in 115 to 120.
        /// </summary>
        B_AB,
        B_HIT,
        B_AVG,
        B_OBP,
        B_SLG,
        B_OPS,

        /// <summary>
        /// This is pinned to 121, one past B_OPS. A batter entry added above it without moving this
        /// value would also take 121, and C# accepts the duplicate.
        /// </summary>
        B_MaxRange = 121,

        /// <summary>
        /// This is pinned to 200, so pitcher values do not shift when batter entries are added.
        /// </summary>
        P_MinRange = 200,
        P_Game,
        P_Outs,
        P_Win,
        P_Lose,
        P_Save,
        P_OpponentBat,
        P_SacrificeHit,
        P_PHit,
        P_PHomerun,
        P_PRuns,
        P_PStrikeOut,
        P_Balls,
        P_BallD,
        P_QS,
        P_CG,
        P_SHO,
        P_Inning,
        P_BSD,
        P_ERA,
        P_OBA,
        P_WHIP,
        P_Hold,
        /// <summary>
        /// This is not pinned, so it becomes 223 and moves up by one for each entry added above it.
        /// </summary>
        P_MaxRange,

        /// <summary>
        /// The end of the record list, for loops over every kind.
        /// </summary>
        MAX = P_MaxRange,

        /// <summary>
        /// No pitcher kind picked.
        /// </summary>
        P_None = None,

        /// <summary>
        /// Award page kinds no game record holds (WAR, pitch speed); they show as no record.
        /// </summary>
        병_WAR = 300,
        투_WAR,
        투_구속,
    }
}
