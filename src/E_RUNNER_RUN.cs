/// <summary>
/// None is 0, RunFast 1 and RunSlow 2; TOTAL, 3, counts all three.
/// </summary>
public enum E_RUNNER_RUN
{
	None,
	
	RunFast,
	RunSlow,

	TOTAL
}
