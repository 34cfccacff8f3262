namespace Club
{
    /// <summary>
    /// What a club buff acts on; the buffType column of ClubBuffTBL holds these values.
    /// </summary>
    public enum ClubBuffType
    {
        None = 0,
        Enchant_Satfy,          // 강화 비용 할인
        Enchant_Point,          // 강화 포인트 증가
        Training_Gold,          // 트레이닝 비용 할인
        Training_Time,          // 트레이닝 시간 단축
        Homerun_RewardGold,     // 홈런 모드 보상 골드 증가
        MAX,
    }
}
