/// <summary>
/// The scripted situation a tutorial match starts from. Each pair holds the user's side at 0 and
/// the AI's at 1: team numbers, score, starting pitcher slot, batter and condition.
/// </summary>
public class TutorialInGameData {
	public int[] TeamID = new int[2];
	public int[] Score = new int[2];
	public int StartInning;
	public int Starthalf;
	public int StrikeCount;
	public int BallCount;
	public int OutCount;
	public int Runner;
	public int[] Pitcher = new int[2];
	public int[] Batter = new int[2];
	public int[] Condition = new int[2];
}
