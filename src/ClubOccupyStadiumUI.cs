using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shows one stadium's detail: stadium and home team info, the club that holds it, and a fixed row
/// of field icons. Apply fills the info panel from the occupy's stadium data and holding club, then
/// gives each icon its field and the current occupy state.
/// </summary>
public class ClubOccupyStadiumUI : UIBase
{
    [Serializable]
    public class StadiumInfoUI
    {
        public UILabel label_Team;
        public UILabel label_StadiumDesc;
        public UILabel label_Stadium;
        public UITexture texture_Stadium;
        public UITexture texture_Team;
        public UILabel label_Title;

        public Unit.ClubBaseUI uiClubBase;

        public void Apply(ClubOccupyInfoData info, Club.ClubBase clubBase)
        {
            // Only the team and stadium labels and textures are hidden here; the title,
            // description and club card are not covered.
            SetActive(false);

            if (null != info)
            {
                SetActive(true);
                SetWinner(clubBase);
                SetTeam(info);
                SetStadium(info);
            }
        }

        void SetWinner(Club.ClubBase clubBase)
        {
            if (null != clubBase)
            {
                // A clubKey above 0 means a club holds the stadium, and its card is shown.
                // Otherwise the card is hidden. A null club changes nothing.
                if (0 < clubBase.clubKey)
                {
                    UIUtil.SetActive(uiClubBase, true);
                    UIUtil.SetLabel(label_Title, StringTable.ID.STR_ID970677);
                    uiClubBase.Apply(clubBase);
                }
                else
                {
                    UIUtil.SetActive(uiClubBase, false);
                }
            }
        }

        void SetTeam(ClubOccupyInfoData info)
        {
            // info.teamID is converted to a team ID for the lookup. If no team data is found, the
            // stadium and team labels and emblem keep their old content.
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(info.teamID);
            TeamListData data = Manage.Utility.GetTeamListData(teamID);

            if (null == data)
            {
                return;
            }

            Color color = Manage.Utility.GetTeamColor((byte)data.teamNo);
            
            UIUtil.SetLabel(label_Stadium, Manage.Utility.GetString(info.stadiumNameID), color);
            UIUtil.SetLabel(label_Team, Manage.Utility.GetTeamName((byte)info.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full), color);
            UIUtil.SetTexture(texture_Team, Manage.Utility.GetTeamEmblemTexture(data.teamEmblem));
        }

        void SetStadium(ClubOccupyInfoData info)
        {
            UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(info.stadiumResc));
            UIUtil.SetLabel(label_StadiumDesc, info.stadiumDescID);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_Team, isActive);
            UIUtil.SetActive(label_Stadium, isActive);
            UIUtil.SetActive(texture_Stadium, isActive);
            UIUtil.SetActive(texture_Team, isActive);
        }
    }

    public StadiumInfoUI uiStadiumInfo = null;
    public ClubOccupyFieldIconUI[] uiFields = null;


    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Club.Occupy occupy, Club.OccupyState state)
    {
        SetStadiumInfo(occupy);
        SetField(occupy.fields, state);
    }

    public void Refresh(Club.Occupy occupy)
    { 
        
    }

    void SetStadiumInfo(Club.Occupy occupy)
    {
        if (null != uiStadiumInfo)
        {
            // occupy.occupiedClub must not be null, because its clubBase is read here.
            uiStadiumInfo.Apply(occupy.stadiumInfo, occupy.occupiedClub.clubBase);
        }
    }

    /// <summary>
    /// Icons past the end of the field list get null: with 4 icons and 2 fields, icons 2 and 3 are
    /// given null. A null icon stops the loop, and a null field leaves its icon unchanged.
    /// </summary>
    void SetField(List<Club.OccupyField> fields, Club.OccupyState state)
    {
        for (int i = 0; i < uiFields.Length; i++)
        {
            if (null == uiFields[i])
                break;

            if (fields.Count <= i)
            {
                uiFields[i].Apply(null, state);
                continue;
            }

            if (null == fields[i])
                continue;

            uiFields[i].Apply(fields[i], state);
        }
    }
}
