/*
 * Keeps the home-run mode's session state in a singleton: ranking lists, the player's record, the
 * pre-game selections (batter, roster, pitcher hand, buffs), rewards and the special-ball event.
 * Initialize must run first, since every holder starts null and several methods use them without
 * checks. Before a match, the selected buffs are priced against the user's point and cash
 * balances. MatchStart then builds a fresh Match.DataManager from these selections and the data
 * tables, and GetResult reads the user player's final stats from it once and caches them until the
 * next MatchStart.
 */
using UnityEngine;
using Manage;
using Homerun;
using Match;

public class HomerunManager : Singleton<HomerunManager>
{
    HomerunState m_sceneState = HomerunState.Main;
    public HomerunState sceneState
    {
        get { return m_sceneState; }
        private set { m_sceneState = value; }
    }

    Homerun.BaseInfo m_baseInfo = null;
    RankListInfo m_rankInfo = null;
    RankRecordInfo m_recordInfo = null;
    GameSetInfo m_gameSetInfo = null;
    RewardInfo m_rewardInfo = null;
    WeeklyRewardInfo m_weeklyRewardInfo = null;

    SpecialBallEventInfo m_specialBallInfo = null;

    Match.DataManager m_matchMgr = null;
    ResultInfo m_resultInfo = null;

    public Match.DataManager matchDataMgr
    {
        get
        {
            return m_matchMgr;
        }
    }

    public HomerunManager()
    { 

    }

    /// <summary>
    /// Creates every holder anew and clears the rank list and record; it must run before
    /// SetSpecialBallGroupID or MatchStart, which use these fields without null checks.
    /// </summary>
    public void Initialize()
    {
        m_sceneState = HomerunState.Main;

        m_baseInfo = new BaseInfo();
        m_rankInfo = new RankListInfo();
        m_recordInfo = new RankRecordInfo(0, 0);
        m_gameSetInfo = new GameSetInfo();
        m_rewardInfo = new RewardInfo();
        m_weeklyRewardInfo = new WeeklyRewardInfo();
        m_specialBallInfo = new SpecialBallEventInfo();

        ResetRankInfo();
        ResetRecordInfo();
    }

    public void Destroy()
    {

    }

    /// <summary>
    /// Clears each holder in place instead of dropping it, so objects already handed out by the
    /// getters stay valid; the scene state returns to Main.
    /// </summary>
    public void Cleanup()
    {
        m_sceneState = HomerunState.Main;

        if (m_baseInfo != null)
        {
            m_baseInfo.Clear();
        }

        if (m_rankInfo != null)
        {
            ResetRecordInfo();
        }

        if (m_recordInfo != null)
        {
            ResetRankInfo();
        }

        if (m_gameSetInfo != null)
        {
            m_gameSetInfo.Clear();
        }

        if (m_rewardInfo != null)
        {
            m_rewardInfo.Clear();
        }

        if (m_weeklyRewardInfo != null)
        {
            m_weeklyRewardInfo.Clear();
        }

        if (m_specialBallInfo != null)
        {
            m_specialBallInfo.Clear();
        }
    }

    public void OnStatus(HomerunState state)
    {
        m_sceneState = state;
    }


    public SpecialBallEventInfo GetSpecialBallInfo()
    {
        return m_specialBallInfo;
    }

