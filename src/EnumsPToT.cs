// 패키지 종류
public enum PackageType
{
	Money = 0,				// 재화 관련
	Package,				// 유저 소유의 패키지들
	Random,					// 랜덤 뽑기 패키지
}

public enum PantsType
{
	normal = 0,
	footGuard,
}

/// <summary>
/// total equals the number of part kinds, 4, so it can size per-kind arrays.
/// </summary>
public enum PartsType
{
	Common = 0,
	Atk,
	Def,
	Catcher,
	total
}

/// <summary>
/// A 3x3 grid of zones read row by row. The index is row * 3 + column, so Down is 2 * 3 + 1 = 7.
/// Max is 9.
/// </summary>
public enum PitchCourse
{
    LeftUp = 0,
    Up,
    RightUp,

    Left,
    Center,
    Right,

    LeftDown,
    Down,
    RightDown,

    Max
}

public enum PitchType
{
    Pitch1 = 0,
    Pitch2,
    Pitch3,
    Pitch4,
    Pitch5,
    Pitch6,
    Pitch7,
    Pitch8,
    Max
}

public enum PitcherEquipType
{
	goggle = 0,
	bubbleGum,
	necklace,
	glove,
	rosinbag,
	spike,
	max
}

/// <summary>
/// A batter's equip slots; goggle, glove and spike sit in the same slots as the pitcher's.
/// </summary>
public enum BatterEquipType
{
	goggle = 0,
	battingglove,
	bat,
	glove,
	guard,
	spike,
}

/// <summary>
/// Starters use 0-4, relievers 5-9 and the closer 10. The slot within a group is the value minus
/// the group base, so RP3RD - RP1ST = 2.
/// </summary>
public enum PitcherType
{
	SP1ST = 0,
	SP2ND,
	SP3RD,
	SP4TH,
	SP5TH,

	RP1ST = 5,
	RP2ND,
	RP3RD,
	RP4TH,
	RP5TH,

    CP = 10,
}

/// <summary>
/// Pitcher stats run from 0 to 6 and batter stats from 7 to 13. Max, at 14, gives the combined
/// count.
/// </summary>
public enum PlayerAddStat
{
    P_Stamina = 0       // 스테미너
  , P_Recovery          // 재귀 (회복)
  , P_Spirits           // 기분 (팬서비스)
  , P_Control           // 제구
  , P_Speed             // 구속
  , P_Movement            // 구위
  , P_Power             // 파워

  , B_LContact          // 좌타  컨택
  , B_RContact          // 우타  컨택
  , B_Power             //       파워
  , B_Throw             // 송구
  , B_Speed             // 주력
  , B_Defense           // 수비
  , B_Eye               // 선구안

  , Max                 // 최대 스탯의 수
  , MAX = Max
}

/// <summary>
/// Batting records run through SLG and pitching records start at ERA. Max is 19.
/// </summary>
public enum PlayerBaseRecord
{
    AB  = 0,

    AVG, HIT, RBI, HOMERUN, SB, Balls, Runs,
    OBP, SLG,
    ERA, OUT, WIN, LOSE, SAVE, SO, HOLD, P_Balls, WHIP,

    Max,
}

public enum PlayerConst
{
    RecharterWarning = 5,
    RecharterMax = 30,
    EnchantMax = 10,
    OverallMax = 150,
}

/// <summary>
/// UnUsed keeps its slot so later parts keep their indices. total gives the slot count.
/// </summary>
public enum PlayerEquipParts
{
    head = 0,       // 모자
    face,           // 얼굴
    glass,          // 보안경
    body,           // 상체 신체
    pants,          // 하체 신체
    /// <summary>
    /// Holds 5, which keeps handL at 6.
    /// </summary>
    UnUsed,

    handL, handR, batL, batR, armBandL, armBandR, elbowGuardL, elbowGuardR, footGuardL, footGuardR, spike,
    
