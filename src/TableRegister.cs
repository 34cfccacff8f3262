/// <summary>
/// Passes the shared singleton instance of each data table to the one TableManager. The tables are
/// split into groups, and each group has its own static method: match, season, versus, homerun,
/// manage, market, mission, charge, common, service, tutorial, club, club occupy and rule. Each
/// method is a flat run of Register calls in line order, and the class keeps no state of its own,
/// so the caller decides which groups run and when. The team tables' static getters read
/// Singleton&lt;...&gt;.Inst, the same object handed over here, so whatever TableManager does to a
/// registered table is what those getters see.
/// </summary>
public static class TableRegister
{
	/// <summary>
	/// Registers 57 tables, the largest group: team, player, equipment, skill, AI, formation, ball,
	/// camera, game, sound, commentator, stadium, direction, shadow, shader and batted-ball tables.
	/// GameCommonTBL, GlobalConstTBL, GameConfigTBL, GameRuleTBL and GameSpeedTBL are registered
	/// only here, not by OnCommonTBLs or OnRuleTBLs, so a caller that relies on them being
	/// registered has to run this method.
	/// </summary>
	public static void OnMatchTBLs()
	{
		// The three team tables come first. In their shown code, each Initialize reads only its
		// own file and touches no other table, so their own code puts no constraint on the order
		// of these three lines.
		Singleton<TableManager>.Inst.Register(Singleton<TeamGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamUniformTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPositionTBL>.Inst);
		// Most PlayerDefine tables are registered here, but PlayerDefineKindTBL and
		// PlayerDefineMonthlyTBL are registered by OnManageTBLs instead, so they are not part of
		// this call.
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineParamTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionIdTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionPenaltyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerReportPitcherTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePartsItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPartsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ScaleDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipPartsGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeRelieveTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillChangeCostTBL>.Inst);
		// The AI tables are not contiguous: these seven simulation and constant tables come first,
		// the two formation tables follow, and three more AI condition and situation tables come
		// after those.
		Singleton<TableManager>.Inst.Register(Singleton<AISimulationDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIPlayerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIBatterChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DefenseFormationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AutoDefenseFormationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AISituationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIBuntConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BallDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CameraDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameCommonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GlobalConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameRuleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameSpeedTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BeginnerCareTBL>.Inst);
		// The sound and commentator tables belong to this group only; none of the other methods
		// registers them.
		Singleton<TableManager>.Inst.Register(Singleton<SoundGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SoundListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommentatorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommentatorListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<OverrunPathTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AnimationShadowTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ShaderTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumMaterialTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SliceBattedBallTBL>.Inst);
	}

	/// <summary>
	/// Registers 26 season tables. The season homerun and all-star tables are in this group,
	/// separate from the Homerun-prefixed tables of OnHomerunTBLs, so registering the homerun group
	/// alone does not register SeasonHomerunAITBL or its neighbours.
	/// </summary>
	public static void OnSeasonTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSpecTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonTeamLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPennantRaceRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPlayerRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameRewardItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSettingDifficultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointFielderTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointStarterTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointRelieferTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunAITBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunNumberRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunTournamentTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAllStarDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAllStarBonusRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionComboRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMvpPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonActionPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonActionPointRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPlayerUpStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonDefaultUpStatTBL>.Inst);
	}

	/// <summary>
	/// Registers the eight Versus-prefixed tables.
	/// </summary>
	public static void OnVersusTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<VersusDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusWeeklyGoalListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusNewWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusTodayMatchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusEmoticonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusUserGroupPointTBL>.Inst);
	}

	/// <summary>
	/// Registers the eight Homerun-prefixed tables; the SeasonHomerun tables are registered by
	/// OnSeasonTBLs instead.
	/// </summary>
	public static void OnHomerunTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<HomerunBuffItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunCrashPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDistancePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGameResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunSpecialBallTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGoalPointTBL>.Inst);
	}

	/// <summary>
	/// Registers 24 tables: team creation, team deck, two PlayerDefine tables, the Manage-prefixed
	/// tables, and ItemCostsTBL and ItemMixTBL. ItemTBL itself is registered by OnCommonTBLs, so
	/// the item cost and mix tables sit in a different group from the item table.
	/// </summary>
	public static void OnManageTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreateListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerMainTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerNormalTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamDeckTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineMonthlyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerStringTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantStatUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageContractTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutSendTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManagePieceAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeCountTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupExpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupGivePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupNeedPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupResetPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRosterAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageReleaseTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageInventoryTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageUniformSpecTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemCostsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemMixTBL>.Inst);
	}

	/// <summary>
	/// Registers the three Market-prefixed tables.
	/// </summary>
	public static void OnMarketTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<MarketCommonPriceTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketSalePriceRangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketSearchTBL>.Inst);
	}

	/// <summary>
	/// Registers eight tables: the three Mission-prefixed tables, NewDailyMissionTBL, the two HOF
	/// tables and the two Collection tables. MissionClubDailyTBL and MissionClubWeeklyTBL are
	/// registered by OnClubTBLs, not here.
	/// </summary>
	public static void OnMissionTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<MissionDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionAchievementTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionGoogleAchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HOFTypeDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HOFWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionListTBL>.Inst);
	}

	/// <summary>
	/// Registers the two Charge tables.
	/// </summary>
	public static void OnChargeTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ChargeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ChargeMonthTBL>.Inst);
	}

	/// <summary>
	/// Registers nine tables: ItemTBL, the four String tables and four Common-prefixed tables.
	/// GameCommonTBL and GlobalConstTBL are registered by OnMatchTBLs, not here.
	/// </summary>
	public static void OnCommonTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringTipTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringStaffrollTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMailTypeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonLoadingImgTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonBroadCastTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMainBannerTBL>.Inst);
	}

	/// <summary>
	/// Registers three tables: MileageResetTBL and both daily gift tables. ClubDailyGiftTBL and
	/// ClubAddDailyGiftTBL are registered by OnClubTBLs.
	/// </summary>
	public static void OnServiceTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<MileageResetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyGiftTBL>.Inst);
	}

	/// <summary>
	/// Registers the twelve Tutorial-prefixed tables.
	/// </summary>
	public static void OnTutorialTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGameLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGameTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialGameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialRosterLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialEnchantTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialTrainingTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialCompleteRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialStepTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGamePlayerStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGamePlayerPositionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialTrainingItemTBL>.Inst);
	}

	/// <summary>
	/// Registers 15 tables: 13 Club-prefixed ones, plus MissionClubDailyTBL and
	/// MissionClubWeeklyTBL, which are registered here rather than in OnMissionTBLs.
	/// </summary>
	public static void OnClubTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ClubDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubAuthorityTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemDesignTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackDesignTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackSkinTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffSlotTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubLevelUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubChangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubAddDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubWeeklyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDonateTBL>.Inst);
	}

	/// <summary>
	/// Registers the four ClubOccupy tables. This is a separate method from OnClubTBLs, so neither
	/// call registers the other group.
	/// </summary>
	public static void OnClubOccupyTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyRankRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyBuffTBL>.Inst);
	}

	/// <summary>
	/// Registers the four RulePlayer tables; GameRuleTBL is registered by OnMatchTBLs.
	/// </summary>
	public static void OnRuleTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketTopTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionListTBL>.Inst);
	}
}
