/*
 * Singleton that owns all versus state: one VersusInfo per mode, season and ticket info, the
 * pending invitation, buff info, and the current match connection and status. Initialize must run
 * before any other member, because it builds the per-mode array and sub-objects that the accessors
 * index into. SetModeType chooses which entry vsCurrent returns. The Set* methods write server
 * values into these objects.
 */
using UnityEngine;



public class VersusManager : Singleton<VersusManager>
{
    public VersusManager()
    {
    }



    #region PROPERTY
    public Versus.eStatus status { get; private set; }
    public Versus.eModeType curModeType { get; private set; }

    public VersusDescInfo vsDescInfo { get; private set; }
    public int seasonNo { get { return vsDescInfo.seasonNo; } }
    public byte dayCount { get { return vsDescInfo.dayCount; } }

    public int userTeamNo { get { return Singleton<UserBase>.Inst.TeamNo; } }

    public VersusInfo[] vsModeInfo { get; private set; }
    public VersusInfo vsCurrent { get { return GetVersusInfo(curModeType); } }
    /// <summary>
    /// Direct array access with no null or range check; vsModeInfo must have been created by
    /// Initialize.
    /// </summary>
    public VersusInfo vsAction { get { return vsModeInfo[(int)Versus.eModeType.Action]; } }
    public VersusInfo vsSimulation { get { return vsModeInfo[(int)Versus.eModeType.Simulation]; } }
    public VersusInfo vsFriendly { get { return vsModeInfo[(int)Versus.eModeType.Friendly]; } }

    // multi-match optional info
    public VersusInvitation vsInvitation { get; private set; }

    // buff info
    public VersusGameBuffInfo vsGameBuffInfo { get; private set; }


    public uint matchID { get; private set; }
    public string matchNetIP { get; private set; }
    public ushort matchNetPort { get; private set; }

    public Match.MatchStatus matchStatus { get; private set; }
    public Match.DataManager matchDataMgr { get; private set; }
    #endregion

    public byte tempRankTypeIdx
    {
        get;
        set;
    }
    public bool tempVsReward
    {
        get;
        set;
    }

    public void Initialize()
    {
        // Each mode gets its own inning count: Action 4, Simulation 9, Friendly 1.
        matchDataMgr = new Match.DataManager(Match.GameMode.Versus);
        vsDescInfo = new VersusDescInfo();

        vsModeInfo = new VersusInfo[(int)Versus.eModeType.Max];
        vsModeInfo[(int)Versus.eModeType.Action] = new VersusInfo(Versus.eModeType.Action, Versus.eInningType.Inning4);
        vsModeInfo[(int)Versus.eModeType.Simulation] = new VersusInfo(Versus.eModeType.Simulation, Versus.eInningType.Inning9);
        vsModeInfo[(int)Versus.eModeType.Friendly] = new VersusInfo(Versus.eModeType.Friendly, Versus.eInningType.Inning1);

        vsInvitation = new VersusInvitation();
        vsGameBuffInfo = new VersusGameBuffInfo((int)Versus.eModeType.Max);

        status = Versus.eStatus.None;
        // Max means no mode is selected yet. Until SetModeType is called, vsCurrent logs an error
        // and returns null.
        curModeType = Versus.eModeType.Max;

        matchStatus = Match.MatchStatus.Max;
    }

    public void RegLoad()
    {
        if (null == vsModeInfo)
            return;

        for(int i = 0; i < vsModeInfo.Length; ++i)
        {
            if(vsModeInfo[i] != null)
            {
                vsModeInfo[i].setInfo.RegLoad();
            }
        }
    }

    /// <summary>
    /// Drops the owned objects. Initialize must be called again before the manager is used.
    /// </summary>
    public void Destroy()
    {
        matchDataMgr = null;
        vsDescInfo = null;
        vsModeInfo = null;
        vsInvitation = null;
        vsGameBuffInfo = null;
    }



    public void OnStatus(Versus.eStatus _status)
    {
        Debug.LogFormat("[VERSUS] change status ({0} > {1})", status.ToString(), _status.ToString());
        status = _status;
    }

    public void SetModeType(Versus.eModeType type)
    {
        Debug.LogFormat("[VERSUS] change mode ({0} > {1})", curModeType.ToString(), type.ToString());
        curModeType = type;
    }

    public VersusInfo GetVersusInfo(Versus.eModeType type)
    {
        // Only indices from 0 up to Max can be read. Any other value logs an error, pauses the
        // editor with Debug.Break and returns null.
        if(0 <= (int)type && (int)type < (int)Versus.eModeType.Max)
        {
            return vsModeInfo[(int)type];
        }

        Debug.LogErrorFormat("[VERSUS] eModeType({0}) isn't exsits.", type);
        Debug.Break();

        return null;
    }

    public TeamRecord GetVersusRecord(Match.PlayType playType)
    {
        // Play type is mapped to a mode first. Null comes back when the mode is invalid or no
        // records have been made yet.
        var versusInfo = GetVersusInfo(Versus.Utility.GetModeType(playType));
        return versusInfo != null ? versusInfo.userRecords : null;
    }

    /// <summary>
    /// Also refreshes ticket info, which marks vsDescInfo as initialized.
    /// </summary>
    public void SetVersusDescInfo(byte dayCount, int seasonNo, int seasonExpire, int ticketCnt, int refillTime)
    {
        vsDescInfo.dayCount = dayCount;
        vsDescInfo.seasonNo = seasonNo;
        vsDescInfo.seasonExpireTime.Active(seasonExpire);

        SetVersusTicketInfo(ticketCnt, refillTime);
    }

    public void SetVersusTicketInfo(int ticketCnt, int refillTime)
    {
        vsDescInfo.SetTicketCount(ticketCnt, refillTime);
    }

    public void ResetPlayerRecords()
    {
        foreach (var info in vsModeInfo)
        {
            if (info != null)
            {
                info.ResetPlayerRecords();
            }
        }
    }

    /// <summary>
    /// Clears each mode's result and reward but keeps its records and rank data.
    /// </summary>
    public void ResetSeasonResults()
    {
        foreach(var info in vsModeInfo)
        {
            if (info != null)
            {
                info.ApplyResultInfo(null);
                info.ApplyRewardInfo(null);
            }
        }
    }

    public void SetMatchInfo(uint uMatchID, string ip, ushort port)
    {
        matchID = uMatchID;
        matchNetIP = ip;
        matchNetPort = port;
    }

    public void SetMatchStatus(Match.MatchStatus eStatus)
    {
        matchStatus = eStatus;
    }

    /// <summary>
    /// Does nothing if the user has no team or the team has no user info.
    /// </summary>
    public void UpdateUserStatus(int userKey, Match.MatchPlayerStatus userStatus)
    {
        Match.TeamInfo teamInfo = matchDataMgr.teamMgr.GetTeam(userKey);
        if (teamInfo != null && teamInfo.userInfo != null)
        {
            teamInfo.userInfo.userStatus = userStatus;
        }
    }

}
