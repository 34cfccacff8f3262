/// <summary>
/// Shared enumerations, plus a few callback delegates and one result struct, name difficulty
/// levels, tuning and rule-table keys, shop and item categories, hit-ball outcomes, intersection
/// rays, layers, input and network events. Many enums are implicit runs from zero that end in a Max
/// member whose value is the member count, so declaration order is part of each value. Others use
/// explicit sparse numbers, or a None or INVALID sentinel at -1 that sits outside the counted
/// range. Several members are aliases that share another member's value, and an implicit member
/// after an alias continues from the alias.
/// </summary>
public enum GlobalConstLevel
{
	VeryEasy = 0,
	Easy = 1,
	Normal = 2,
	/// <summary>
	/// Original is an alias with the same value 2 as Normal, so a switch cannot list both as case
	/// labels, and ToString on 2 may give either name.
	/// </summary>
	Original = Normal,	// the level a match is set at when the tables load
	Hard = 3,
	VeryHard = 4,
	CakeWalk = 5,
	/// <summary>
	/// Max is 6, one past CakeWalk; because Original shares 2, the distinct levels are the six
	/// values 0 to 5.
	/// </summary>
	Max
}

/// <summary>
/// Implicit values in declaration order, and Max is 96, the key count. Hit_Focus_MAX (44) is an
/// ordinary key, not a bound.
/// </summary>
public enum GlobalConstType
{
	Hit_Timming_FAIL,
	Hit_Timming_NORMAL,
	Hit_Timming_POWER,
	Hit_Timming_BEST,

	Swing_CASE1,
	Swing_CASE2,
	Swing_CASE3,
	Swing_CASE4,

	Swing_0B0S,
	Swing_0B2S,
	Swing_3B1S,
	Swing_3B2S,
	Swing_2B0S,
	Swing_3B0S,

	Swing_PITCHING_BEST,
	Swing_PITCHING_POWER,
	Swing_PITCHING_NORMAL,
	Swing_PITCHING_FAIL,
	Swing_PITCHING_BEST_BALL,
	Swing_PITCHING_POWER_BALL,
	Swing_PITCHING_NORMAL_BALL,
	Swing_PITCHING_FAIL_BALL,

	Swing_LOCATION_CENTER_C,
	Swing_LOCATION_CENTER_H,
	Swing_LOCATION_CENTER_L,
	Swing_LOCATION_IN_C,
	Swing_LOCATION_IN_H,
	Swing_LOCATION_IN_L,
	Swing_LOCATION_OUT_C,
	Swing_LOCATION_OUT_H,
	Swing_LOCATION_OUT_L,

	Swing_STRIKE_SWING_EYE_MAX,
	Swing_STRIKE_SWING_EYE_MIN,
	Swing_BALL_SWING_EYE_MAX,
	Swing_BALL_SWING_EYE_MIN,

	Swing_BALL_DISTANCE_AREA1,
	Swing_BALL_DISTANCE_AREA2,
	Swing_BALL_DISTANCE_AREA3,
	Swing_BALL_DISTANCE_AREA4,
	Swing_BALL_DISTANCE_AREA5,

	Hit_Focus_FAIL,
	Hit_Focus_NORMAL,
	Hit_Focus_POWER,
	Hit_Focus_BEST,
	Hit_Focus_MAX,

	AI_1BRunner_Hold_PROTAGE_MIN,
	AI_1BRunner_Hold_PROTAGE_MAX,
	AI_2BRunner_Hold_PROTAGE_MIN,
	AI_2BRunner_Hold_PROTAGE_MAX,
	AI_3BRunner_Hold_PROTAGE_MIN,
	AI_3BRunner_Hold_PROTAGE_MAX,

	AIPitcherControl_MAX_BEST,
	AIPitcherControl_MIN_BEST,
	AIPitcherControl_MAX_POWER,
	AIPitcherControl_MIN_POWER,
	AIPitcherControl_MAX_NORMAL,
	AIPitcherControl_MIN_NORMAL,

	AIPitchingInside_0S2B,
	AIPitchingInside_0S3B,
	AIPitchingInside_1S3B,
	AIPitchingInside_2S3B,
	AIPitchingInside_2S0B,
	AIPitchingInside_def,
	AIPitchingInside_First,

	Best_Reaction_Time_Infielder,
	Worst_Reaction_Time_Infielder,
	Best_Reaction_Time_Outfielder,
	Worst_Reaction_Time_Outfielder,
	CenterPitchingRatio,
	ContactBallTrackingMax,
	ContactBallTrackingMin,