	//catcher arm
	C_body, C_footGuard, armL, armR,
	underShirtHalf, beard, hair,
	neckless,
	underShirtL, underShirtR,
	
    total,
}

/// <summary>
/// Default-equipment columns of a PlayerPartsTBL row, one per PlayerEquipParts slot and in its order.
/// </summary>
public enum EquipmentType
{
    Max = PlayerEquipParts.total,
}

/// <summary>
/// Codes pair the throwing hand with the batting hand. RT or LT is the throwing side and RH, LH or
/// BH the batting side, where BH is both. TOTAL is 6.
/// </summary>
public enum PlayerHand
{
    RTRH,
    RTLH,
    LTRH,
    LTLH,
    RTBH,
    LTBH,

    // Total
    TOTAL
}

public enum PlayerPitcherHand
{
    R_Over,
    R_Side,
    R_Under,

    L_Over,
    L_Side,
    L_Under,

    // Total
    TOTAL
}

/// <summary>
/// None is -1, outside the index range 0 to Max - 1, so check for it before using a position as an
/// index. The field positions P to RF are 1 to 9 and the pitcher roles are 10 to 12.
/// </summary>
public enum PlayerPosition
{
    None = -1,
    DH = 0,

    P,  C,  FB, SB, TB, SS, LF, CF, RF,
    SP, RP, CP,

    // 최대 포지션 번호
    Max,

    // 대타 (포지션 테이블 밖)
    PH,

    NONE = None,
    MAX = Max,
    FP_C = C,
    _1B = FB,
    ePP_1B = FB,
    SPITCHER = SP,
    RPITCHER = RP,
}

public enum PlayerResourceType
{
    Mesh    = 0,
    Material= 1,
    Texture = 2,
}

public enum PlayerShader
{
    // Card에서 사용하지 않는 쉐이더
    none = 0,

    ToonyRimLight = 1,
    ReflectiveDiffuse = 2
    
}

public enum PlayerStatBatter
{
    LContact = 0,
    RContact,
    Power,
    BattingEye,
    Speed,
    Defense,
    Throw,

    Max
}

public enum PlayerStatPitcher
{
    Stamina = 0,
    Spirits,
    Recovery,

    Max
}

public enum PlayerStatPitcherPitch
{
    Control = 0,
    Movement,
    Power,
    Speed,

    Max
}

public enum PositionPenaltyType
{
    PositionStat    = 0,        // 참조 스탯
    Condition_Penalty,          // 컨디션

    Lcontact_Penalty,           // 좌타
    Rcontact_Penalty,           // 우타
    Power_Penalty,              // 파워

    Eye_Penalty,                // 선구
    Speed_Penalty,              // 주루
    Throw_Penalty,              // 송구

    Max
}

/// <summary>
/// Values are fixed explicitly, and Max equals the count, 3.
/// </summary>
public enum QuickType
{
    Main    = 0,
    Sub     = 1,
    Quick   = 2,

    Max     = 3,
}

/// <summary>
/// UnUsed keeps its slot so the values after it stay stable. Because of it, lead_sliding is 11.
/// </summary>
public enum ReachType
{
    none = 0,
    finish_safe,           // 무난한 베이스 도착
    finish_out,            // 베이스 도착 실패(잡힘)
    overrun_return1,
    overrun_return2,
    sld_head_first,        // 헤드 퍼스트 슬라이딩
    sld_bent_leg,          // 구부리고 슬라이딩 (1루에만사용)
    sld_base_touchHB,      // 베이스 터치
	sld_bent_legHB_3B,		// 홈으로 구부리고 슬라이딩 (3루에만사용)
	sld_head_firstHB,		// 홈으로 헤드 퍼스트 슬라이딩
	UnUsed,
    lead_sliding,          // 리드 슬라이딩
    lead_stand,            // 리드 1루
    move_stop,             // 멈추기 (수비용)
    breakRun,              // 브레이크 런 (다음 베이스로 돌파)
    baseIn_normal,         // 타격 후 무난히 도착
    fullRun_HB,            // 타격 후 풀런닝
    sld_bent_legHB_1B,      // 1루에 구부리고 슬라이딩
    finish_safe_normal,             // 무난한 베이스 도착
    return_short_base,
    Base1B_Compete,// 1B & SS , 1B & 2B : 동시 리치. 서로 선점권 경쟁 중
}