    /// <summary>
    /// Decides which special-ball group the next match uses. A 0 or a group ID missing from
    /// HomerunSpecialBallTBL falls back to the table's default group with the event inactive; a
    /// known ID is kept and marks it active. For example, passing 0 stores the default group with
    /// isActiveEvent false. ApplyHRGameInfo reads the stored group ID, so this must run before
    /// MatchStart to take effect.
    /// </summary>
    public void SetSpecialBallGroupID(int specialBallGroupID)
    {

        bool isActiveEvent = false;

        int eventUID = 0;

        if(specialBallGroupID == 0)
        {
            eventUID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_SpecialballDefaultGroup);
        }
        else if (HomerunSpecialBallTBL.IsExistSpecialBallDataByGroupID(specialBallGroupID) == false)
        {
            eventUID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_SpecialballDefaultGroup);
        }
        else
        {
            isActiveEvent = true;
            eventUID = specialBallGroupID;
        }

        m_specialBallInfo.SetEventState(isActiveEvent);

        m_specialBallInfo.SetSpecialBallGroupID(eventUID);
    }


    public Homerun.BaseInfo GetBaseInfo()
    {
        if (m_baseInfo == null)
            return null;

        return m_baseInfo;
    }

    public RankListInfo GetRankInfo()
    {
        if (m_rankInfo == null)
            return null;

        return m_rankInfo;
    }

    public RankRecordInfo GetMyRankInfo()
    {
        if (m_rankInfo == null)
            return null;

        return m_rankInfo.myRankInfo;
    }

    /// <summary>
    /// Stores the passed object itself, so a null argument leaves the held list null.
    /// </summary>
    public void AddRankInfo(RankListInfo info)
    {
        if(m_rankInfo == null)
        {
            m_rankInfo = new RankListInfo();
        }

        m_rankInfo = info;
    }

	public void ResetRankInfo()
	{
		if(m_rankInfo != null)
		{
            m_rankInfo.Clear();
        }
    }


    /// <summary>
    /// recordType is not used; the one held record is returned for any type.
    /// </summary>
    public RankRecordInfo GetMyRecordInfo(byte recordType)
    {
        return m_recordInfo;
    }

    /// <summary>
    /// Stores info itself; a null argument leaves the record null, after which ResetRecordInfo does
    /// nothing.
    /// </summary>
    public void AddRecordInfo(RankRecordInfo info)
    {
        if (m_recordInfo == null)
        {
            m_recordInfo = new RankRecordInfo(0, 0);
        }

        m_recordInfo = info;
    }

    public void ResetRecordInfo()
    {
        if(m_recordInfo != null)
        {
            m_recordInfo.Clear();
        }
    }

    public GameSetInfo GetGameSetInfo()
    {
        return m_gameSetInfo;
    }


    public void SetSelectBatterUID(int uniqueID)
    {
        if(m_gameSetInfo != null)
        {
            m_gameSetInfo.SetBatterUniqueID(uniqueID);
        }
    }

    public int GetSelectBatterUID()
    {
        if (m_gameSetInfo == null)
            return 0;

        return m_gameSetInfo.selectBatterUniqueID;
    }

    /// <summary>
    /// Totals point and cash costs over every buff flagged in the current selection, looking each
    /// up in HomerunBuffItemTBL by its effect-type index, and fails if either total exceeds the
    /// user's balance. For example, selected buffs costing 100 and 200 points need 300; with 250
    /// held the result is false even if cash suffices. Buffs with no table row add nothing.
    /// </summary>
    public bool CheckBuffCostEnough(int buffID)
    {

        GameSetInfo gameInfo = GetGameSetInfo();

        if (gameInfo == null)
            return false;

        int needMoney = 0;
        int needCash = 0;
        for (int nLoop = 0; nLoop < (int)BuffItemEffectType.Buff_Max; nLoop++)
        {
            if (gameInfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)nLoop) == false) continue;

            HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData(nLoop);

            if (buffData == null) continue;

            needMoney += buffData.buffMoney;
            needCash += buffData.buffCash;
        }

        //돈이 충분하지 않으면
		long havingMoney = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
        if (needMoney > havingMoney)
            return false;

        //캐쉬가 충분하지 않으면.
		long havingCash = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
        if (needCash > havingCash)
            return false;

        return true;
    }

    /// <summary>
    /// Same selection walk as CheckBuffCostEnough but sums one currency: eGM_POINT gives the point
    /// total, any other money type the cash total.
    /// </summary>
    public int GetBuffItemCost(E_GAME_MONEY moneyType)
    {
        GameSetInfo gameInfo = GetGameSetInfo();
        if (gameInfo == null)
            return 0;

        int needMoney = 0;
        int needCash = 0;
        for (int nLoop = 0; nLoop < (int)BuffItemEffectType.Buff_Max; nLoop++)
        {
            if (gameInfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)nLoop) == false) continue;

            HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData(nLoop);

            if (buffData == null) continue;

            if (moneyType == E_GAME_MONEY.eGM_POINT)
                needMoney += buffData.buffMoney;
            else
                needCash += buffData.buffCash;
        }

        if (moneyType == E_GAME_MONEY.eGM_POINT)
            return needMoney;
        else
            return needCash;
    }


    public RewardInfo GetRewardInfo()
    {
        return m_rewardInfo;
    }

    public WeeklyRewardInfo GetWeeklyRewardInfo()
    {
        return m_weeklyRewardInfo;
    }



    /// <summary>
    /// Each call replaces the match manager and drops the cached result. The three steps run in
    /// order and stop at the first failure, leaving the partly built manager in place; GameData and
    /// the module type switch to home-run mode only when all succeed.
    /// </summary>
    public bool MatchStart()
    {
        m_matchMgr = new DataManager(GameMode.HomerunMode);
        m_resultInfo = null;

        if (!ApplyHRGameInfo() ||
              !ApplyGameModeInfo() ||
              !ApplyStardiumInfo())
        {
            return false;
        }

        GameData.OnMatchMode(GameMode.HomerunMode);
        m_matchMgr.SetModuleType(PlayModuleType.HomerunMode);
        return true;
    }

    /// <summary>
    /// The player's last ranking value becomes the mode info's best point; with no rank list it is
    /// 0.
    /// </summary>
    private bool ApplyGameModeInfo()
    {
        int lastRankingRecord = 0;

        RankListInfo curListInfo = GetRankInfo();
        if(curListInfo != null)
            lastRankingRecord = curListInfo.myRankInfo.value;

        Match.GameModeInfo modeInfo = null;
        modeInfo = HomerunModeInfo.MakeModeInfo(lastRankingRecord);

        m_matchMgr.ApplyGameModeInfo(modeInfo);
        return true;
    }

    /// <summary>
    /// Builds a single-round derby: round 1 with the selected batter as player 1 and a second clone
    /// of the same card as player 2, then the away and home teams for that round. Selected buffs
    /// found in the table are added to the derby's buff list; combo shield, time and combo-add also
    /// change values given to the derby or player. Returns false when the batter card is not found,
    /// a player cannot be added, or either team fails to build.
    /// </summary>
    private bool ApplyHRGameInfo()
    {
        const int roundNo = 1;
        Match.HRDerbyRounds derbyRounds = null;

        Match.HRDerby hrInfo = new Match.HRDerby(roundNo);
        hrInfo.info.Reset(HRDerbyStatus.Playing, 0, false, 0);

        int comboBarrierCount = 0;
        int lastRecord = 0;

        // The shield buff's effect value becomes the combo barrier count passed to
        // hrInfo.hrInfo.Reset below; without the buff it stays 0.
        if (m_gameSetInfo.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Shield) == true)
        {
            HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData((int)BuffItemEffectType.Buff_Combo_Shield);
            if (buffData != null)
            {
                comboBarrierCount = buffData.buffEffect;
                hrInfo.hrInfo.buffs.Add(buffData);
            }
        }

        RankRecordInfo myRecord = GetMyRankInfo();
        if (myRecord != null)
        {
            lastRecord = myRecord.value;
        }

        // The special-ball group comes from SetSpecialBallGroupID; if that has not run since
        // Initialize or Cleanup, it is 0.
        hrInfo.hrInfo.Reset(lastRecord, comboBarrierCount, m_specialBallInfo.specialBallGroupID);

        derbyRounds = hrInfo.rounds;
        derbyRounds.AddRound(roundNo, 0, 1, 2);
        PlayerBase player1Card = Manage.Utility.FindPlayerCard(m_gameSetInfo.selectBatterUniqueID);
        if (player1Card == null)
        {
            return false;
        }

        var hrPlayer1 = hrInfo.players.AddPlayer(new HRDerbyPlayer(player1Card.Clone(), 1, Singleton<UserBase>.Inst.TeamID, true));
        if (hrPlayer1 == null)
        {
            return false;
        }

        if (m_gameSetInfo.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Power) == true)
        {
            HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData((int)BuffItemEffectType.Buff_Power);
            if (buffData != null)
            {
                hrInfo.hrInfo.buffs.Add(buffData);
            }
        }
        derbyRounds.SetPlayer(hrPlayer1);

        // Player 2 is cloned from the same card and differs from player 1 only in its number and
        // the final flag, false here.
        var hrPlayer2 = hrInfo.players.AddPlayer(new HRDerbyPlayer(player1Card.Clone(), 2, Singleton<UserBase>.Inst.TeamID, false));
        if (hrPlayer2 == null)
        {
            return false;
        }
        derbyRounds.SetPlayer(hrPlayer2);

        // When GetPlayerRound returns null, team building and round.OnPlaying are skipped, yet the
        // derby is still applied and true returned.
        Match.HRDerbyRound round = hrInfo.GetPlayerRound();
        if (round != null)
        {
            HRDerbyPlayerEx hrPlayer = round.GetUserPlayer();
            if (hrPlayer != null)
            {        
                // Play time is the table value plus the time buff's effect; for example, 60 plus
                // an effect of 15 passes 75 to SetPlaying.
                float playTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime);
                if (m_gameSetInfo.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Time) == true)
                {
                    HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData((int)BuffItemEffectType.Buff_Time);
                    if (buffData != null)
                    {
                        playTime = playTime + buffData.buffEffect;
                        hrInfo.hrInfo.buffs.Add(buffData);
                    }
                }

                if (m_gameSetInfo.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Add) == true)
                {
                    HomerunBuffItemData buffData = HomerunBuffItemTBL.GetData((int)BuffItemEffectType.Buff_Combo_Add);
                    if (buffData != null)
                    {
                        // The combo-add buff's effect goes in as SetHomerun's fourth argument,
                        // with the first three at 0.
                        hrPlayer.SetHomerun(0, 0, 0, buffData.buffEffect);
                        hrInfo.hrInfo.buffs.Add(buffData);
                    }
                }

                hrPlayer.SetPlaying(playTime, 0);
            }       

            m_matchMgr.SetPlayRoster(m_gameSetInfo.selectRoster);
            // The uniform spec comes from the item on the selected roster and is applied to the
            // away team only.
            int uniformItemID = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(m_gameSetInfo.selectRoster);
            int uniformSpec = Manage.Utility.GetUniformSpecID(uniformItemID);

            // Any pitcher type other than Right_Hand takes the left-hand table entry; the same
            // pitcher ID builds both sides.
            eHomerunDefine eSelectPitcher = (m_gameSetInfo.selectPitcherType == SelectPitcherType.Right_Hand) ? eHomerunDefine.eHomerunDefine_PitcherRight : eHomerunDefine.eHomerunDefine_PitcherLeft;
            int pitcherID = (int)HomerunDefineTBL.GetData(eSelectPitcher);

            if(TeamFactory.BuildSeasonHRDerbyEx(m_matchMgr, FieldType.Away, round.awayPlayer, pitcherID, uniformSpec) == false)
            {
                return false;
            }

            if (TeamFactory.BuildSeasonHRDerbyEx(m_matchMgr, FieldType.Home, round.homePlayer, pitcherID, 0) == false) // AI 팀은 고정. 유니폼 스펙 없음
            {
                return false;
            }

            round.OnPlaying();
        }

        m_matchMgr.ApplyHRDerby(hrInfo);
        return true;
    }

    /// <summary>
    /// Forces Normal difficulty and takes the stadium from the define table; a non-positive ID
    /// fails the match start and leaves setInfo.stadiumID unchanged.
    /// </summary>
    private bool ApplyStardiumInfo()
    {
        m_matchMgr.setInfo.gameLevel = GameLevel.Normal;

        int stadiumID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_Stadium);
        if (stadiumID > 0)
        {
            m_matchMgr.setInfo.stadiumID = stadiumID;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null until a match has been started and has a user player. The result is made once a
    /// match, so the end reply's record (ResultInfo.Refresh) is what the result screen shows.
    /// </summary>
    public ResultInfo GetResult()
    {
        // The cache is cleared only by MatchStart, so later calls return the same object even if
        // the match data changes.
        if (m_resultInfo != null)
        {
            return m_resultInfo;
        }

        if (m_matchMgr == null || m_matchMgr.hrDerby == null)
        {
            return null;
        }

        Match.HRDerbyRound round = m_matchMgr.hrDerby.GetPlayerRound();
        if (round == null)
        {
            return null;
        }

        HRDerbyPlayerEx hrPlayer = round.GetUserPlayer();
        if (hrPlayer == null)
        {
            return null;
        }

        m_resultInfo = new ResultInfo(hrPlayer.curPoint,
                              hrPlayer.maxCombo,
                              hrPlayer.totalCount,
                              hrPlayer.maxDistance,
                              m_matchMgr.hrDerby.hrInfo.specialBalls.ToArray());
        return m_resultInfo;
    }
}

