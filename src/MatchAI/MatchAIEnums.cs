// The match's own enums and constant holders: ball catching, runners, the AI constant tables,
// the camera, commentary and shadows. Where a table column or a caller's arithmetic fixes a
// value, the value is pinned and the comment says why.

/// <summary>
/// The side a fielder catches on. Front/Back are the catches in line with the ball; the combined
/// values are the catches a half turn off that line.
/// </summary>
public enum BALL_CATCH_DIRECTION
{
	None = 0,

	Front,
	Back,
	ForeHand,
	BackHand,

	Front_ForeHand,
	Front_BackHand,
	Back_ForeHand,
	Back_BackHand,
}

/// <summary>
/// What the catching fielder receives: a batted ball, a throw, a pitch, or a base touch.
/// </summary>
public enum BALL_CATCH_TYPE
{
	None = 0,

	Hitball,
	ThrowBall,
	ThrowBall_Error,
	PitcherThrowBall,

	Step,
	BaseStep,
	BaseStep_Tag,
	RunBaseCatch,
	RunBaseTag,
}

/// <summary>
/// Height band of the ball at the catch point, lowest first.
/// </summary>
public enum BALL_CATCH_HEIGHT
{
	Ground = 0,
	Low,
	Front,
	High,
	TooHigh,
}

/// <summary>
/// How a fielder runs in to the catch point.
/// </summary>
public enum BALL_CATCH_MOVE_TYPE
{
	DefaultRun = 0,
	FullSpeed,
	FullSpeedStop,
	SlowDown,
}

/// <summary>
/// Runners on base, one bit per base (1B = 1, 2B = 2, 3B = 4). AISituationTBL reads these as
/// numbers, and -1 there means "any".
/// </summary>
public enum BaseRunnerState
{
	None = 0,
	Base1B = 1,
	Base2B = 2,
	Base1B2B = 3,
	Base3B = 4,
	Base1B3B = 5,
	Base2B3B = 6,
	BaseFull = 7,

	Total = 8,
}

/// <summary>
/// What a batter-runner or runner is doing on the bases.
/// </summary>
public enum AttackStatus
{
	// From 1: a new runner's AI holds none, so PlayerAIAttack.Init's wait sets his bases from his role.
	wait = 1,
	leadreturn,
	steal,
	halfway,
	run,
	runStop,
	runSlowmovePos,
	turn,
	reach,
	returnbase,
	homebaseEnoughReach,
	walkTo1B,
	moveStop,
	moveDugout,
}

public static class AttackConst
{
	/// <summary>
	/// Marks a base or index that has not been chosen.
	/// </summary>
	public const int invalidNumber = -1;
}

/// <summary>
/// The fielders' throw motions that the throw AI tells apart. A fielder's fast throw motion is
/// kept as the E_DEF_THROW_TYPE_NEW code (family x 100 + variant, e.g. 703 a hook turn), so these
/// are int codes of that numbering.
/// </summary>
public static class DefenseConst
{
	// 토스 (6xx)
	public const int THROW_MOTION_TOSS_OVER_1B		= 602;
	public const int THROW_MOTION_TOSS_OVER_2B		= 603;
	public const int THROW_MOTION_TOSS_OVER_3B		= 604;
	public const int THROW_MOTION_TOSS_OVER_SS		= 605;
	public const int THROW_MOTION_TOSS_OVER_3B_TURN	= 606;
	public const int THROW_MOTION_TOSS_OVER_2B_TURN	= 608;
	public const int THROW_MOTION_TOSS_OVER_SS_TURN	= 609;
	public const int THROW_MOTION_TOSS_OVER_B3_BACK	= 610;
	public const int THROW_MOTION_TOSS_SIDE_3B		= 611;