/// <summary>
/// The count of tracked record kinds. PlayerBaseRecord.Max is 19, so the two are not the same.
/// </summary>
public enum RecordCount
{
    Max = 18
}

public enum RecordType
{
    Batter  = 0,  // 타자 기본 스탯 X, 고정
    Pitcher = 1,  // 투수 기본 스탯 X, 고정
    Streak  = 2,  // 시즌 총 연승 (끊기면 0)
    Real    = 3,  // 역대 랭킹 중 대표로 남기는 계산
    Total   = 4,  // 이닝 수 랭킹용 합계 기록
    Max     = 5,  // 타입의 종류
}

/// <summary>
/// Values are given explicitly so each code keeps its number if members are reordered.
/// </summary>
public enum RefreshType
{
    Shop_Close          = 0, // 상점 나가기
    Shop_ReqeustList    = 1, // 상점 목록
    Shop_Buy            = 2, // 상점 구매 요청

    PlayerEnchant_PlayerPrice = 3, // 선수 연금 후

    Training = 4,
    Attendance = 5,     // 출석체크 보상 후

    Roulette_Close = 6,

    Player_Recharter = 7,   // 선수 컨디션 충전 했을 때
    Player_Growth = 8,      // 선수 성장 했을 때
    Player_Exp = 9,         // 선수 경험치 획득
    Auction_Favorite = 10,  // 이적 시장 즐겨 찾기 후 (구매 제외)
    Auction_Price = 11,     // 가격 변경 후

    Season_LineupView_Close = 12,

    Club_Connect    = 13, // 클럽 연동 성공 후
    Club_Join       = 14, // 클럽 가입 후 (클럽자료 직접 갱신)
    Club_ClubPoint  = 15, // 클럽 포인트 교환 항목 구입 후
    Club_LiveTalk   = 16, // 클럽 라이브톡 (포인트 갱신)
    Club_Notice     = 17, // 클럽 공지사항 쓴 후 (클럽자료 직접 갱신)
    Club_NewsFeed   = 18, // 클럽 소식 쓴 후 (클럽자료 직접 갱신)
    Club_ShopRefresh        = 19,

}

public enum RunnerBallJudgmentTiming
{
	OnHit = 0,
	OnBound,
	OnCatch,
	OnThrow,
}

/// <summary>
/// eSOT_NONE is -1, so it isn't a valid index. MAX is 3, the count of real options.
/// </summary>
public enum SCOUTER_OPTION_TYPE
{
	eSOT_NONE		= -1,
	eSOT_PLAYER		= 0,
	eSOT_LEAGUE		= 1,
	eSOT_DIVISION	= 2,
	MAX				= 3,
}

public enum SCOUTER_TYPE
{
	MAX				= 4,
}

public enum SCOUT_OPTION_COUNT
{
	MAX				= 4,
}

public enum SCOUT_STATE
{
	eSTS_NONE = 0,
	eSTS_SCOUT_SEND,
	eSTS_SCOUT_REPORT,
	eSTS_MAX,
}

public enum SCROLL_STATE
{
	eSS_WAIT = 0,
	eSS_PLAY,
}

public enum SERVER_TYPE
{
	BSERVER = 0,
	GSERVER = 1,
	ASERVER = 2,
	CSERVER = 3,
	SERVER_MAX,
}

