/*
 * Fills the club occupation match start screen with the away and home team panels, each showing a
 * starting pitcher card, and with match labels that include the win reward points. Init sets the
 * static texts once. Apply is called later, once the occupy manager holds the match data, and
 * fills the teams and match info from that data. The nested TeamInfo builds its card from the
 * prefab the first time it is needed and reuses it on every later apply.
 */
using UnityEngine;
using System;
using Club;
using Match;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class ClubOccupyMatchStartMainUI : UIBase
{
    #region SERIALIZE

    [System.Serializable]
    public class TeamInfo
    {
        public GameObject           root_CardObject = null;
        public TeamInfoUI           unit_TeamInfo = null;
        /// <summary>
        /// Set at run time by AttachCard rather than wired in the inspector.
        /// </summary>
        [HideInInspector]
        public CardUI               item_CardUI = null;
        
        /// <summary>
        /// Fills the team panel and then puts the start pitcher on the card; teamInfo must not be
        /// null here, because startPitcher is read directly, unlike in the one-argument overload.
        /// </summary>
        public void ApplyTeamInfo(Match.TeamInfo teamInfo, GameObject prefab)
        {
            ApplyTeamInfo(teamInfo);
            AttachCard(prefab, teamInfo.startPitcher);
        }
        
        /// <summary>
        /// The card is created only on the first call, when item_CardUI is still null and a root
        /// exists; later calls reuse it and only re-apply the player, so repeated applies never
        /// stack cards. With no root_CardObject, no card is made and the call does nothing.
        /// </summary>
        public void AttachCard(GameObject prefab, PlayerBase playerBase)
        {
            if (item_CardUI == null && root_CardObject != null)
            {
                item_CardUI = UIUtil.GetPrefab<CardUI>(root_CardObject, prefab, false);
            }
            if (item_CardUI != null)
            {
                item_CardUI.Apply(playerBase);
            }
        }
        
        /// <summary>
        /// Returns silently when either the target widget or the data is missing.
        /// </summary>
        public void ApplyTeamInfo(Match.TeamInfo teamInfo)
        {
            if (unit_TeamInfo == null || teamInfo == null)
            {
                return;
            }
            unit_TeamInfo.Apply(teamInfo);
        }
    }

    [SerializeField]
    StringUIs unit_Strings = null;

    [SerializeField]
    UILabel label_StadiumField = null;

    [SerializeField]
    UILabel label_WeeklyNo = null;

    [SerializeField]
    UILabel label_WinnerPoint = null;

    [SerializeField]
    UILabel label_StadiumName = null;

    [SerializeField]
    GameObject prefab_Card = null;

    [SerializeField]
    TeamInfo ui_AwayTeam = null;

    [SerializeField]
    TeamInfo ui_HomeTeam = null;

    #endregion SERIALIZE

    /// <summary>
    /// 컨텐츠 매니저.
    /// </summary>
    public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    
    /// <summary>
    /// 점령전 메니저.
    /// </summary>
    public OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }

    /// <summary>
    /// 매치 메니저.
    /// </summary>
    public Match.DataManager matchMgr { get { return occupyMgr.matchDataMgr; } }

    /// <summary>
    /// Static texts are set once here, not on each Apply.
    /// </summary>
    public override void Init()
    {
        base.Init();

        ApplyString();
    }
    
    public override void Clear()
    {
        base.Clear();
    }
    
    /// <summary>
    /// Must run after Init, once the match data is loaded; every call refreshes the same widgets in
    /// place.
    /// </summary>
    public void Apply()
    {
        ApplyTeam();
        ApplyMatchInfo();
    }
    
    /// <summary>
    /// A side whose panel is unassigned is skipped; each side reads its team from the match
    /// manager's team manager by field side.
    /// </summary>
    void ApplyTeam()
    {
        if (ui_AwayTeam != null)
        {
            ui_AwayTeam.ApplyTeamInfo(matchMgr.teamMgr.GetTeam(FieldType.Away), prefab_Card);
        }
        if (ui_HomeTeam != null)
        {
            ui_HomeTeam.ApplyTeamInfo(matchMgr.teamMgr.GetTeam(FieldType.Home), prefab_Card);
        }
    }

    /// <summary>
    /// Every label is optional, and an unassigned one is skipped.
    /// </summary>
    void ApplyMatchInfo()
    {
        if (label_StadiumField != null)
        {
            UIUtil.SetLabel(label_StadiumField, string.Format("{0} {1}", 0, 0));
        }
        if (label_StadiumName != null)
        {
            UIUtil.SetLabel(label_StadiumName, Utility.GetStringFormat(0, 1));
        }
        if (label_WeeklyNo != null)
        {
            UIUtil.SetLabel(label_WeeklyNo, Utility.GetStringFormat(0, occupyMgr.weeklyIdx));
        }
        if (label_WinnerPoint != null)
        {
            // The reward shown is the one a win brings: that of the other team's user, looked up by
            // user code in the away club's party (the other club's); no match shows 0 points.
            var user = occupyMgr.matchInfo.awayClub.party.At(matchMgr.teamMgr.GetAITeam().userCode);
            UIUtil.SetLabel(label_WinnerPoint, Utility.GetStringFormat(0, (user == null ? 0 : user.rewardPoint.win)));
        }
    }
    
    void ApplyString()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 0);
        Unit.StringUIs.SetLabel(unit_Strings, 0, 0);
        Unit.StringUIs.SetLabel(unit_Strings, 0, 0);
        Unit.StringUIs.SetLabel(unit_Strings, 0, 0);
    }
}
