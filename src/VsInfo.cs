using System.Collections.Generic;

/// <summary>
/// 모드별 정보
/// </summary>
public class VsModeRankInfo
{
    /// <summary>
    /// 모드 종류
    /// </summary>
    public Versus.eModeType     modeType;

    /// <summary>
    /// 랭크 포인트
    /// </summary>
    public int  rankPoint;

    /// <summary>
    /// 승리 횟수
    /// </summary>
    public int  winCount;

    /// <summary>
    /// 패배 횟수
    /// </summary>
    public int  loseCount;

    /// <summary>
    /// 무승부 횟수
    /// </summary>
    public int  drawCount;

    /// <summary>
    /// 최대 연승
    /// </summary>
    public int  maxWinContinue;
    
    /// <summary>
    /// 지난 시즌 랭킹
    /// </summary>
    public int  lastRanking;

    /// <summary>
    /// 승리율
    /// </summary>
    public float winRate
    {
        get
        {
            // Draws are left out of the total, so 3 wins, 1 loss and 2 draws give 3 / 4 = 0.75.
            int nTotalPlay = winCount + loseCount;
            // No decided games returns 0 rather than dividing by zero.
            if (0 >= nTotalPlay)
                return 0.0f;

            return (float)winCount / nTotalPlay;
        }
    }
}




/// <summary>
/// 유저의 랭크 모드 정보 요약
/// </summary>
public class UserVsRankInfo
{
    public UserVsRankInfo(int _userIndex, string _userName)
    {
        userIndex   = _userIndex;
        userName    = _userName;
        // Capacity 2 is an initial size only; the list grows if more modes are added.
        vsModeList  = new List<VsModeRankInfo>(2);
    }

    /// <summary>
    /// 상대 유저 인덱스
    /// </summary>
    public int userIndex { get; private set; }

    /// <summary>
    /// 상대 유저 이름
    /// </summary>
    public string userName { get; private set; }

    /// <summary>
    /// 유저의 랭크 모드 리스트
    /// </summary>
    public List<VsModeRankInfo> vsModeList { get; private set; }

    /// <summary>
    /// 유저의 랭크 모드 리스트 수
    /// </summary>
    public int vsModeCount
    {
        get
        {
            return vsModeList.Count;
        }
    }

    /// <summary>
    /// 유저의 랭크 모드 정보를 추가 해준다
    /// </summary>
    public bool AddModeRankInfo(VsModeRankInfo info, bool isOverwrite)
    {
        if (null == info)
            return false;           // 추가 시도 정보 객체의 상태가 잘못됨

        // At most one entry per mode type is kept in the list.
        if (null != GetModeRankInfo(info.modeType))
        {
            // 동일한 모드종류가 존재할 경우에 대한 처리
            if (false == isOverwrite)
                return false;       // 정보 덮어쓰기가 불가능하여 중단

            // 정보 덮어쓰기 (기존 정보 삭제)
            RemoveModeRankInfo(info.modeType);
        }

        // An overwritten mode is appended at the end, so list order is not mode order.
        vsModeList.Add(info);
        return true;
    }

    /// <summary>
    /// 유저의 랭크 모드 정보를 제거해준다 
    /// </summary>
    public bool RemoveModeRankInfo(Versus.eModeType modeType)
    {
        foreach(VsModeRankInfo info in vsModeList)
        {
            if (info.modeType == modeType)
            {
                // Returning right after Remove avoids continuing a foreach over a modified list,
                // which would throw.
                vsModeList.Remove(info);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 유저의 랭크 모드 정보를 반환해준다
    /// </summary>
    public VsModeRankInfo GetModeRankInfo(Versus.eModeType modeType)
    {
        foreach (VsModeRankInfo info in vsModeList)
        {
            if (info.modeType == modeType)
                return info;
        }

        return null;    // 일치하는 정보가 없음
    }

    /// <summary>
    /// 내 랭크 모드 정보 반환
    /// </summary>
    public static UserVsRankInfo GetMyVsRankInfo(string name, VersusManager vsMgr)
    {
        // Index 0 is used for the local player, since this object is built from local versus data
        // and not from a server record.
        UserVsRankInfo vsRankInfo = new UserVsRankInfo(0, name);

        // Walks every mode value from Action through Support, so the enum values in between must
        // stay contiguous.
        for (Versus.eModeType modeType = Versus.eModeType.Action;
            modeType <= Versus.eModeType.Simulation;
            modeType++)
        {
            VsModeRankInfo modeRankInfo = new VsModeRankInfo();
            VersusInfo versusInfo = vsMgr.GetVersusInfo(modeType);

            modeRankInfo.modeType       = modeType;
            modeRankInfo.rankPoint      = versusInfo.rateInfo.currSeasonCurrPoint;
            modeRankInfo.winCount       = versusInfo.rateInfo.nWinCount;
            modeRankInfo.loseCount      = versusInfo.rateInfo.nLoseCount;
            modeRankInfo.drawCount      = versusInfo.rateInfo.nDrawCount;
            modeRankInfo.maxWinContinue = versusInfo.rateInfo.nMaxSuccessiveCount;
            modeRankInfo.lastRanking    = versusInfo.rateInfo.prevRankUser;

            // Each mode appears once in the loop, so overwrite is never needed here.
            vsRankInfo.AddModeRankInfo(modeRankInfo, false);
        }

        return vsRankInfo;
    }
}
