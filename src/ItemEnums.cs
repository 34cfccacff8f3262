/// <summary>
/// 홈런더비 버프 아이템: the four buffs a homerun game can start with, in the order the start
/// request sends their flags; Buff_Max counts them.
/// </summary>
public enum BuffItemEffectType
{
    Buff_Power = 0,
    Buff_Combo_Add,
    Buff_Combo_Shield,
    Buff_Time,

    Buff_Max
}

/// <summary>
/// 점령전 버프: a club occupation buff, by its slot number in the buff selection (0 to 3) and
/// its UniqueID in ClubOccupyBuffTBL.
/// </summary>
public enum ClubOccupyBuffType
{
}