/// <summary>
/// Values are explicit and have gaps between them, so a scene can't be used as an array index.
/// BreakScene is negative.
/// </summary>
public enum SceneType
{
    None = 0,
    LogoScene = 1,
    LoginScene = 2,
    MainMenuScene = 5,
    TeamCreateScene = 10,
    TeamManageScene = 11,
    PlayerRecruitScene = 20,
    MissionScene = 30,
    MailBoxScene= 40,
    FriendScene = 50,
    ClubScene = 60,
    RouletteScene = 90,
    OptionScene = 100,
    SeasonScene = 110,
    VersusScene = 120,
    HomerunScene = 130,
    TurnVersusScene = 140,
    FriendShipMatchScene  =150,
    GameModeScene = 199,
    GamePlayScene = 200,
    /// <summary>
    /// The only negative scene. It stays apart from None, which is 0.
    /// </summary>
    BreakScene = -1,
}

public enum ScoutDefine
{
    CardEmblemCountMax = 15,
}

/// <summary>
/// Shared static state. It holds 0 until something assigns it.
/// </summary>
public static class SeasonAllStarDefine
{
    public static int aTeamID;
    public static int bTeamID;
}

/// <summary>
/// None, at -1, is outside the index range. B_MAX is 8.
/// </summary>
public enum SeasonBatterAwardType
{
    None = -1,
    B_AVG = 0,  // 타율 (Rank300)
    B_HIT, // 안타 (Rank10)
    B_Homerun, // 홈런 (Rank5)
    B_StealSuccess,   // 도루 (Rank20)
    B_RBI, // 타점 (Rank20)
    B_Runs, // 득점 (Rank10)
    B_SLG, // 장타율 (Rank20)
    B_OBP, // 출루율 (Rank10)

    B_MAX
}

/// <summary>
/// Each Focus_Stat band covers a stat range in descending order, and the last band covers 20 down
/// to 0.
/// </summary>
public enum SeasonHomerunDefine
{
    PlayTime,
    PlayTime_Rematch,

    BonusTime_Distance,
    BonusTime, 

    Focus_Max,
    Focus_Swing,
    Focus_Looking,

    Focus_Stat_100_91,
    Focus_Stat_90_81,
    Focus_Stat_80_71,
    Focus_Stat_70_61,
    Focus_Stat_60_51,
    Focus_Stat_50_41,
    Focus_Stat_40_31,
    Focus_Stat_30_21,
    Focus_Stat_20_0,

    AI_HitChance,
    AI_HitChance_Rematch,

    RoundMax,

    PitcherUID,

    BallSpeed,

    Max,

    // Concentrate_1 + n reads the nth focus step from the top: + 1 is Focus_Stat_100_91,
    // + 9 is Focus_Stat_20_0.
    Concentrate_1 = Focus_Stat_100_91 - 1,
}

public enum SeasonMatchStatus
{
    Waiting,
    Playing,
    Ending,
}

public enum SeasonMissionTargetType
{
    None = 0,

    PlayerStreak,
    TeamStreak,

    PlayerPitcher,
    PlayerBatter,

    TeamPitcher,
    TeamBatter,

    Match,
}

/// <summary>
/// None, at -1, is outside the index range. P_MAX is 7.
/// </summary>
public enum SeasonPitcherAwardType
{
    None = -1,
    P_Win = 0,  // 승리 투수 (Rank5)
    P_ERA, // 평균 자책점 (Rank300)
    P_PStrikeOut, // 탈삼진 (Rank20)
    P_Inning, // 투구 이닝 (Rank20)
    P_Hold, // 홀드 (Rank10)
    P_Save, // 세이브 (Rank10)
    P_WHIP, // WHIP (Rank300)

    P_MAX
}

