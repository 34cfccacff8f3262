/// <summary>
/// None is 0, so an unset MsgID is None.
/// </summary>
public enum MsgID
{
    None = 0,
    Ok,
    Cancel,
}

public enum MsgType
{
    Ok,
    OkCancel
}

/// <summary>
/// None is -1. CDNCheck is 0 and the steps run to GameServerLogin at 5, then Error 6 and End 7. An
/// unset field is CDNCheck, not None.
/// </summary>
public enum LoginSceneSeq
{
    None = -1,

    CDNCheck,
    Authentication,
    PatchResources,
    PatchComplete,
    ServerConnect,
    GameServerLogin,

    Error,
    End
}

public enum LogoSceneSeq
{
    Google = 0,
    FenreTo,
    End
}

public enum ITEM_FILTER
{
    RandomPack = 1,
    Package,
    Equip,
    Skill,
    Item,
    GameMoney = 101,
    Cash = 102,
    Mileage = 103,
    UserPack = 104,
}

/// <summary>
/// Values 1, 2, 4 and 8 look like bit flags, but the enum has no Flags attribute. Max is 9, one
/// past Item, not the count (4) or the combined mask (15).
/// </summary>
public enum ITEM_FILTER_TYPE
{
    Package = 1,
    RandomPack,
    Equip = 4,
    Item = 8,

    Max
}

/// <summary>
/// Totals are computed from the counts: TotalBatterCount 9 + 5 = 14, TotalBatterCountEx 9 + 6 = 15,
/// TotalPitcherCount 5 + 6 = 11, and TotalCount 14 + 11 = 25. TotalCount uses the five-sub batter
/// count, not the Ex one. Members sharing a value (5 and 6 each appear twice) compare equal.
/// </summary>
public enum LineupCountDefine
{
    /// <summary>
    /// 타자 라인업 카운트
    /// </summary>
    BatterLineupCount = 9,

    /// <summary>
    /// 투수 라인업 카운트
    /// </summary>
    PitcherLineupCount = 5,

    /// <summary>
    /// 5인로스터에 해당하는 대기 선수 라인업 카운트
    /// </summary>
    SubBatterLineupCount = 5,

    /// <summary>
    /// 6인 로터에 해당하는 대기 선수 라인업 카운트
    /// </summary>
    SubBatterLineupCountEx = 6,

    /// <summary>
    /// 6인로스터에 해당하는 대기 선수 라인업 카운트
    /// </summary>
    SubPitcherLineupCount = 6,

    /// <summary>
    /// 타자 선수 전체 카운트 
    /// </summary>
    TotalBatterCount = BatterLineupCount + SubBatterLineupCount,

    /// <summary>
    /// 타자 선수 전체 카운트 
    /// </summary>
    TotalBatterCountEx = BatterLineupCount + SubBatterLineupCountEx,

    /// <summary>
    /// 투수 선수 전체 카운트
    /// </summary>
    TotalPitcherCount = PitcherLineupCount + SubPitcherLineupCount,
    /// <summary>
    /// 전체 라인 UP 선수
    /// </summary>
    TotalCount = TotalBatterCount + TotalPitcherCount,
}

/// <summary>
/// 게임을 보다 디테일하게 조작할 수 있는 설정 모드
/// 추후 사용자 설정모드가 추가 될 수 있기 때문에 default 설정을 Expert로 설정
/// </summary>
public enum SettingLevelMode
{
	/// <summary>
	/// 초보자 모드에 적용되는 설정값
	/// </summary>
	[System.ComponentModel.Description(@"Normal")]
	Normal = 0,

	/// <summary>
	/// 일반유저에게 적용되는 설정값
	/// </summary>
	[System.ComponentModel.Description(@"Professional")]
	Professional,

	/// <summary>
	/// 전문유저에게 적용되는 설정값
	/// </summary>
	[System.ComponentModel.Description(@"Challenge")]
	Challenge,

	/// <summary>
	/// 고수유저에게 적용되는 설정값(가감없이 플레이 하고자 하는 설정)
	/// </summary>
	[System.ComponentModel.Description(@"Legend")]
	Legend,
}

public enum JudgeWinnerType
{
	/// <summary>
	/// 승
	/// </summary>
	Win = 0,

	/// <summary>
	/// 패
	/// </summary>
	Lose,

	/// <summary>
	/// 무
	/// </summary>
	Draw,
}

/// <summary>
/// MAX is 3 and counts the modes.
/// </summary>
public enum AUTO_PLAY_MODE
{
    MANUAL = 0,

	AUTO,
	QUICK,

	MAX
}

/// <summary>
/// Starts at 1, so an unset field (0) matches no tag.
/// </summary>
public enum MonthlyPassTag
{
    Basic = 1,
    Premium,
    Ruxury
}

public enum ROOM_LIST_MODE
{
	ALL = 0,
	ROOM_WAIT,
	ROOM_PLAYING,

	MAX
}
