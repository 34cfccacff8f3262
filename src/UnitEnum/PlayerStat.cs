using UnityEngine;

namespace UnitEnum
{
    /// <summary>
    /// 공통스탯 정의
    /// </summary>
    public enum PlayerStat
    {
        /// <summary>
        /// Values 1 to 7 are pitcher stats, 8 to 14 are batter stats, and Max is 15, the count
        /// including None.
        /// </summary>
        None,						// 0 미정의
        P_Power,					// 투수 힘
        P_Control,					// 투수 제구력 이동
        P_Movement,
        P_Speed,
        P_Stamina,
        P_Spirits,
        P_Recovery,
        B_RContact,					// 타자 오오타 대비 / 콘텍
        B_LContact,
        B_Power,					// 타자 파워
        B_Eye,						// 타자 선구안
        B_Speed,					// 타자 주루
        B_Defense,					// 타자 수비
        B_Throw,					// 타자 송구
        Max,
    }

    /// <summary>
    /// Base is 0. The other entries are stat sources, one per kind of bonus.
    /// </summary>
    public enum PlayerStatType
    {
        Base,
        Enchant,
        Training,
        Equip,
        Deck,
        Skill,
        Buff,
        Dynamic
    }
}
