/*
 * Packs a player's rankings in fifteen batting and pitching records into one 64-bit value, four
 * bits per record, so each ranking holds 0 to 15. GetIndex maps a record type to its bit offset,
 * and SetRanking and GetRanking write and read that nibble. ToString prints the hex value followed
 * by every ranking above 0. The top nibble has no record mapped to it.
 */
using UnityEngine;


public struct PlayerRecRank
{
    // 8 value  * 4 bit( hex ) = 32 bit
    // 16 value * 4 bit( hex ) = 64 bit

    // b_avg        [0][0][0][0] [—————–]   (0b ~   3b)     0xF
    // b_hit        [0][0][0][0] [—————–]   (0b ~   7b)     0xF0
    // b_homerun    [0][0][0][0] [—————–]   (0b ~  11b)     0xF00
    // b_steal      [0][0][0][0] [—————–]   (0b ~  15b)     0xF000
    // b_rbi        [0][0][0][0] [—————–]   (0b ~  19b)     0xF0000
    // b_runs       [0][0][0][0] [—————–]   (0b ~  23b)     0xF00000
    // b_obp        [0][0][0][0] [—————–]   (0b ~  27b)     0xF000000
    // b_slg        [0][0][0][0] [—————–]   (0b ~  31b)     0xF0000000
    // p_win        [0][0][0][0] [—————–]   (0b ~  35b)     0xF00000000
    // p_save       [0][0][0][0] [—————–]   (0b ~  39b)     0xF000000000
    // p_whip       [0][0][0][0] [—————–]   (0b ~  43b)     0xF0000000000
    // p_inning     [0][0][0][0] [—————–]   (0b ~  47b)     0xF00000000000
    // p_pstrikeout [0][0][0][0] [—————–]   (0b ~  51b)     0xF000000000000
    // p_era        [0][0][0][0] [—————–]   (0b ~  55b)     0xF0000000000000
    // p_hold       [0][0][0][0] [—————–]   (0b ~  59b)     0xF00000000000000
    // p_xx         [0][0][0][0] [—————–]   (0b ~  63b)     0xF000000000000000

    public long value;

    /// <summary>
    /// Takes an already packed value as it is; no nibble is checked.
    /// </summary>
    public PlayerRecRank(long value)
    {
        this.value = value;
    }

    public void SetRanking(UnitEnum.PlayerRecord recType, int ranking)
    {
        int index = GetIndex(recType);
        // Record types outside the mapped fifteen change nothing.
        if(index < 0)
            return;
        
        // The mask is a long (0xFL), so shifts of 32 and above reach the upper half; an int mask
        // would wrap its shift count modulo 32. Example: SetRanking(B_HIT, 3) clears bits 4 to 7
        // and then ORs in 0x30.
        value &= ~(0xFL << index);
        // Only the low four bits of ranking survive, so 17 is stored as 1 and a negative ranking
        // also keeps just its low bits.
        value |=  ( (ranking & 0xFL) << index );
    }

    public int GetRanking(UnitEnum.PlayerRecord recType)
    {
        int index = GetIndex(recType);
        // Unmapped record types read as 0, the same as an unset ranking.
        if(index < 0)
            return 0;

        // Shifts the nibble down and masks it, so the result is always 0 to 15; for example, value
        // 0x30 with B_HIT gives 3.
        return (int)((value >> index) & 0xFL); 
    }

    private int GetIndex(UnitEnum.PlayerRecord recType)
    {
        // Offsets step by 4 in record order: batting records take bits 0 to 31 and pitching
        // records take bits 32 to 59.
        switch(recType)
        {
        case UnitEnum.PlayerRecord.B_AVG:            return 0;
        case UnitEnum.PlayerRecord.B_HIT:            return 4;
        case UnitEnum.PlayerRecord.B_Homerun:        return 8;
        case UnitEnum.PlayerRecord.B_StealSuccess:   return 12;
        case UnitEnum.PlayerRecord.B_RBI:            return 16;
        case UnitEnum.PlayerRecord.B_Runs:           return 20;
        case UnitEnum.PlayerRecord.B_OBP:            return 24;
        case UnitEnum.PlayerRecord.B_SLG:            return 28;

        case UnitEnum.PlayerRecord.P_Win:            return 32;
        case UnitEnum.PlayerRecord.P_Save:           return 36;
        case UnitEnum.PlayerRecord.P_WHIP:           return 40;
        case UnitEnum.PlayerRecord.P_Inning:         return 44;
        case UnitEnum.PlayerRecord.P_PStrikeOut:     return 48;
        case UnitEnum.PlayerRecord.P_ERA:            return 52;
        case UnitEnum.PlayerRecord.P_Hold:           return 56;
        }

        // -1 tells both callers to skip the record.
        return -1;
    }

    public string ToString()
    {
        string ret = string.Empty;

        int ranking = 0;
        UnitEnum.PlayerRecord recType = UnitEnum.PlayerRecord.None;

        
        recType = UnitEnum.PlayerRecord.B_AVG;       ranking = GetRanking(recType);
        // Each record adds ", Name(rank)" only when its ranking is above 0, so the text starts
        // with a comma whenever any ranking is set.
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_HIT;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_Homerun;   ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_StealSuccess; ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_RBI;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_Runs;      ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_OBP;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.B_SLG;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);

        recType = UnitEnum.PlayerRecord.P_Win;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_Save;      ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_WHIP;      ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_Inning;    ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_PStrikeOut; ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_ERA;       ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);
        recType = UnitEnum.PlayerRecord.P_Hold;      ranking = GetRanking(recType);
        if(0 < ranking) ret +=  string.Format(", {0}({1})", recType, ranking);

        // X16 pads the hex to 16 digits. Example: with only B_HIT at 3 the result is
        // "0x0000000000000030 , B_HIT(3)".
        return string.Format("0x{0:X16} {1}", value, ret);
    }
}
