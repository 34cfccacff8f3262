/// <summary>
/// Plain data holder for one mail entry; its fields are set elsewhere.
/// </summary>
public class MailData 
{
	public int nMailUID;

	public int nMailType;

	public int nItemUID;

	public int nItemCount;

	public byte btConditionValue;

	public short  wRemainHour;
	
}