public enum SeasonSeries
{
    None = -1,
    PennantRace,    // 페넌트 레이스
    Regular = PennantRace,
    PennantResult,  // 페넌트 레이스 결과
    PostSeason_C,    // 포스트시즌 C등급
    PostSeason_Post = PostSeason_C, // 포스트시즌 첫 시리즈
    PostSeason_B,   // B등급
    PostSeason_A,   // A등급
    PostSeason_S,   // S등급
    SeriesResult,   // 결과
    SeasonResult,   // 시즌 결과
    SeasonEnd,      // 아이템 수령 (랭킹 등)
    Making,         // the season is still being made: no series yet
    Wildcard = PostSeason_C, // the first post-season series
}

public enum SeasonStatus
{
    None            = 0,
    Create          = 1,
    Playing         = 2,
    Result          = 3,
    Ending          = 4,

    MatchStart      = 11,
    MatchFinish     = 12,
    MatchResult     = 13,
    MatchResultEx   = 14,

    Load_Info       = 20,
    Load_MyRecord   = 21,
    Load_AIRecord   = 22,
    Load_Schedule   = 23,

    HRDerbyStart    = 30,

    HRDerbyPlaying  = 31,
    HRDerbyFinish   = 32,
    HRDerbyResult   = 33
}

public delegate void SetPosDelegate(UnityEngine.Vector3 pos);                           // 선수 셋팅

/// <summary>
/// Members take implicit values, so reordering or inserting one changes the key of every later
/// setting.
/// </summary>
public enum SettingType
{
	// 게임 설정 타입
	VersusActionInning = 0,
	VersusActionRoster,
	VersusSimulInning,
	VersusSimulRoster,
	VersusFriendlyInning,
	VersusFriendlyRoster,
	SimulGameSpeed,

	// 온라인 대전
	PlayOptionAutoTracking,
	PlayOptionCatcherLead,
    PlayOptionAutoRelease,
    PlayOptionAutoThrow,
    PlayOptionAutoRunning,
    PlayOptionAutoDefShift,

	// 게임 화면 설정 타입
	RealTimeShadowDrawing,
	Vivrate,

	// 사운드
	Volume_BGM,
	Volume_EFFECT,
	Volume_COMMENTARY,
	Volume_CHEERSONG,
	GrapicQuility,

	// 기타 설정
	FirstStart,
	EmoticonOnOff,
	Language,
	
	// 푸시
	PushAll,
	PushGame,
	PushNotify,
	PushNight,

	FrameRate,
    FailTutorialCount,
    NameLanguage,

    SettingType_Max,
}

public enum ShopOptionFilterType
{
    Count   = 0,
    League  = 1,
    Division= 2,
    Position= 3,
    Overall = 4,
    Max
}

/// <summary>
/// Member names encode the outcome, so _HIT_2BASE_1POINT is a double that scores one run. The
/// values follow list order.
/// </summary>
public enum SimulationResult
{
	_NONE = 0,
	_BALLS,
	_BALLS_1POINT,
	_STRIKE_OUT,
	_HIT,
	_HIT_1POINT,
	_HIT_2POINT,
	_HIT_2BASE,
	_HIT_2BASE_1POINT,
	_HIT_2BASE_2POINT,
	_HIT_2BASE_3POINT,
	_HIT_3BASE,
	_HIT_3BASE_1POINT,
	_HIT_3BASE_2POINT,
	_HIT_3BASE_3POINT,
	_OUTFIELD_F_OUT,
	_OUTFIELD_F_OUT_2BASE_2_3BASE_OUT,
	_OUTFIELD_F_OUT_2BASE_2_3BASE,
	_OUTFIELD_F_OUT_3BASE_2_HOME_OUT,
	_OUTFIELD_F_OUT_3BASE_2_HOME_1POINT,
	_OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT,
	_INFIELD_B_OUT,
	_INFIELD_B_2OUT,
	_INFIELD_B_1BASE_2_2BASE_OUT,
	_INFIELD_B_OUT_3BASE_2_HOME_1POINT,
	_INFIELD_B_3BASE_2_HOME_OUT,
	_INFIELD_B_2OUT_3BASE_2_HOME_1POINT,
	_INFIELD_B_2OUT_23BASE_2_3HOME_1POINT,
	_INFIELD_B_2OUT_13BASE_2_2HOME_1POINT,
	_STEAL_12BASE,
	_STEAL_12BASE_FAIL,
	_STEAL_23BASE,
	_STEAL_23BASE_FAIL,
	_STEAL_3HBASE,
	_STEAL_3HBASE_FAIL,

