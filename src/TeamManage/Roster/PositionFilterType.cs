/*
 * Single positions DH through CP take values 0 to 11, followed by Usable (12), PosPitcher (13) and
 * PosBatter (14).
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum PositionFilterType
    {
        PosDH,
        PosC,
        Pos1B,
        Pos2B,
        Pos3B,
        PosSS,
        PosLF,
        PosCF,
        PosRF,
        PosSP,
        PosRP,
        PosCP,
        Usable,
        PosPitcher,
        PosBatter,
    }
}