	// 사이드 스로 (5xx)
	public const int THROW_MOTION_THROW_SIDE_1B			= 501;
	public const int THROW_MOTION_THROW_SIDE_2B			= 502;
	public const int THROW_MOTION_THROW_SIDE_RIGHT_1B	= 503;
	public const int THROW_MOTION_THROW_SIDE_RIGHT_3B	= 504;
	public const int THROW_MOTION_THROW_SIDE_RIGHT_SS	= 505;

	// 백사이드 (4xx)
	public const int THROW_MOTION_THROW_REVERSE		= 401;

	// 베이스 스텝 (8xx)
	public const int THROW_MOTION_GO_TO_NEXTBASE	= 801;

	// 무릎 (10xx)
	public const int THROW_MOTION_THROW_KNEE		= 1001;
	public const int THROW_MOTION_THROW_KNEE_2B		= 1002;
	public const int THROW_MOTION_THROW_KNEE_3B		= 1003;

	// 쉬운 송구 (12xx)
	public const int THROW_MOTION_THROW_EASY_BALL		= 1201;
	public const int THROW_MOTION_THROW_EASY_BALL_2B	= 1202;

	// 저글링 (15xx)
	public const int THROW_MOTION_THROW_JUGGLIGN_01	= 1501;
}

/// <summary>
/// Columns of the AIDefenseConst table row, in file order (AIDefenseConstTBL stores column i in
/// slot i).
/// </summary>
public enum AIDefenseConstantsType
{
	First_Defense_Time = 0,
	Third_Defense_Time,

	Best_Reaction_Time_Infielder,
	Worst_Reaction_Time_Infielder,
	Non_Reaction_Time_Infielder,
	Best_Reaction_Time_Outfielder,
	Worst_Reaction_Time_Outfielder,
	Non_Reaction_Time_Outfielder,
	Non_Catcher_Reaction_Time,

	Best_Run_100Meter_Time,
	Worst_Run_100Meter_Time,
	Best_Run_Offset,
	Worst_Run_Offset,
	Non_Run_Offset,

	Throw_Best_Speed,
	Throw_Worst_Speed,
	Side_Throw_Speed,
	Knee_Throw_Speed,
	Turn_Throw_Speed,
	BaseJump_Throw_Speed,

	Best_Direct_Throw_Limit,
	Worst_Direct_Throw_Limit,
	Non_Direct_Throw_Limit,
	Infielder_Distance_Limit,

	Default_Formation_ID,
	HomeRun_Formation_ID,

	PITCHER_DEFENSE_STAT,
	PITCHER_SPEED_STAT,
	PITCHER_THROW_STAT,

	INFIELDFLY_CALL_TIME,

	INFIELD_THR_ERR_PROTAGE_MIN,
	INFIELD_THR_ERR_PROTAGE_MAX,
	OUTFIELD_THR_ERR_PROTAGE_MIN,
	OUTFIELD_THR_ERR_PROTAGE_MAX,
	JUG_ERR_PROTAGE_MIN,
	JUG_ERR_PROTAGE_MAX,
	JUG_ERR_TIME_LIMIT,

	ONEBOUND_TO1B_DISTANCE_MIN,
	ONEBOUND_TO1B_DISTANCE_MAX,
	ONEBOUND_TO1B_RATE_MIN,
	ONEBOUND_TO1B_RATE_MAX,
	ONEBOUND_TO2B_DISTANCE_MIN,
	ONEBOUND_TO2B_DISTANCE_MAX,
	ONEBOUND_TO2B_RATE_MIN,
	ONEBOUND_TO2B_RATE_MAX,
	ONEBOUND_TO3B_DISTANCE_MIN,
	ONEBOUND_TO3B_DISTANCE_MAX,
	ONEBOUND_TO3B_RATE_MIN,
	ONEBOUND_TO3B_RATE_MAX,
	ONEBOUND_TOHOME_DISTANCE_MIN,
	ONEBOUND_TOHOME_DISTANCE_MAX,
	ONEBOUND_TOHOME_RATE_MIN,
	ONEBOUND_TOHOME_RATE_MAX,