	_HOMERUN_1RUNNER,
	_HOMERUN_2RUNNER,
	_HOMERUN_3RUNNER,
	_HOMERUN_4RUNNER,
}

/// <summary>
/// Runner combinations come first, then singles, pairs and all bases. _AB_RUNNER, at 7, is the
/// bases loaded.
/// </summary>
public enum SimulationRunnerInfo
{
	_NB_RUNNER = 0,

	_1B_RUNNER,
	_2B_RUNNER,
	_3B_RUNNER,

	_12B_RUNNER,
	_23B_RUNNER,
	_13B_RUNNER,

	_AB_RUNNER
}

public enum SimulationTurnResult
{
	_NONE = 0,
	_CHANGE_PITCHER,
	_NEXT_BATTER,

	_STEAL_BASE,
	_SCORE,
	_INNING_CHANGE,

	_GAME_END,
}

/// <summary>
/// Numbering starts at 1, not 0, so subtract 1 before using a value as a zero-based index. eMax is
/// the last value plus one.
/// </summary>
public enum SkillTermsType
{
	/// 1. 조건 [최초 초기화 시]

	eTerms_FirstStageInning = 1,	// 전반선공이 초회일 때 발동
	eTerms_MiddleStageInning,		// 중반선공이 초회일 때 발동
	eTerms_LastStageInning,			// 후반선공이 초회일 때 발동
	eTerms_OverStageInning,			// 연장선공이 초회일 때 발동

	/// 2. 조건 [이닝 체크]

	eTerms_NowInningCheck,		// 현재 이닝이 판단조건과 일치

	/// 3. 조건 [스코어]

	eTerms_Lose,					// 내 스코어가 상대보다 낮을 때
	eTerms_Draw,					// 내 스코어가 상대와 같을 때
	eTerms_Win,						// 내 점수가 상대보다 높을 때

	eTerms_LoseRunCountCheck,				// 점수차 = 상대스코어 - 내스코어
	eTerms_WinRunCountCheck,				// 점수차 = 내스코어 - 상대스코어

	/// 4. 조건 [베이스 상황]

	eTerms_NoRunner,				// 베이스에 주자 없음
	eTerms_ScoringRunner,			// 득점권에 주자 존재
	eTerms_1BaseRunner,			// 1루에 주자 존재
	eTerms_2BaseRunner,			// 2루에 주자 존재
	eTerms_3BaseRunner,			// 3루에 주자 존재
	eTerms_FullBaseRunner,		// 만루

	/// 5. 조건 [포지션]

	eTerms_Infielder,				// 내야수
	eTerms_Outfielder,				// 외야수
	eTerms_StartingPitcher,		// 선발투수
	eTerms_MiddleRelief,			// 중계투수
	eTerms_Closer,					// 마무리투수

	/// 6. 조건 [아웃 카운트 상황]

	eTerms_0Out,					// 무사
	eTerms_1Out,					// 1 아웃 경기중
	eTerms_2Out,					// 2 아웃 경기중

	/// 7. 조건 [핏칭 카운트 상황]

	eTerms_NoCount,					// 0 - 0
	eTerms_2Strike,				// 투수 스트라이크 2개
	eTerms_3Ball,					// 투수 볼 3개
	eTerms_FullCount,				// 투수 풀카운트

	/// 8. 조건 [이전 타석 결과]

