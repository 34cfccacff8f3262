/// <summary>
/// The club settings of ClubDefineTBL: column i of its single row holds the value of member i.
/// </summary>
public enum ClubDefine
{
	Min_Members = 0,
	MaxSignUp,
	Found_Gold,
	Found_Cash,
	Donate_GoldMax,
	Donate_CashMax,
	LeaveWaitTime,
	DailyKick_CP,
}
