/// <summary>
/// Donation option row with up to two club rewards.
/// </summary>
public class ClubDonateData
{
	public int uID;			 //UniqueID
	public int unit;         //재화명
	public int unitDesc;     //재화설명
	public int rewardID1;    //구단 보상 재화 uid1
	public int rewardValue1; //구단 보상 재화 개수 1
	public int rewardID2;    //구단 보상 재화 uid2
	public int rewardValue2; //구단 보상 재화 개수 2
}