	eTerms_PAInStrikeOut,			// 이전 타석 삼진
	eTerms_PAInHBB,				// 이전 타석 볼넷, 사구
	eTerms_PAInHit,				// 이전 타석 안타
	eTerms_PAIn2BaseHit,			// 이전 타석 2루타
	eTerms_PAIn3BaseHit,			// 이전 타석 3루타
	eTerms_PAInHomeRun,			// 이전 타석 홈런

	/// 9. 조건 [이전 타석에서 아웃된 횟수]

	eTerms_Before3PAOut,			// 전(3개의)타석에서 아웃됨(삼진.땅볼,뜬공,주루사 등)
	eTerms_Before3PAHit,			// 전(3개의)타석에서 타격됨(2루타,홈런 등)
	eTerms_NoRecord,				// 조건없이 100% 발동

	/// 10. 조건

	eTerms_VsRightPitcher,			// 상대투수가 오른손잡이일 때
	eTerms_VsLeftPitcher,			// 상대투수가 왼손잡이일 때
	eTerms_BeforePAPSO,			// 보유자의 이전 타석 탈삼진
	eTerms_SOUpCountCheck,			// 탈삼진 횟수

	eTerms_BeforePABB_PHBB,		// 보유자의 이전 타석 볼넷, 몸에 맞은 볼
	eTerms_BB_HBPDownCountCheck,	// 볼넷 몸에 맞은 볼 카운트
	eTerms_BeforePAPHit,			// 보유자의 이전 타석 2루타
	eTerms_HitDownCountCheck,		// 2루타 카운트

	eTerms_BeforePAPHomeRun,		// 보유자의 이전 타석 홈런
	eTerms_HomeRunDownCountCheck,	// 피홈런 카운트

	eTerms_PitchingUPCountCheck,	// 피칭 카운트

	eTerms_VsRightBatter,			// 상대 타자가 오른손타자일 때 발동
	eTerms_VsLeftBatter,			// 상대 타자가 왼손타자일 때 발동
	eTerms_VsSubBatter,			// 상대 타자가 대타 출전 선수일 때 발동
	eTerms_BattingOrderNumberCheck,// 타순 체크에 따른 발동
	eTerms_VsBattingOrderNumberCheck,	// 상대 타순 체크에 따른 발동
	eTerms_BeforePAHit,			// 2루타 확률 체크
	eTerms_BeforePAHomeRun,		// 홈런 확률 체크
	eTerms_BeforeBatterHit,		// 피2루타 확률 체크
	eTerms_BeforeBatterHomeRun,	// 피홈런 확률 체크

	eTerms_BaseRunner,

	eTerms_DefensePosSame,

	eTerms_InningStartBatter,		// 이닝 첫 타석
	eTerms_InGameSubBatter,

	eTerms_FirstER,				// 실점 이후 발동 가능

	eTerms_InPennantRace,			// 페넌트 레이스 진행 중
	eTerms_InPostSeason,			// 포스트시즌 진행 중

	eTerms_VsPitcherYearCheck,		// 상대투수원년년수체크
	eTerms_VsTeamCheck,			// 상대팀이 특정팀일시

	eTerms_UseTeamDeckCheck,		// 팀 변경 체크 누적
    eMax
}

/// <summary>
/// These members are key indices that count up implicitly. Each group's MAX, BASE and MIN comes
/// before its matching ratios.
/// </summary>
public enum SliceBattedBallData
{
	SLICE_BALL_BASE_ANGLE = 0,

	BATTING_LH_ANGLE_MAX,
	BATTING_LH_ANGLE_BASE,
	BATTING_LH_ANGLE_MIN,
	BATTING_LH_ANGLE_MAX_RATIO,
	BATTING_LH_ANGLE_BASE_RATIO,
	BATTING_LH_ANGLE_MIN_RATIO,

	BATTING_PULL_ANGLE,
	BATTING_LR_ANGLE_BASE,
	BATTING_PUSH_ANGLE,
	BATTING_PULL_ANGLE_RATIO,
	BATTING_LR_ANGLE_BASE_RATIO,
	BATTING_PUSH_ANGLE_RATIO,

