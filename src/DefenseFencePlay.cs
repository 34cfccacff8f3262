/// <summary>
/// Plain data holder: a direct-catch flag and four timing floats, with no behaviour.
/// </summary>
public class DefenseFencePlay
{
	public bool DirectCatch;

	public float FirstStopTime;

	public float CatchStartTime;

	public float CatchReachTime;

	public float CatchTime;
}