	FENCE_CATCH_HEIGHT_MIN,
	FENCE_CATCH_HEIGHT_MAX,
	FENCE_CATCH_TRY,
	FENCE_CATCH_GIVEUP,
	FENCE_CATCH_SUCCESS_MIN,
	FENCE_CATCH_SUCCESS_MAX,
	FENCE_CATCH_DIRECTION_COUNT,
	FENCE_CATCH_DIRECTION_RATE,
	FENCE_CATCH_TRY_DIRECTION_COUNT,
	FENCE_CATCH_TRY_DIRECTION_RATE,
	FENCE_CATCH_GIVEUP_DIRECTION_COUNT,
	FENCE_CATCH_GIVEUP_DIRECTION_RATE,

	FENCEPLAY_DELAY_MIN,
	FENCEPLAY_DELAY_MAX,
	FENCEPLAY_BACKUP_DISTANCE_MIN,
	FENCEPLAY_BACKUP_DISTANCE_MAX,
	FENCEPLAY_DECREASE_SPEED_RATE,
}

/// <summary>
/// Columns of the AIRunnerConst table row. PlayerAIAttack.CalcRunnerSpeed reads the overrun
/// speed revisions by offset: the batter's four legs from 6, a runner's four legs from 10.
/// </summary>
public enum AIRunnerConstType
{
	LEAD_DEFAULT_DISTANCE = 0,
	LEAD_MAXIMUM_DISTANCE,
	BestBaseRun100MeterTime,
	WorstBaseRun100MeterTime,
	BestNextBaseRunJudgmentRange,
	WorstNextBaseRunJudgmentRange,

	RunnerSpeedRevision1_B = 6,
	RunnerSpeedRevision2_B,
	RunnerSpeedRevision3_B,
	RunnerSpeedRevision4_B,

	RunnerSpeedRevision1 = 10,
	RunnerSpeedRevision2,
	RunnerSpeedRevision3,
	RunnerSpeedRevision4,

	NextBaseRunJudgment = 14,
	ADVANCE_Run_Min,
	ADVANCE_Run_Max,
	Non_Force_Run_Min,
	Non_Force_Run_Max,
	Halfway_FlyBall_Range_Min,
	Halfway_FlyBall_Range_Max,
	Halfway_Distance_near,
	Halfway_Distance_normal,
	Halfway_Distance_far,
	Advance_Input_Length,
	Return_Input_Length,
	HeadFirstSliding,
	LEAD_DECREASE_BEST_MIN,
	LEAD_DECREASE_BEST_MAX,
	LEAD_DECREASE_WORST_MIN,
	LEAD_DECREASE_WORST_MAX,
	LEAD_RETURN_RATE_BEST,
	LEAD_RETURN_RATE_WORST,
	LEAD_TAGMOTION_TIME,
	Best_LeadOff_Return_Speed,
	Worst_LeadOff_Return_Speed,
	STEAL_SUCCESS_PROTAGE,
	TAGUP_2_3_OFFSET,
	TAGUP_3_H_OFFSET,
	USE_OVERRUN_PATH_OFFSET,
}