	BATTING_SPEED_MAX,
	BATTING_SPEED_BASE,
	BATTING_SPEED_MIN,
	BATTING_SPEED_MAX_RATIO,
	BATTING_SPEED_BASE_RATIO,
	BATTING_SPEED_MIN_RATIO,

	BATTING_ANGLE_POINT1_MAX_SPEED,
	BATTING_ANGLE_POINT1_MIN_SPEED,
	BATTING_ANGLE_POINT1_RATIO,

	BATTING_ANGLE_POINT2_MAX_SPEED,
	BATTING_ANGLE_POINT2_MIN_SPEED,
	BATTING_ANGLE_POINT2_RATIO,
	
	BATTING_ANGLE_POINT3_MAX_SPEED,
	BATTING_ANGLE_POINT3_MIN_SPEED,
	BATTING_ANGLE_POINT3_RATIO,

	Max
}

public enum SoundGroupType
{
	BGM = 1,
	Effect = 2,
	Cheer = 3,
	Commentary = 4,
	Max = 5,
}


/// <summary>
/// Starts at 1, so Max is 5 while only four kinds exist.
/// </summary>
public enum SpecialBallKind
{
	BallSpeed = 1,
	BallType,
	MultScore,
	Item,

	Max
}

public enum StadiumDayNightState
{
	Day = 0,
	Sunset,
	Night,

	total
}

public enum StadiumMaterialType
{
	none = 0,
	skybox,
	common,
	stadiumOnly,
}

/// <summary>
/// None is -1. The eight directions run clockwise from Up, at 0, so the opposite direction is (d +
/// 4) % 8.
/// </summary>
public enum StickDirections
{
	None = -1,

	Up = 0,
	Right_Up,
	Right,
	Right_Down,
	Down,
	Left_Down,
	Left,
	Left_Up
}

/// <summary>
/// UnUsed_1 holds slot 9 so the Hut values stay at 10 and above. The bunt types are pinned to start
/// at 20.
/// </summary>
public enum SwingType
{
	None = 0,

	/// 타격 타입
	Normal,
	Power,
	Foul,
	Homerun,

	HitMode,
	HitMode_HR,

	Hut_HR_1,
	Hut_HR_2,
	
	UnUsed_1,

	Hut_Center_1,
	Hut_Center_2,
	Hut_Center_3,
	Hut_Top,
	Hut_Left,
	Hut_Right,
	Hut_Bottom,
	
	OutRight,	
	OutLeft,
	
	/// <summary>
	/// Pinned to 20, which leaves 19 unused after OutLeft.
	/// </summary>
	BuntOut = 20,
	BuntHut,
	BuntSwing,
	BuntFoul,
	Homerun2,

	// 홈런 모드 / 큰 홈런 스윙
	DefectFly_Release_Powe,
	Hit_Downsmall,
	Non_SwingS1_000,
	Non_SwingStrike_000,

	// 2스트라이크 헛스윙 (SwingStrike01 ~ SwingBall 중 무작위)
	SwingStrike01,
	SwingBall,

	Hut_Center_1_Down,
	Hut_Center_1_Up,
}

/// <summary>
/// Starts at 1, so subtract 1 before using a value as a zero-based index.
/// </summary>
public enum TAG_MOTION_TYPE
{
	TAG_1 = 1,
	TAG_2,
	TAG_3,
	TAG_4,
	TAG_5,
	TAG_6
}

public enum THROW_ERROR_TYPE
{
	None,			// 없음
	LeftRight,		// 좌우 벗어남
	High,			// 높이 벗어남
	Juggle,			// 저글링

	NONE = None,
	Normal = None,	// 정상 송구 (오류 없음)
}

public enum TeamCheerCount
{
    Max = 5,
}

public enum TutorialType
{
    Best = 0,
    Normal,
    OverPitch,
    Fail,
    Max
}
