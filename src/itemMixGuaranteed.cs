//==============================================================================
public class itemMixGuaranteed
{
	public int minvalue;
	public int maxvalue;
	public int costGold;
	public int costCash;
	/// <summary>
	/// Five flags, each false until set.
	/// </summary>
	public bool[] grade = new bool[5];
}