/// <summary>
/// Columns of the AISimulationData table row: each rate of the simulated match as a min/max pair.
/// </summary>
public enum AISimulationDataType
{
	APM_DEFAULT_VALUE_MIN = 0,
	APM_DEFAULT_VALUE_MAX,
	APM_PITCHING_COUNT_MIN,
	APM_PITCHING_COUNT_MAX,
	APM_OUT_PER_MIN,
	APM_OUT_PER_MAX,
	APM_OUT_K_PER_MIN,
	APM_OUT_K_PER_MAX,
	APM_OUT_I_PER_MIN,
	APM_OUT_I_PER_MAX,
	APM_OUT_InD_PER_MIN,
	APM_OUT_InD_PER_MAX,
	APM_BB_PER_MIN,
	APM_BB_PER_MAX,
	APM_HB_PER_MIN,
	APM_HB_PER_MAX,
	APM_HIT_2B_PER_MIN,
	APM_HIT_2B_PER_MAX,
	APM_HIT_3B_PER_MIN,
	APM_HIT_3B_PER_MAX,
	APM_HIT_HR_PER_MIN,
	APM_HIT_HR_PER_MAX,
	APM_HIT_PLUSBASE_TRY_PER_MIN,
	APM_HIT_PLUSBASE_TRY_PER_MAX,
	APM_HIT_PLUSBASE_SUC_PER_MIN,
	APM_HIT_PLUSBASE_SUC_PER_MAX,
	APM_OUT_I_RUN_TRY_PER_MIN,
	APM_OUT_I_RUN_TRY_PER_MAX,
	APM_OUT_I_RUN_SUC_PER_MIN,
	APM_OUT_I_RUN_SUC_PER_MAX,
	APM_OUT_O_RUN_TRY_PER_MIN,
	APM_OUT_O_RUN_TRY_PER_MAX,
	APM_OUT_O_RUN_SUC_PER_MIN,
	APM_OUT_O_RUN_SUC_PER_MAX,
	APM_OUT_O_HOME_TRY_PER_MIN,
	APM_OUT_O_HOME_TRY_PER_MAX,
	APM_OUT_O_HOME_SUC_PER_MIN,
	APM_OUT_O_HOME_SUC_PER_MAX,
	APM_STEAL_1BR_TRY_PER_MIN,
	APM_STEAL_1BR_TRY_PER_MAX,
	APM_STEAL_1BR_SUC_PER_MIN,
	APM_STEAL_1BR_SUC_PER_MAX,
	APM_STEAL_2BR_TRY_PER_MIN,
	APM_STEAL_2BR_TRY_PER_MAX,
	APM_STEAL_2BR_SUC_PER_MIN,
	APM_STEAL_2BR_SUC_PER_MAX,
	APM_STEAL_3BR_TRY_PER_MIN,
	APM_STEAL_3BR_TRY_PER_MAX,
	APM_STEAL_3BR_SUC_PER_MIN,
	APM_STEAL_3BR_SUC_PER_MAX,
	APM_ERROR_COUNT_MIN,
	APM_ERROR_COUNT_MAX,
}

/// <summary>
/// The four swing cases of the batter AI: whether the ball looked like a strike at the check
/// point, and whether it ends in the zone.
/// </summary>
public enum AIHitCalc
{
	Case1 = 0,	// looked in, ends in
	Case2,		// looked in, ends out
	Case3,		// looked out, ends in
	Case4,		// looked out, ends out
}

public enum AIPitchSideType
{
	Inside = 0,
	Outside,
}

/// <summary>
/// How hard the simulated AI plays; CakeWalk is the easiest.
/// </summary>
public static class AISensitive
{
	public const int CakeWalk = 0;
}

/// <summary>
/// Reports the fielders and runners send to the managers when they reach, touch or catch.
/// </summary>
public enum AI_REPORT
{
	eAR_ATTACKER_BASE_REACH = 0,
	eAR_DEFENDER_BASE_REACH,
	eAR_DEFENDER_BASE_CATCH,
	eAR_DEFENDER_BASE_TAG,
	eAR_FLY_CATCH,
	eAR_ERRORBALL_CATCH,
}

/// <summary>
/// The pitch courses a pitcher report is weighed over.
/// </summary>
public static class PitcherCourse
{
	public const int Max = 9;
}

/// <summary>
/// Detail value handed to the fielder's animator when a ball goes through him.
/// </summary>
public enum E_PLAYER_TUNNEL_TYPE
{
	NORMAL = 0,
	ALERT,
}

/// <summary>
/// The ball's state (BallManager.SetBallType). Normal is the pitched ball in flight, the one a
/// swing or bunt meets: the modules set PitchBall as they throw, and PlayerManager's swing and
/// bunt, also run by the AI's at-bat loop right after the pitch's path is built, read Normal.
/// </summary>
public enum BallType
{
	None = 0,
	PitchBall,
	HitBall,
	ThrowBall,
	CatchBall,