	PitchingGage_Charging_Time,

	BattingZone_Size,

	MissSwing_Default_Stat,

	MissSwing_SPD_MAX,
	MissSwing_SPD_MIN,
	MissSwing_POW_MAX,
	MissSwing_POW_MIN,
	MissSwing_CON_MAX,
	MissSwing_CON_MIN,
	MissSwing_MOV_MAX,
	MissSwing_MOV_MIN,

	AIPitchControl_FAIL,
	AIPitchControl_Normal,
	AIPitchControl_Power,
	AIPitchControl_Best,
	AIPitchingInside_STRIKE_MAX,
	AIPitchingInside_STRIKE_MIN,
	AIPitchingInside_BALL_MAX,
	AIPitchingInside_BALL_MIN,

	Swing_LOCATION_OUTSIDE_HIGH_LEFT,
	Swing_LOCATION_OUTSIDE_HIGH_RIGHT,
	Swing_LOCATION_OUTSIDE_LEFT,
	Swing_LOCATION_OUTSIDE_RIGHT,
	Swing_LOCATION_OUTSIDE_LOW_LEFT,
	Swing_LOCATION_OUTSIDE_LOW_RIGHT,
	Max
}

/// <summary>
/// Keys are numbered implicitly from 0 in declaration order, so inserting or moving a key shifts
/// the value of every key after it.
/// </summary>
public enum GameRuleData
{
	HoldStaminaMinus,
	StaminaWarning,
	StaminaWarningSection,
	ButtonDisableTime,
	PickOffLimitCount,
	ChangePitcherStamina,

	Normal_Control_Miss,
	PowerPitching_Miss,
	PowerPitching_Miss_Min,
	FailPitching_Miss,

	Gauge_Charging_Speed,

	// 피칭 미터기 시퀀스 성공기준 값
	Normal_Piching_Power_Min,
	Normal_Piching_Power_Max,
	Max_Piching_Power_Min,
	Max_Piching_Power_Max,
	Power_Piching_Power_Min,
	Power_Piching_Power_Max,
	Fail_Piching_Power_Min,
	Fail_Piching_Power_Max,

	// 피칭 미터기 시퀀스 상수값
	Best_Gauge_Const,
	Power_Gauge_Const,

	// 피칭 미터기 시퀀스 BASE 컨트롤 감소폭 범위
	Normal_Decrease_Con_Min,
	Normal_Decrease_Con_Max,
	Best_Decrease_Con_Min,
	Best_Decrease_Con_Max,
	Power_Decrease_Con_Min,
	Power_Decrease_Con_Max,
	Fail_Decrease_Con_Min,
	Fail_Decrease_Con_Max,

	Hit_Decrease_Con,
	HR_Decrease_Con,

	Mental_Tension_Const,
	Mental_Tension_Runner_Speed,

	Fullcount_StaminaMinus_Protage,

	//체력 회복 배율 변수 처리
	RECOVERY_INN_PROTAGE_MAX,

	RECOVERY_INN_PROTAGE_MIN,

	RECOVERY_INN_VARIABLE_BASIC,

	RECOVERY_INN_VARIABLE_DECREASE_CON,

	RECOVERY_INN_BASIC,

	RECOVERY_INN_LIMIT,

	/// <summary>
	/// Max is 40, one past RECOVERY_INN_LIMIT at 39, and equals the key count.
	/// </summary>
	Max
}

public enum GameRuleLevel
{
	VeryEasy = 0,
	Easy = 1,
	Normal = 2,
	Hard = 3,
	VeryHard = 4,

	/// <summary>
	/// Max is set to 5 explicitly, one past VeryHard; unlike GlobalConstLevel there is no CakeWalk
	/// level here.
	/// </summary>
	Max = 5
}

/// <summary>
/// Values are explicit and sparse, with gaps such as 9 and 23 to 30 and a separate group from 101,
/// so they cannot serve as dense array indexes; effect_none is 999.
/// </summary>
public enum ITEM_EFFECT_CATEGORY
{
	PlayerPack = 1,
	SkillPack = 2,
	GameMoneyPack = 3,
	Package = 4,
	Uniform = 5,
	TeamEquip = 6,
	PlayerEquip = 7,
	Skill = 8,

