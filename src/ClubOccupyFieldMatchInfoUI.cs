/*
 * Shows one occupation match: home and away club banners with the field name, the home club's
 * point and rank, and a detail panel for each side. Apply fills all of these from one OccupyMatch.
 * SetTeamInfo and the final assignment on the away panel wire the child panels' enemy, lineup and
 * info clicks, which are forwarded unchanged through onClickEnemy, onClickLineup and onClickInfo.
 * Init and Clear pass through to both detail panels, and Clear releases the children before the
 * base.
 */
using UnityEngine;

public class ClubOccupyFieldMatchInfoUI : UIBase
{
    [System.Serializable]
    public class MatchClubInfoUI
    {
        public Unit.ClubBaseUI uiHomeBase;
        public Unit.ClubBaseUI uiAwayBase;
        public UILabel label_FieldName;

        public void Apply(Club.OccupyMatch info)
        {
            SetClubTeam(uiHomeBase, info.homeClub);
            SetClubTeam(uiAwayBase, info.awayClub);
            // homeClub is read directly here, unlike in the null-checked team setters, so a match
            // passed in must carry a home club.
            SetFieldName(info.homeClub.field);
        }
        private void SetClubTeam(Unit.ClubBaseUI uiClubBase, Club.OccupyMatchClub info)
        {
            if(null != uiClubBase && null != info)
            {
                uiClubBase.Apply(info.clubBase);
            }
        }

        // 해당 정보는 홈팀의 정보로만 출력한다
        private void SetFieldName(Club.OccupyField field)
        {
            // The table lookup serves only as a guard; if the stadium ID has no entry, the label
            // keeps its old text.
            ClubOccupyInfoData occupyData = ClubOccupyInfoTBL.GetData(field.stadiumID);
            if(null != occupyData)
            {
                string stadiumName = Club.Utility.GetStadiumName(field.stadiumID);
                // fieldIdx is treated as 1-based here: field 1 is looked up as index 0.
                string fieldName = Club.Utility.GetFieldName(field.stadiumID, field.fieldIdx - 1);
                // Stadium name and field name are placed on two lines, stadium first.
                UIUtil.SetLabel(label_FieldName, string.Format("{0}\n{1}", stadiumName, fieldName));
            }
        }
    }
    [System.Serializable]
    public class UserClubRecordUI
    {
        public UILabel label_Point;
        public UILabel label_Rank;

        public void Apply(long point, int rank)
        {
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970608, point));    // {0} point
            UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(970610, rank));      // {0}위
        }
    }

    [SerializeField]
    private ClubOccupyFieldMatchInfoUI.MatchClubInfoUI uiClubInfo;
    [SerializeField]
    private ClubOccupyFieldMatchInfoUI.UserClubRecordUI uiUserClubRecord;

    /// <summary>
    /// Detail panels for the home and away clubs; only the away panel is hooked up for enemy picks
    /// in Apply.
    /// </summary>
    [SerializeField]
    private ClubOccupyFieldClubInfoUI uiHomeInfo;
    [SerializeField]
    private ClubOccupyFieldClubInfoUI uiAwayInfo;

    public System.Action<int, int> onClickEnemy;
    public System.Action<int, int> onClickLineup;
    public System.Action<int, int> onClickInfo;

    public override void Init()
    {
        base.Init();

        if(null != uiHomeInfo)
        {
            uiHomeInfo.Init();
        }

        if(null != uiAwayInfo)
        {
            uiAwayInfo.Init();
        }
    }

    public override void Clear()
    {
        if(null != uiHomeInfo)
        {
            uiHomeInfo.Clear();
        }

        if(null != uiAwayInfo)
        {
            uiAwayInfo.Clear();
        }

        base.Clear();
    }

    public void Apply(Club.OccupyMatch info)
    {
        SetMatchClubInfo(info);
        // Point and rank always come from the home club, whichever side is the user's.
        SetPointRank(info.homeClub);
        SetTeamInfo(uiHomeInfo, info.homeClub, true);
        SetTeamInfo(uiAwayInfo, info.awayClub, false);

        // uiAwayInfo is used here without a check, so it must be assigned in the inspector; only
        // this panel reports enemy picks.
        uiAwayInfo.onClickEnemy = OnClickEnemy;
    }

    private void SetMatchClubInfo(Club.OccupyMatch info)
    {
        if(null != uiClubInfo)
        {
            uiClubInfo.Apply(info);
        }
    }
    private void SetPointRank(Club.OccupyMatchClub homeInfo)
    {
        if(null != uiUserClubRecord)
        {
            // Reads the home party's point and the home field's myRank; both objects must be
            // present.
            uiUserClubRecord.Apply(homeInfo.party.partyPoint.point, homeInfo.field.myRank);
        }
    }
    /// <summary>
    /// Callbacks are assigned rather than added, so repeated Apply calls replace the handlers
    /// instead of stacking them.
    /// </summary>
    private void SetTeamInfo(ClubOccupyFieldClubInfoUI uiClubInfo, Club.OccupyMatchClub clubInfo, bool isHome)
    {
        if(null != uiClubInfo && null != clubInfo)
        {
            uiClubInfo.Apply(clubInfo, isHome);
            uiClubInfo.onClickLineup = OnClickLienup;
            uiClubInfo.onClickInfo = OnClickInfo;
        }
    }
    
    private void OnClickEnemy(int fieldIdx, int slotIdx)
    {
        if(null != onClickEnemy)
        {
            onClickEnemy.Invoke(fieldIdx, slotIdx);
        }
    }
    /// <summary>
    /// Carries a user key and division, not a field and slot, even though the delegate shape
    /// matches the other two.
    /// </summary>
    private void OnClickLienup(int userKey, int division)
    {
        if(null != onClickLineup)
        {
            onClickLineup.Invoke(userKey, division);
        }
    }
    private void OnClickInfo(int fieldIdx, int slotIdx)
    {
        if(null != onClickInfo)
        {
            onClickInfo.Invoke(fieldIdx, slotIdx);
        }
    }
}
