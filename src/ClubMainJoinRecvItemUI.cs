/*
 * Entry in the club main info list showing the club card and the number of pending join requests.
 * Only members allowed to confirm joins see it, and only while the club takes sign-up requests.
 * Apply shows or hides the entry on each call, and Refresh simply runs Apply again.
 */
using UnityEngine;

public class ClubMainJoinRecvItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    [SerializeField]
    ClubCardUI      uiClubCard;
    [SerializeField]
    Unit.StringUIs  unit_Strings;
    [SerializeField]
    UILabel         label_Count;
    
    ClubManager     clubMgr { get { return Singleton<ClubManager>.Inst; } }
     public System.Action onJoinRecv { get; set; }
     public System.Action<int> onConfirm { get; set; }
     public System.Action<int> onReject { get; set; }
     public System.Action<int> onLineup { get; set; }

    #region Override
    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel( unit_Strings, 0, 970113 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 970114 );
    }
    #endregion

    public void Apply()
    {
        if ( !IsShow() )
        {
            SetActive(false);
            return; 
        }

        SetActive(true); 
        if ( null != uiClubCard )
        {
            uiClubCard.Apply( clubMgr.clubBase );
        }

        if ( null != label_Count )
        {
            UIUtil.SetLabel( label_Count, clubMgr.joinRecvCount, null ); 
        }
    }

    public void Refresh()
    {
        Apply(); 
    }

    /// <summary>
    /// Both conditions must hold: the member's auth level must allow join confirmation, and the
    /// club's join type must be Signup.
    /// </summary>
    public bool IsShow()
    {
        return Club.Utility.IsAuth( ClubAuthority.isJoinConfirm, clubMgr.myMemberInfo.authLevel ) && clubMgr.clubBase.joinType == Club.JoinType.Signup;
    }

    #region Event
    /// <summary>
    /// Requests the first page of the join request list, index 0.
    /// </summary>
    public void OnJoinRecv()
    {
        ClubInterface.OnClubJoinRecvList( 0 ); 
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion
}
