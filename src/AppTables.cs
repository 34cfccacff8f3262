


/// <summary>
/// 테이블 관리와 관련된 정적 클래스.
/// 테이블 관리에 있는 변수와 테이블 초기화, 제거 메서드 등을 모아놓은 클래스이다.
/// </summary>
public static class AppTables
{
    /// <summary>
    /// 서버에서 받은 테이블 초기화 완료 여부
    /// </summary>
    public static bool isValid { get { return Singleton<TableManager>.Inst.isValid;  } }


    /// <summary>
    /// 테이블 초기화
    /// </summary>
    /// <returns>초기화 성공 여부</returns>
    public static bool Initialize() {

        // Match and tutorial tables are registered through the TableRegister helpers before any
        // direct Register call.
        TableRegister.OnMatchTBLs();
        TableRegister.OnTutorialTBLs();

        // 팀 업로드/업데이트용 테이블
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreateListTBL>.Inst);
        // Every Register call passes the Singleton instance, so the table object loaded here is
        // the same one other code reads through Singleton<T>.Inst.
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerEnchantTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreateNationTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerDefaultTBL>.Inst);

        // 다운로드 받지 않고 사용되는 테이블 >> AppTableManager의 Begin과 분리
        Singleton<TableManager>.Inst.Register( Singleton<CommonMainBannerTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<StringGuideTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<AppMoveTBL>.Inst );
        // 아이템 타입 사용을 위해 추가함
        Singleton<TableManager>.Inst.Register(Singleton<ItemTBL>.Inst);


        // MailType
        Singleton<TableManager>.Inst.Register( Singleton<CommonMailTypeTBL>.Inst );


        // 방송국 계약 테이블
        Singleton<TableManager>.Inst.Register( Singleton<CommonBroadCastTBL>.Inst );


        #region 국가대표 육성 시스템 테이블 추가

        // 국가 레벨업 필요 경험치
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupExpTBL>.Inst);

        // 국가 레벨업 지급 포인트
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupGivePointTBL>.Inst);
        // 국가 레벨업 필요 포인트
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupNeedPointTBL>.Inst);
        // 국가 레벨업 리셋 포인트
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupResetPointTBL>.Inst);

        #endregion

        //  텍스트
        Singleton<TableManager>.Inst.Register( Singleton<StringTBL>.Inst );   // 버전5(안드로이드 언어팩) 텍스트 표시 방식을 버전6에서도 사용하기로 함
        // TearsPen, 트리거
        Singleton<TableManager>.Inst.Register(Singleton<StringTipTBL>.Inst);
        // 닉네임 트리거
        Singleton<TableManager>.Inst.Register(Singleton<StringPlayerTBL>.Inst);
        // The staff roll text is registered with the other string tables.
        Singleton<TableManager>.Inst.Register(Singleton<StringStaffrollTBL>.Inst);

        // 채팅/슬랭에 대한 테이블
        Singleton<TableManager>.Inst.Register(Singleton<CommonSlangTBL>.Inst);
        // Club chat slang has its own table, separate from the general slang table.
        Singleton<TableManager>.Inst.Register(Singleton<CommonClubSlangTBL>.Inst);

        // LoadingImgTBL
        Singleton<TableManager>.Inst.Register( Singleton<CommonLoadingImgTBL>.Inst );

        // 컬러 정보
        Singleton<TableManager>.Inst.Register( Singleton<ContentsColorTBL>.Inst );

        // UILable 옵션
        Singleton<TableManager>.Inst.Register( Singleton<UILabelOptionTBL>.Inst );

        // PlayerDefined
        Singleton<TableManager>.Inst.Register( Singleton<PlayerDefineKindTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<PlayerDefineEmblemTBL>.Inst );
        // 선수 강화 능력치 증가치 테이블
        Singleton<TableManager>.Inst.Register( Singleton<ManageEnchantStatUpTBL>.Inst );
        // 포지션 배경 색상
        Singleton<TableManager>.Inst.Register( Singleton<PlayerDefinePositionColorTBL>.Inst );        
        Singleton<TableManager>.Inst.Register( Singleton<PlayerDefinePitchColorTBL>.Inst );



        Singleton<TableManager>.Inst.Register(Singleton<ManageScoutSendTBL>.Inst);          // 스카우트(소환) 확률 테이블
        Singleton<TableManager>.Inst.Register(Singleton<ManageScoutOptionTBL>.Inst);        // 스카우트(소환) 옵션
        Singleton<TableManager>.Inst.Register(Singleton<ManagePieceAddTBL>.Inst);           // 중복 획득에 따른 보상(중복 마일리지, 조각) 테이블

        #region 새로운 아이템 재료 테이블(23.02.10)

        Singleton<TableManager>.Inst.Register(Singleton<ItemCostsTBL>.Inst);
        // 아이템 제조 테이블 순서가 comm ItemCostsTbl 이후에 와야합니다.
        Singleton<TableManager>.Inst.Register(Singleton<ItemMixTBL>.Inst);

        #endregion

        Singleton<TableManager>.Inst.Register(Singleton<ManageUniformSpecTBL>.Inst);

        #region 명예의 전당 테이블 등록 (21.12.30)

        Singleton<TableManager>.Inst.Register( Singleton<HOFTypeDefineTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<HOFWeeklyResultRewardTBL>.Inst );

        #endregion

        // 미션 테이블
        Singleton<TableManager>.Inst.Register( Singleton<MissionDailyTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<MissionAchievementTBL>.Inst );
        // MissionGoogleAchTBL is registered on every platform; nothing here checks the platform.
        Singleton<TableManager>.Inst.Register( Singleton<MissionGoogleAchTBL>.Inst );


        #region 컴플리트 테이블

        Singleton<TableManager>.Inst.Register( Singleton<CollectionTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<CollectionListTBL>.Inst );

        #endregion

        Singleton<TableManager>.Inst.Register( Singleton<ManageRosterAddTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<ManageEnchantPerTBL>.Inst );               // 선수 강화 확률 테이블
        Singleton<TableManager>.Inst.Register( Singleton<ManageEnchantProtectTBL>.Inst );           // 선수 보호 테이블
        Singleton<TableManager>.Inst.Register( Singleton<ManageEnchantPerStringTBL>.Inst );         // 선수 강화에 사용되는 텍스트
        Singleton<TableManager>.Inst.Register( Singleton<ManageTradeOptionTBL>.Inst );              // 선수 영입 요청시 올라가는 옵션


        // 선수 영입 요청시 초기 정보 설정
        Singleton<TableManager>.Inst.Register( Singleton<ManageInventoryTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<ManageContractTBL>.Inst );

        // 팀 덱 로드 테이블
        Singleton<TableManager>.Inst.Register( Singleton<TeamDeckTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<PlayerSynergyTBL>.Inst );

        Singleton<TableManager>.Inst.Register( Singleton<PlayerDefineEnchantTBL>.Inst );


        Singleton<TableManager>.Inst.Register( Singleton<ManageReleaseTBL>.Inst );


        Singleton<TableManager>.Inst.Register( Singleton<ManageTradePlayerPointTBL>.Inst );


        Singleton<TableManager>.Inst.Register( Singleton<ManageTradeOfferPlayerKindTBL>.Inst );   // 트레이드 시 선수 종류별 확률표
        Singleton<TableManager>.Inst.Register( Singleton<ManageTradeOfferOverallTBL>.Inst );       // 트레이드 시 OVR 수치별 확률표
        Singleton<TableManager>.Inst.Register( Singleton<ManageTradeCountTBL>.Inst );              // 트레이드 횟수 관련 테이블

        Singleton<TableManager>.Inst.Register(Singleton<TrainingCostTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TrainingOpenCostTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TrainingTimeShortenTBL>.Inst);

        // 선수 포인트 사용 산출 테이블        
        Singleton<TableManager>.Inst.Register( Singleton<ItemExchangeTBL>.Inst );

        // 대전 정의 테이블
        Singleton<TableManager>.Inst.Register( Singleton<VersusDefineTBL>.Inst );

        // 버서스 그룹 포인트별 정보 테이블
        Singleton<TableManager>.Inst.Register( Singleton<VersusUserGroupPointTBL>.Inst );
        // The weekly result rewards are registered next to the group point table they sit with.
        Singleton<TableManager>.Inst.Register( Singleton<VersusNewWeeklyResultRewardTBL>.Inst );

        Singleton<TableManager>.Inst.Register( Singleton<VersusEmoticonTBL>.Inst );   // 감정표현 사용가능 레벨 정보 테이블

        // 마켓 테이블
        Singleton<TableManager>.Inst.Register( Singleton<MarketCommonPriceTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<MarketSearchTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<MarketSalePriceRangeTBL>.Inst );

        // 캐시 관련 테이블
        Singleton<TableManager>.Inst.Register( Singleton<MileageResetTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<ChargeTBL>.Inst );
        Singleton<TableManager>.Inst.Register( Singleton<ChargeMonthTBL>.Inst );

        // 상점 관련 테이블
        Singleton<TableManager>.Inst.Register( Singleton<CommonShopColorTBL>.Inst );        
        Singleton<TableManager>.Inst.Register( Singleton<CommonShopImageTBL>.Inst );        
        Singleton<TableManager>.Inst.Register( Singleton<RulePackageTBL>.Inst );            // 신 패키지 구매여부에 대한 테이블

        Singleton<TableManager>.Inst.Register( Singleton<DailyGiftTBL>.Inst );              // 출석 보상 관련 테이블


        // The older DailyGiftTBL stays registered, so both attendance tables are loaded.
        Singleton<TableManager>.Inst.Register( Singleton<NewDailyGiftTBL>.Inst );           // 새로운 출석 보상 테이블
        Singleton<TableManager>.Inst.Register( Singleton<NewDailyMissionTBL>.Inst );        // 일일 첫접속 보상 테이블

        // 대전 턴제 테이블
        Singleton<TableManager>.Inst.Register( Singleton<TurnVersusActivePointTBL>.Inst );      // 활동량 별 턴 정보 테이블
        Singleton<TableManager>.Inst.Register( Singleton<TurnVersusActivePointGradeTBL>.Inst ); // 그룹 별 활동량 최대, 최소 범위
        Singleton<TableManager>.Inst.Register( Singleton<TurnVersusInningResultItemTBL>.Inst ); // 이닝 경기 결과별 지급 보상

        Singleton<TableManager>.Inst.Register( Singleton<TurnVersusDefineTBL>.Inst );           // 턴제 버서스 정의 테이블

        // 친구 초대시스템 테이블
        Singleton<TableManager>.Inst.Register(Singleton<FriendInviteTBL>.Inst);

        //투구 튜토리얼 테이블
        Singleton<TableManager>.Inst.Register(Singleton<TutorialPitchingGuideTBL>.Inst);

        //시구 테이블
        Singleton<TableManager>.Inst.Register( Singleton<SeasonPitchingGuideTBL>.Inst );
        //타격 시즌모드 튜토리얼 테이블
        Singleton<TableManager>.Inst.Register( Singleton<SeasonBattingGuideTBL>.Inst );
        // 시즌 연승 테이블
        Singleton<TableManager>.Inst.Register( Singleton<SeasonStreakRecordTBL>.Inst );

        // 구입 상품 선수 테이블
        Singleton<TableManager>.Inst.Register(Singleton<ShopDirectDefineTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ShopDirectListTBL>.Inst);

        // 버서스 매칭 유저 조작 테이블
        Singleton<TableManager>.Inst.Register(Singleton<VersusUserManageTBL>.Inst);

        // 장비 세트 옵션 테이블
        Singleton<TableManager>.Inst.Register(Singleton<EquipSetEffectTBL>.Inst);

        // 퀵메뉴 관련 테이블
        Singleton<TableManager>.Inst.Register( Singleton<CommonQuickMenuTBL>.Inst );
        // All direct registrations end here. The rule, season, homerun and club groups follow
        // through TableRegister, and SystemDefineTBL is registered last.
        Singleton<TableManager>.Inst.Register( Singleton<QuickMenuBlockTBL>.Inst );

        // 스테미아 공통 룰 테이블
        TableRegister.OnRuleTBLs();

        // 시즌 모드 관련 테이블
        TableRegister.OnSeasonTBLs();

        // 홈런 배터리 관련 테이블
        TableRegister.OnHomerunTBLs();

        // 구단 관련 테이블
        TableRegister.OnClubTBLs();
        TableRegister.OnClubOccupyTBLs();

        // 시스템 설정 정보
        Singleton<TableManager>.Inst.Register( Singleton<SystemDefineTBL>.Inst );

        // 파일 테이블 초기화
        Singleton<TableManager>.Inst.Initialize();

        // 커스텀 컬러 적용
        CustomColor.Refresh();

        // 패킷 체커(응답 지연 시스템) 리프레쉬
        PacketChecker.Refresh( SystemDefine.NetworkLatencyTime );

        // CustomColor and PacketChecker are refreshed only after TableManager.Initialize. Moving
        // them above it would run them before the file tables are initialized.
        return true;
    }



    /// <summary>
    /// 소멸.
    /// 테이블 리스트를 먼저 클리어 해준 뒤, 테이블 관리자 클래스의 소멸자를 호출.
    /// </summary>
    public static void Destroy()
    {
        // TableManager.Destroy is the single tear-down point for every table registered in
        // Initialize. PlayerSearch is cleaned up after it.
        Singleton<TableManager>.Inst.Destroy();

        PlayerSearch.Cleanup();
    }

    
}
