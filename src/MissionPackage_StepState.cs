/// <summary>
/// None is 0 and NotPurchase is 1, then Lock through Error take 2 to 7 in order. Max is 8.
/// </summary>
public enum MissionPackage_StepState
{
    None = 0,
    NotPurchase = 1,
    Lock,               //해금 버튼
    Progress,
    Ready_Reward,       //수령 가능
    Ready_Over,
    Complete,
    Error,
    Max
}
