/*
 * Bottom bar of a friendly versus match screen. Initalize stores the shared VersusInfo and decides
 * from awayTeam.isPlayTeam whether the local user is the host, then enables the roster button for
 * that user's side. Refresh redraws both teams' roster labels and sets the match button from
 * setInfo.IsReady. The roster buttons open a RosterSelectBoxUI preset to the user's own roster,
 * and choosing a different roster raises onRoasterChange. The detail buttons request a team's
 * lineup, and the match button passes IsHost to MatchStart. Initalize must run before Refresh or
 * any handler, because they all read vsInfo.
 */
using UnityEngine;
using System;

using Versus;
using Manage;

public class VersusMatchFriendBottom : UIBase
{

    // property

    // member
    [SerializeField]
    private UIButton[] btn_roaster;
    [SerializeField]
    private UIButton[] btn_detail;
    [SerializeField]
    private UIButton btn_match;

    [SerializeField]
    private UILabel label_match;
    
    /// <summary>
    /// Index 0 shows the away team's roster and index 1 the home team's, as SetRoaster picks them.
    /// </summary>
    [SerializeField]
    private UILabel[] label_roaster;
    /// <summary>
    /// Index 0 is opened by OnRoasterA and index 1 by OnRoasterH, and OnClick_SelectRoster hides
    /// both.
    /// </summary>
    [SerializeField]
    private RosterSelectBoxUI[] uiRosterSelectBox;

    public System.Action onRoasterChange;
    public System.Action<bool> MatchStart;

    private VersusInfo vsInfo;

    /// <summary>
    /// True when the local user is the home team, that is when awayTeam.isPlayTeam is false. It
    /// decides which team's roster counts as the user's own.
    /// </summary>
    private bool IsHost = false;

    // constructor

    // method
    public void Initalize(VersusInfo _vsinfo )
    {
        vsInfo = _vsinfo;

        // vsInfo is assigned before this check, so a null argument also clears any info stored
        // earlier.
        if( vsInfo == null)
        {
            Debug.LogError("[ERROR] VersusMatchFriendBottom Initalize  vsInfo NULL");
            return;
        }

        // When the away team is the local player, btn_roaster index 0 is the user's button.
        // Otherwise index 1 is, and the user is the host.
        if (vsInfo.vsMatchInfo.awayTeam.isPlayTeam)
        {
            btn_roaster[0].isEnabled = true;
            btn_roaster[1].isEnabled = false;
            IsHost = false;
            btn_match.isEnabled = true;
            UIUtil.SetLabel(label_match, 912228);
            
        }
        else
        {
            btn_roaster[0].isEnabled = false;
            btn_roaster[1].isEnabled = true;
            IsHost = true;
            UIUtil.SetLabel(label_match, 911094);
            btn_match.isEnabled = false;
        }
        // Refresh always reassigns btn_match from setInfo.IsReady, so the button's final state
        // comes from there and not from the branches above.
        this.Refresh();
    }

    public void Refresh()
    {
        SetRoaster( IsHost ); // 나의 로스터
        SetRoaster( !IsHost ); // 상대의 로스터

        // IsReady == 1 enables the host's match button and disables the guest's, and any other
        // value does the reverse. For example, with IsReady 0 the host's button is disabled and
        // the guest's is enabled.
        if ( IsHost )
        {
            btn_match.isEnabled = (vsInfo.setInfo.IsReady == 1 ? true : false);
        }
        else
        {
            btn_match.isEnabled = (vsInfo.setInfo.IsReady == 1 ? false : true);
        }
    }

    public void OnRoasterA()
    {
        SetRosterSelectBox(true, 0);
    }

    public void OnRoasterH()
    {
        SetRosterSelectBox(true, 1);
    }

    public void OnDetailA()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(vsInfo.vsMatchInfo.awayTeam.userKey, (byte)vsInfo.vsMatchInfo.awayTeam.userDevision);
    }

    public void OnDetailH()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(vsInfo.vsMatchInfo.homeTeam.userKey, (byte)vsInfo.vsMatchInfo.homeTeam.userDevision);

    }

    private void SetRosterSelectBox(bool bActive, int index)
    {
        // Only the array is null-checked, so index must be 0 or 1. On every open the box is
        // re-initialised, preselected with the user's roster and its callback rebound.
        if (uiRosterSelectBox != null)
        {
            int myRosterNo = (IsHost == true) ? vsInfo.vsMatchInfo.homeTeam.roster : vsInfo.vsMatchInfo.awayTeam.roster; // 나의 로스터
            uiRosterSelectBox[index].Init();
            uiRosterSelectBox[index].Apply( myRosterNo );
            uiRosterSelectBox[index].onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox[index].SetActive(bActive);
        }
    }

    public void OnMatchStart()
    {

        // MatchStart is called without a null check, so a listener has to be assigned before the
        // match button is pressed.
        MatchStart(IsHost);

    }

    public void OnClick_SelectRoster( int roster )
    {
        uiRosterSelectBox[0].SetActive(false);
        uiRosterSelectBox[1].SetActive(false);

        int myRosterNo = (IsHost == true) ? vsInfo.vsMatchInfo.homeTeam.roster : vsInfo.vsMatchInfo.awayTeam.roster; // 나의 로스터

        // Picking the roster already in use just closes the boxes. The chosen roster number is not
        // passed on, only the change notice.
        if (myRosterNo == roster)
        {
            return;
        }

        if (this.onRoasterChange != null)
            this.onRoasterChange();

    }

    public void SetRoaster( bool bHost )
    {
        string RosterType = "";
        // bHost false reads the away team and true the home team, whoever the local user is, so
        // Refresh's two calls draw both teams.
        int userRoster = (bHost == false) ? vsInfo.vsMatchInfo.awayTeam.roster : vsInfo.vsMatchInfo.homeTeam.roster;
        // Roster 1 shows as A, and every other value, including 0, shows as B.
        if( userRoster == 1)
        {
            RosterType = "A";
        }
        else
        {
            RosterType = "B";
        }
        UIUtil.SetLabel(label_roaster[(bHost == false) ? 0 : 1], Manage.Utility.GetStringFormat(912017, RosterType));
    }
}
