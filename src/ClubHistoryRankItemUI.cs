/// <summary>
/// 구단 순위표 시즌 기록 보상 아이템 슬롯.
/// </summary>
public class ClubHistoryRankItemUI : UIBase
{
}
