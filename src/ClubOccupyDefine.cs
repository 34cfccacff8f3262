/// <summary>
/// The club occupation settings of ClubOccupyDefineTBL: column i of its single row holds the
/// value of member i.
/// </summary>
public enum ClubOccupyDefine
{
	Apply_CP = 0,
	PlayCount,
	TeamMemberMin,
	TeamMemberMax,
	MatchPlayerInfoOpenMoney,
	MatchPlayerInfoOpenMoneyType,
}
