/// <summary>
/// None is 0; SO1 and SO2 are 1 and 2, and SOC1 to SOC5 are 3 to 7.
/// </summary>
public enum E_PITCHER_SO_TYPE
{
	None,
	SO1,
	SO2,
	
	SOC1,
	SOC2,
	SOC3,
	SOC4,
	SOC5
}
