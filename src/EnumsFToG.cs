#region enum

/// <summary>
/// Max is 4, the number of friend list kinds.
/// </summary>
public enum FriendType{	Accept, Request, Respond, Recommend, Max}
public enum FriendSortType{	Added, Login}
/// <summary>
/// Max is 2, covering Hit and Out.
/// </summary>
public enum ForcedType{	Hit, Out, Max}

internal enum FPS_Type
{
    /// <summary>
    /// Values are explicit from 0, and Max is 7, the number of FPS slots.
    /// </summary>
    UI					= 0,
    BallManager			= 1,
    GameCamera			= 2,
    StadiumManager		= 3,
    PlayerManager		= 4,
    DefenseAIManager	= 5,
    GameState			= 6,
    Max             
}

/// <summary>
/// Each key's value is its position in this list, so inserting a member shifts every key after it;
/// new keys belong just before Max.
/// </summary>
public enum GameCommonData
{
	DefaultStatMin,					//	스탯최소값
	DefaultStatMax,					//	스탯최대값
	TeamManageInvenPlayerDefault,	//	팀관리 기본보유인원
	TeamManagerInvenPlayerMax,		//	팀관리 최대보유인원
	PVPActionLimitTime,				//	멀티 제한시간
	PVPSubstitueLimitCount,			//	멀티 투수교체 제한횟수
	PVPSubstituteLimitTime,			//	멀티 투수교체 제한시간
	PVPOptionLimitCount,			//	멀티 팀옵션 제한횟수
	PVPOptionLimitTime,				//	멀티 팀옵션 제한시간
	GamePlayLimitScore,				//	게임진행시 제한점수
	PVPForcedConversion,			//	멀티 포스아웃 전환 Key
	DefaultUserGameMoney,			//	초기 보유 재화(Gold)
	DefaultUserCash,				//	초기 보유 재화(Pbong)
	DefaultUserFreeCash,			//	초기 보유 재화(FreePbong)
	DefaultUserItem1Id,				//	초기 보유 아이템1(ID)
	DefaultUserItem1Value,			//	초기 보유 아이템1(수량)
	DefaultUserItem2Id,				//	초기 보유 아이템2(ID)
	DefaultUserItem2Value,			//	초기 보유 아이템2(수량)
	DefaultUserItem3Id,				//	초기 보유 아이템3(ID)	용도 : 예약	  
	DefaultUserItem3Value,			//	초기 보유 아이템3(수량) 용도 : 예약		
	FriendGiftTakeMax,				//	친구 선물 받기 최대수량
	FriendGiftGiveMax,				//	친구 선물 주기 최대수량
	FriendAcceptMax,				//	친구 수락 최대수량
	FriendRequestMax,				//	친구 요청 최대수량
	FriendListMax,					//	친구 목록 최대수량
	FriendTakeItemID,				// 친구 선물 받기로 얻을 아이템의 itemid
	FriendTakeItemCount,			// 친구 선물 받기로 얻을 아이템의 수량
	FriendGiveItemID,				// 친구 선물 보내기로 보내는 아이템의 itemid
	FriendGiveItemCount,			// 친구 선물 보내기로 보내는 아이템의 수량
	SimulationDefaultSpeed,			//	플레이 영상의 기본속도
	SimulationSlowSpeed,			//	플레이 영상의 하이라이트 슬로우 속도
	SimulationFastSpeedCash,		//	빨리보기의 가격
	BeginnerCareGameNumber,			//	베테랑 장려금 지급 게임
	ForcedHitGameNumber1st,			//	포스히트 유도 1차게임
	ForcedHitGameNumberEnd,			//	포스히트 유도 마지막 게임
	ForcedOutGameNumber1st,			//	포스아웃 유도 1차게임
	ForcedOutGameNumberEnd,			//	포스아웃 유도 마지막 게임
	/// <summary>
	/// Despite its name, this key holds the inning at which the PVP start popup is shown.
	/// </summary>
	MarketSellingConcession,		//  PVP전 시작안내 팝업 표시기준 이닝(ex)6inning
	PingInsecurityWarning,			//	핑(네트워크연결상황)경고 팝업
	/// <summary>
	/// Reaching this ping value forces the game to end, while PingInsecurityWarning only shows a
	/// warning.
	/// </summary>
	PingInsecurityLimit,			//	핑(네트워크연결상황)종료 팝업 (핑이이값이면 강제종료)
	PingCheck,						//	핑(네트워크연결상황)측정
	TradeOverallUpPoint,			//	카드 합성시 오버롤 증가값
	LongHitDistance,				//	롱히트 거리 판단 기준값
	LiveCardIconYear,				//	라이브카드 버전확인 년도 체크 기준
	_3inningSaveScore,				//	구원투수 세이브에 필요한 3이닝 이내 점수
	Scout_Selling_Concession_Max,	//	스카웃 상품 교환시 등급별 Max값
	Scout_Selling_Concession_Min,	//	스카웃 상품 교환시 등급별 Min값
	Season_AutoSimulTicket_Max,		//	팀플등급 등급별 보유 실관전권 갯수
	Season_AutoQuickTicket_Max,		//	팀플등급 등급별 보유 자동진행 갯수
	PieceExchangeGold,				//	팀관리 스카웃 조각교환 재화(Gold)
	/// <summary>
	/// The period is in yyyMMdd form.
	/// </summary>
	ReturnUserPeriod,				//	복귀유저 혜택 배치포함 기간(yyyMMdd형태)
	NewAndReturnUserPeriod,			//	신규및 복귀유저 혜택 배치제외 기간(yyyMMdd형태)GS에서 내림으로 바꿀지 미정
	Roulette_FreeCount,				//	룰렛 수정 가능한 Use3개 무료 횟수
	/// <summary>
	/// This time is in minutes.
	/// </summary>
	NewAndReturn_User_Term,			//	신규 및 복귀유저 구분시간(Minute)
	/// <summary>
	/// This interval is in milliseconds.
	/// </summary>
	Auction_MacroClickTerm,			//	매크로일때 경매 클릭 간격 시간(Millisecond)
	Auction_MacroCheckPrice,		//	매크로일때 경매 방해 신청시 이익금(Gold)
	Auction_MacroCount,				//	하루동안 경매 방해 신청 횟수
	Auction_MacroListCapacity,		//	신청하는 방해 목록의 수
	/// <summary>
	/// This time is in seconds.
	/// </summary>
	Auction_MacroExpireTime,		//	경매 방해 신청 효력 시간(Seconds)
	Auction_MacroLimitClickCount,	//	경매 스피드클릭 제한횟수 (~n번까지 체크, ~n번 클릭시 추가로 판매종료대기시간 부여)	
	Auction_RegistMaxCount,			//	경매장 등록 가능한 매물 수(구매한 매물은 받아야 판매 기록에 남음)
	Auction_RecvMaxCount,			//	정산된 경매장 매물을 받으려 할 때 받기 가능수량 체크 -> 초기값은 구매한 매물 수량도 포함
	/// <summary>
	/// Keys from here to HIVE_LOGIN_GIFT_ID carry no description.
	/// </summary>
	Auction_FavoriteCountMax,
	GamePlay_PitchingDelayTime,
	PVP_Information_Limit_Time,
	GamePlay_PitchingDelayTimeInRunner,
	Season_GamePlay_MaxInning,
	HIVE_LOGIN_GIFT_ID,						//	Hive 친구초대 시 친구가 로그인 했을 때 받을 선물 아이템
	HIVE_LOGIN_GIFT_COUNT,					//	Hive 친구초대 시 친구가 로그인 했을 때 받을 선물 수량
	/// <summary>
	/// The keys with an eGCOM_ prefix still take consecutive values like the rest of the list.
	/// </summary>
	eGCOM_CARDDRAFT_OVERALL,				// 카드드래프 20강 오버롤 기준
	eGCOM_CARDDRAFT_MARKETPRICE,			// 카드드래프 20강 최저 시장가격 기준
	eGCOM_SEASON_Contract_ConditionUpGame,  // 시즌 계약서 획득 게임수 (56 + n 경기 진행 후 계약서 지급) 값하고 게임수(55경기)하고 뺀후 컨트렉트 지급
	FACEBOOK_LOGIN_GIFT_ID,					// Facebook 친구초대 시 친구가 로그인 했을 때 받을 선물 아이템
	FACEBOOK_LOGIN_GIFT_COUNT,				// Facebook 친구초대 시 친구가 로그인 했을 때 받을 선물 수량
	FACEBOOK_INVITE_GIFT_ID,				// Facebook 친구가 초대에 응답 했을 때 받을 선물 아이템
	FACEBOOK_INVITE_GIFT_COUNT,				// Facebook 친구가 초대에 응답 했을 때 받을 선물 수량
	FRIEND_REFRESH_TIME,					//  친구 XML 갱신 주기
	HIVE_INVITE_DAY_MAX,					// Hive SNS 당일 만료되는 초대 장 갯수 제한
	HIVE_INVITE_TOTAL_MAX,					// Hive SNS 전체 초대 장 갯수 제한 ( 받은 초대 장 )
	HIVE_FRIEND_ON,							// Hive 친구 사용 제한

	/// <summary>
	/// POPUP_CLOSE_MIN and POPUP_CLOSE_MAX are keys in this list, not bounds of it.
	/// </summary>
	POPUP_CLOSE_MIN,
	POPUP_CLOSE_MAX,
	
	/// <summary>
	/// The _ON_OFF keys act as feature switches.
	/// </summary>
	ROULETTE_ON_OFF,                        // 룰렛 사용 On/Off
	CPI_ON_OFF,								// CPI 사용 On/Off

	SHOPDIRECT_ON_OFF,						// 그것출시업 사용 On/Off
	EQUIPEFFECT_ON_OFF,						// 장비 진화효과 사용 On/Off
	EQUIP_INVEN_MAX,						// 장비 인벤토리 Max value
	GamePlay_Speed01,						// 시뮬레이션 경기 속도 (GamePlay_Speed01 + 설정값)
	GamePlay_Speed02,

	/// <summary>
	/// Max counts every key above it.
	/// </summary>
	Max
}

// 사운드에서 참조하는 곳
public enum GameConfigLevel{	VeryEasy, Easy, Normal, Hard, VeryHard, Max}


#endregion
