/*
 * Holds one game mode's versus state: its set info, rate and rank data, ranker list, history,
 * weekly goals, player records, and the latest result and reward. Most properties forward to
 * setInfo or rateInfo. Player records are created lazily by the first MakeBatterRecord or
 * MakePitcherRecord call. GetBalance compares a rank point with the point-group table to decide
 * promotion, demotion or staying in rank.
 */
using UnityEngine;



public class VersusInfo
{
    #region VAR
    public int penaltyPoint;
    /// <summary>
    /// A nonzero value means true; read it through isNoneResult.
    /// </summary>
    public byte noneResult; // true or false
    #endregion




    public VersusInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning4)
    {
        setInfo = new VersusSetInfo(_modeType, _innType, Match.GameRule.Normal);
        rateInfo = new VersusRateInfo();
        rankerInfos = new Versus.RankerListInfo();
        vsHistory = new Versus.History();
        vsGoalMgr = new Versus.GoalManager(Versus.Utility.maxGoalCount);
        
        // Only Friendly mode gets a MatchInfo. For every other mode vsMatchInfo is null.
        vsMatchInfo = (_modeType == Versus.eModeType.Friendly ? new Versus.MatchInfo() : null);
        isPrevResultValid = false;
    }




    #region PROPERTY
    public VersusSetInfo setInfo { get; private set; }
    public Versus.eModeType modeType { get { return setInfo.modeType; } }
    public Versus.eInningType inningType { get { return setInfo.inningType; } }
    public Match.PlayType playType { get { return setInfo.playType; } }
    public int playRoster { get { return setInfo.playRoster; } }
    public bool isRoomLock { get { return setInfo.isRoomLock; } }

    public Versus.MatchInfo vsMatchInfo { get; private set; }

    public VersusRateInfo rateInfo { get; private set; }
    public int oldRankPoint { get { return rateInfo.currSeasonPrevPoint; } }
    public int nowRankPoint { get { return rateInfo.currSeasonCurrPoint; } }
    public int nowRank { get { return rateInfo.currRankUser; } }
    public int prevRank { get { return rateInfo.prevRankUser; } }

    public int winCount { get { return rateInfo.nWinCount; } }
    public int loseCount { get { return rateInfo.nLoseCount; } }
    public int drawCount { get { return rateInfo.nDrawCount; } }
    public int matchTotalCount { get { return rateInfo.nMatchTotalCount; } }
    public int nowSuccessiveCount { get { return rateInfo.nNowSuccessiveCount; } }
    public int maxSuccessiveCount { get { return rateInfo.nMaxSuccessiveCount; } }
    
    public Versus.RankerListInfo rankerInfos { get; private set; }

    public TeamRecord userRecords { get; private set; }
    public Versus.History vsHistory { get; private set; }
    public Versus.GoalManager vsGoalMgr { get; private set; }

    public bool isPrevResultValid { get; private set; }
    public Versus.ResultInfo resultInfo { get; private set; }
    public Versus.RewardInfo rewardInfo { get; private set; }

    public bool isPenalty { get { return 0 < penaltyPoint ? true : false; } }
    public bool isNoneResult { get { return 0 < noneResult ? true : false; } }
    #endregion

    #region METHODS
    /// <summary>
    /// Does nothing until a record has been made.
    /// </summary>
    public void ResetPlayerRecords()
    {
        if (userRecords != null)
        {
            userRecords.Reset();
        }
    }

    /// <summary>
    /// The first call creates the team record using _tID for both team arguments. Later calls reuse
    /// that record even if they pass a different _tID.
    /// </summary>
    public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID)
    {
        if (userRecords == null)
        {
            userRecords = new TeamRecord(_tID, _tID, false);
        }

        return userRecords.MakeBatterRecord(_uID, _pID, _tID);
    }

    public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID)
    {
        if (userRecords == null)
        {
            userRecords = new TeamRecord(_tID, _tID, false);
        }

        return userRecords.MakePitcherRecord(_uID, _pID, _tID);
    }

    public void ApplyResultInfo(Versus.ResultInfo rInfo)
    {
        resultInfo = rInfo;
    }

    public void ApplyRewardInfo(Versus.RewardInfo rInfo)
    {
        rewardInfo = rInfo;
    }

    public void SetPrevResult(bool bPrevResult)
    {
        isPrevResultValid = bPrevResult;
    }

    /// <summary>
    /// Uses the current season point by default, or the previous one when isNowPoint is false. If
    /// the point has no group data, it logs an error and returns Rank.
    /// </summary>
    public Versus.eBalanceType GetBalance(bool isNowPoint = true)
    {
        int point = rateInfo.currSeasonCurrPoint;
        if (!isNowPoint)
        {
            point = rateInfo.currSeasonPrevPoint;
        }

        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(this.modeType, point);
        if (data == null)
        {
            Debug.LogErrorFormat("[ERROR]  GetBalance mode {0}, rankpoint {1}", this.modeType, point);
            return Versus.eBalanceType.Rank;
        }

        int upgradePoint = data.UpgradePoint;
        int degradePoint = data.DegradePoint;

        // Promotion is checked first, so a point that meets both thresholds is reported as
        // Challenger. For example, with an upgrade point of 1500, a point of 1600 gives Challenger
        // only if a class above exists. At the top class it falls through to the demotion check
        // and then to Rank.
        if (
            upgradePoint <= point &&  // 승급기준점 이상일 경우
            VersusUserGroupPointTBL.GetDataByClassID(data.modeType, data.classID + 1) != null  // 한단계 상위의 클래스가 존재할 경우
            )
        {
            return Versus.eBalanceType.Challenger;  // 승급
        }

        if (
            degradePoint >= point &&  // 강등기준점 이하일 경우
            VersusUserGroupPointTBL.GetDataByClassID(data.modeType, data.classID - 1) != null  // 한단계 하위의 클래스 존재할 경우                             
            )
        {
            return Versus.eBalanceType.Demotion;  // 강등
        }

        return Versus.eBalanceType.Rank;
    }
    #endregion

}