public class HomerunModeInfo : Match.GameModeInfo
{
	public int bestDistance { get; private set; }
	public int bestCombo { get; private set; }
	public int bestPoint { get; private set; }
	public int bestHRCount { get; private set; }

	public HomerunModeInfo()
		: base()
	{
	}

	public override Match.GameMode GetGameMode()
	{
		return Match.GameMode.HomerunMode;
	}
	/// <summary>
	/// Expects four boxed ints in the order distance, combo, point, home-run count. A null or empty
	/// array leaves the values unchanged, one to three entries throw IndexOutOfRangeException, and
	/// a non-int entry throws InvalidCastException.
	/// </summary>
	public override void Apply(params object[] parameters)
	{
        if (parameters == null || parameters.Length <= 0) return;
		bestDistance = (int)parameters[0];
		bestCombo = (int)parameters[1];
		bestPoint = (int)parameters[2];
		bestHRCount = (int)parameters[3];
	}
	public override string GetModeString()
	{
        return string.Empty;
	}
    public override string GetValueString(bool isAway)
    {
        return string.Empty;
    }
	/// <summary>
	/// Fills only bestPoint and sets the other three to 0.
	/// </summary>
	public static HomerunModeInfo MakeModeInfo(int point)
	{
		var info = new HomerunModeInfo();
		info.Apply(0, 0, point, 0);
		return info;
	}
}