	Normal = PitchBall,
}

/// <summary>
/// Camera shots of the table (CameraDataTBL parses the names). The auto-play shots run from
/// AutoPlayCameraStart (93) to AutoPlayCamera_End (103), as StadiumTool's list indexes assume;
/// Max (104) is the size of the per-type arrays.
/// </summary>
public enum CameraType
{
	None = 0,

	GameStart_Wait_01,
	Pitcher_View_01,
	Batter_View_02,
	BatterLinkCamera_L,
	BatterLinkCamera_R,
	SingleAIPlayCamera,

	TraceCamera_01,
	TraceCamera_02,
	TraceCamera_03,
	TraceCamera_04,
	TraceCamera_05,

	HomeRun_base1,
	HomeRun_base2,
	HomeRun_base3,

	BigHomeRun_L_01,
	BigHomeRun_L_02,
	BigHomeRun_L_03,
	BigHomeRun_R_01,
	BigHomeRun_R_02,
	BigHomeRun_R_03,

	AutoPlayCameraStart = 93,
	AutoPlayCamera_End = 103,
	AutoPlayCameraEnd = AutoPlayCamera_End,

	Max = 104,
}

/// <summary>
/// Quality level of a camera shot; CameraDataTBL keeps the rows whose level is not above the
/// wanted one, so the values rise with the level.
/// </summary>
public enum CameraLevel
{
	_01 = 1,
	_02,
	_03,
}

public enum CameraActionType
{
	None = 0,
	TraceHit,
}

/// <summary>
/// Commentary situations; CommentatorTBL reads them as numbers.
/// </summary>
public enum CommentatorSoundType
{
	None = 0,
	Openning,
	Closing,
	InningChange,
	BatterAdmission,
	BatterChange,
	PitcherChange,
	Pitching,
	Strike,
	Ball,
	SwingStrike,
	StrikeOut,
	SwingOut,
	BaseOnBalls,
	HitByPitch,
	Foul,
	FoulBall,
	FoulFlyOut,
	Bunt,
	Hit,
	InField,
	OutField,
	Homerun,
	DoublePlay,
	DefenderThrow,
	DefenderThrowResult,
	Steal,
	StealSuccess,
	StealFail,
	Hold,
	HoldJudge,
	GainPoint,
	LostPoint,
}

/// <summary>
/// The condition a commentary row checks (its Func column).
/// </summary>
public enum CommentatorCheckType
{
	None = 0,
	Random,
	RivalMatch,
	FirstBall,
	BallCount,
	BallJudge,
	OutCount,
	BatterAdmission,
	Runner,
	RunnerExist,
	PreInningScored,
	ThreeBA_OrMore,
	OverTime,
	Hit,
	InFieldHitDirection,
	OutFieldHitDirection,
	Homerun,
	HomerunBefore,
	FoulCall,
	FoulDirection,
	BuntDirection,
	DefenderCatch,
	DefenderThrow,
	DefenderThrowResult,
	HustlePlay,
	Error,
	Steal,
	StealSuccess,
	StealFail,
	HoldBase,
	HoldJudge,
	GameResult,
}

/// <summary>
/// Who an animation shadow row belongs to (AnimationShadowTBL reads it as a number).
/// </summary>
public enum AnimationShadowType
{
	none = 0,
	attacker,
	defenser,
	judge,
	coach,
}

/// <summary>
/// Fielder motions that the fast-throw timing tells apart; a fast throw motion is kept as an int
/// code of the E_DEF_THROW_TYPE_NEW numbering (family x 100 + variant).
/// </summary>
public enum HumanAction
{
	None = 0,
	THROW_008 = 108,		// 노멀 송구 8
	TOSS_001 = 601,			// 토스 1
	CATCH001_Return = 1801,	// 포구 후 바로 송구
}
