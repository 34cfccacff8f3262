/// <summary>
/// What one club change (uID) costs in gold and in diamonds.
/// </summary>
public class ClubChangeData
{
	public int		uID;
	public float	GoldCount;
	public float	DiaCount;
}
