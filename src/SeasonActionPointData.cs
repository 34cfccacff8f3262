/*
 * Value type that holds an action type, its point amount and a string ID, all set together by the
 * constructor.
 */
using UnityEngine;

public struct SeasonActionPointData
{
	public SeasonActionPointData(int type, int point, int stringID)
	{
		actionType = type;
		actionPoint = point;
		actionStringID = stringID;
	}

	public int actionType;
	public int actionPoint;
	public int actionStringID;
}
