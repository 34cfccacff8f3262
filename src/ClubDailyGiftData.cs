/// <summary>
/// One daily gift row, keyed by month and day, with experience and item reward pairs.
/// </summary>
public class ClubDailyGiftData
{
	public int month;
	public int day;
	public int expUID;
	public int expCount;
	public int rewardItem;
	public int rewardItemCount;
}