	Condition = 10,
	StaminaItem = 11,
	ExpItem = 12,
	VersusTicket = 13,
	SimulTicket = 14,
	QuickTicket = 15,
	RouletteGoldItem = 16,
	RouletteCashItem = 17,
	TeamChange = 18,
	HomerunTicket = 19,
	TraiingHelpItem = 20,
	Trainer = 21,

	Club = 22,

	EquipUpgradeItem = 31,
	EquipExpUpItem = 32,

	GameMoney = 101,
	Cash = 102,
	Mileage = 103,
	UserPack = 104,
	PieceBox = 105,
	PlayerPiece = 106,
	OptionCardPack = 110,
	CPIFreeCash = 998,

	effect_none = 999,
}

public enum GoodsCategory
{
	Hot,
	Package,
	PlayerPack,
	Item,
	Uniform,
	Mileage,
	Charge,
	ComebackPakage,
	Monthly,
	Chain,
	MissionPackage,
	Club,
	ClubPlayerPack,
	ClubItem,
	ClubOccupy,		//구단 점령
	Spacial,
	/// <summary>
	/// Max is 16, one past Spacial at 15.
	/// </summary>
	Max,
}

public enum GoodsEventType
{
	None = 0,
	TotalCount = 1,
	Period = 2,
	PersonalCount = 3,

	FreeNormal = 4,		//무료 후보 선수팩

	FreeLuxury = 5,		//무료 명예의 전당팩

	FreeForce = 6 ,		//강제패키지용
}

public enum GoodsTagType 
{
	None = 0,
	Red,
	Orange,
	Yellow,
	Green,
	Blue
}

public enum GoodsBuyMethod
{
	None = 0,
	Gold,
	Diamond,
	Mileage,
	Directly,
	ClubGold,
}

public enum HITBALL_CATCH_TYPE
{
	None = 0,
    EasyInfieldFly,
    HardInfieldFly,
    InfieldLineDrive,
    EasyOutfieldFly_Short,
    EasyOutfieldFly_Long,
    HardOutfieldFly,
    BatterFlyOut = HardOutfieldFly,
    /// <summary>
    /// Takes 7, because an implicit value is one more than the member before it, here the alias
    /// BatterFlyOut at 6.
    /// </summary>
    EasyInfieldGround,
    HardInfieldGround,
    InfieldGroundHit,
    OutfieldHit_Short,
    OutfieldHit_Long,
    HomeRun,
    /// <summary>
    /// OutfieldHR is an alias for HomeRun at 12, so the next member, InfieldHit_Pitcher, is 13.
    /// </summary>
    OutfieldHR = HomeRun,
    // 투수 앞 내야 안타
    InfieldHit_Pitcher,
    /// <summary>
    /// Max equals InfieldHit_Pitcher (13), the last value itself rather than one past it, so a
    /// table indexed by value from None needs Max + 1 = 14 slots.
    /// </summary>
    Max = InfieldHit_Pitcher,

    /// <summary>
    /// INVALID is -1, below None, so it lies outside 0 to Max.
    /// </summary>
    INVALID = -1,
}

public enum HOTTIME_EVENT_TYPE
{
	Gold = 0,
	EXP,
	PlayCount,
}

public enum HOTTIME_TYPE
{
	/// <summary>
	/// None is -1 so that Season starts at 0.
	/// </summary>
	None = -1,
	Season,
	Versus_Action,
	Versus_Simulation,
}

public enum HitParamType
{
	ContactLowDegree = 0,
	ContactMidDegree,
	ContactHighDegree,

	ContactExtLowDegree,
	ContactExtMidDegree,
	ContactExtHighDegree,

	ContactLeftDegree,
	ContactCenterDegree,
	ContactRightDegree,

	ContactExtLeftDegree,
	ContactExtCenterDegree,
	ContactExtRightDegree,

	SwingPowerLRMax,
	SwingPowerLRMin,
	SwingPowerLHMax,
	SwingPowerLHMin,
	/// <summary>
	/// Max is 16: twelve contact-degree keys plus four swing-power keys.
	/// </summary>
	Max
};

public enum INNING_END_EMOTION_TYPE
{
	None = 0,
	ON_WIN_LOSE_POINT_ZERO,
	ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD,
	ON_WIN_LOSE_POINT_SMALL_BIG_LEAD,
	ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE,
	ON_WIN_LOSE_POINT_BIG,
	ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO,
	ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO,
	ON_LOSE_LOSE_POINT,
	ON_FINAL_WIN_LOSE_POINT_ZERO,
	ON_FINAL_WIN_LOSE_POINT,
}

