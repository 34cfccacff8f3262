/*
 * Fills the pre-match screen of an occupy match with one club card and one member card for each
 * side. Apply reads both clubs from the occupy manager's current match info and picks each side's
 * member out of that club's party by the user code the match data's team manager holds for that
 * side. Apply therefore needs the match info and team data to be set first, while Init only fills
 * the fixed labels.
 */
using UnityEngine;

public class ClubOccupyMatchStartBotUI : UIBase
{
    [System.Serializable]
    public class Team
    {
        [SerializeField] private Unit.ClubBaseUI unit_ClubBase = null;
        [SerializeField] private Unit.ClubMemberUI unit_ClubMember = null;

        public void Apply(Club.ClubBase clubBase, Club.OccupyUser userData)
        {
            if (null == clubBase || null == userData)
            {
                return;
            }

            if (null != unit_ClubBase)
            {
                unit_ClubBase.Apply(clubBase);
            }

            if (null != unit_ClubMember)
            {
                unit_ClubMember.Apply(userData);
            }
        }
    }

	[SerializeField] private Unit.StringUIs unit_Strings = null;
    [SerializeField] private Team item_AwayTeam = null;
    [SerializeField] private Team item_HomeTeam = null;


    /// <summary>
    /// These accessors resolve through the ClubManager singleton on every read and cache nothing,
    /// so they always reflect the manager's current match.
    /// </summary>
    public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    public Club.OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }
    public Match.DataManager matchMgr { get { return occupyMgr.matchDataMgr; } }

    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if (null != item_AwayTeam)
        {
            // The member comes from the away club's party, looked up by the away team's user code;
            // if At finds nobody, Team.Apply draws nothing for this side.
            item_AwayTeam.Apply(occupyMgr.matchInfo.awayClub.clubBase, occupyMgr.matchInfo.awayClub.party.At(matchMgr.teamMgr.awayTeam.userCode));
        }

        if (null != item_HomeTeam)
        {
            item_HomeTeam.Apply(occupyMgr.matchInfo.homeClub.clubBase, occupyMgr.matchInfo.homeClub.party.At(matchMgr.teamMgr.homeTeam.userCode));
        }
    }

    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 0);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 1);
    }
}