public enum INTERSECTION_RAY_INDEX
{
	eIRI_1ST = 0,
	eIRI_2ND,
	eIRI_3RD,
	eIRI_4TH,
	eIRI_5TH,
	eIRI_6TH,
	eIRI_7TH,
	eIRI_8TH,
	/// <summary>
	/// eIRI_MAX is 8, the number of ray indexes.
	/// </summary>
	eIRI_MAX,
}

public enum NETWORK_ACTION
{
	eNET_ONCONNECT = 0,
	eNET_RECV_TCP,
	eNET_RECV_UDP,
	eNET_ONDISCONNECT,
	/// <summary>
	/// eNET_MAX is 4, the number of action kinds.
	/// </summary>
	eNET_MAX,
}

public enum ObjectReportType
{
	BallImpact = 0,	//수비수 비공 충돌
	BallEnd,	//비공 최종 지점 도착
	BallDead,	// 비공 사망
	BallInfieldFlyJudgeTiming, // 내야 플라이 판정 시점
            /// <summary>
            /// Max is 4, one past BallInfieldFlyJudgeTiming.
            /// </summary>
            Max,
}

/// <summary>
/// Values are Unity layer numbers 0 to 15; the mask bit for a layer is 1 shifted left by its value,
/// so Floor (10) gives 1024.
/// </summary>
public enum GameObjectLayer
{
	Default = 0,
	TransparentFX = 1,
	IgnoreRaycast = 2,
	Layer3 = 3,
	Water = 4,
	Layer5 = 5,
	Layer6 = 6,
	Layer7 = 7,
	_3D = 8,
	UI = 9,
	Floor = 10,
	Shadow = 11,
	InvCollision = 12,
	VisCollision = 13,
	UI_Main = 14,
	UI_3D = 15,
}

public enum GameSpeedType
{
	Versus_Speed = 0,
	Versus_Throw_Speed,
	Versus_Defense_Speed,
	AutoPlay_Speed,
	AutoPlay_Throw_Speed,
	AutoPlay_Defense_Speed,
	ManualPlay_Speed,
	ManualPlay_Throw_Speed,
	ManualPlay_Defense_Speed,
	/// <summary>
	/// Max is 9, three play modes times three speed kinds, laid out so that a value is mode * 3 +
	/// kind; for example AutoPlay_Defense_Speed = 1 * 3 + 2 = 5.
	/// </summary>
	Max
}

public delegate UnityEngine.Vector3 GetFrontDelegate();

public enum IAPErrorCode
{
	Success = 0,
	UnablePurchase = 1,
	PurchaseOverflow = 2,
	FenretoIAP_Maintance = 3,
	/// <summary>
	/// Error is 100, set apart from the specific codes 0 to 3, so it is not a count of them.
	/// </summary>
	Error = 100,
}

public enum ITEM_BOX_OBJECT
{
	player = 0,
	item,
	/// <summary>
	/// Max is 2, the count of player and item.
	/// </summary>
	Max
}

public enum InputType
{
	/// <summary>
	/// None is -1 so that the input kinds start at 0.
	/// </summary>
	None = -1,
	Input_Touch = 0,
	Input_Mouse,
}

public delegate void LookAtDelegate(UnityEngine.Vector3 pos);

public enum MOVE_CATCH_TYPE
{
	None = 0,
	Step,
	Tag,

	/// <summary>
	/// NONE is an alias of None; both are 0, so either spelling compares equal.
	/// </summary>
	NONE = None,
}

public delegate float ManagerTimeDelegate();

public enum MeshAttribute
{
	NN_Normal = 0,
	IR_WireMesh,
	HD_Cement,
	FS_Fence,
	WB_Web,
	MD_Mound,
	HR_HomerunChecker,
	HD_Stand,
	OT_Stadium,
	TG_Target,
	Max
}

public delegate void MotionTriggerDelegate(string TriggerName);

/// <summary>
/// Left, Right and Middle are 0, 1 and 2, the button numbers that Unity's Input.GetMouseButton
/// uses; None at -1 lies outside them.
/// </summary>
public enum MouseButton
{
	None = -1,
	Left = 0,
	Right,
	Middle,
}

/// <summary>
/// This is a struct, so a default instance has bResult false, a null strErrorMessage and ServerType
/// at its zero value, and assignment copies all three fields.
/// </summary>
public struct NetworkResult
{
	public bool bResult;
	public string strErrorMessage;
	public SERVER_TYPE ServerType;
}

public enum NotiType
{
	Notification = 0,
	Question,
	Alert,
}
