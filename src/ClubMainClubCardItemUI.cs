/*
 * Club card entry in the club main info list. It shows the player's own club on a card, and shows
 * the setup button only to members allowed to edit some club setting. It also offers search, quit,
 * setup and club info actions; setup only calls onClickSetup, which the owner sets.
 */
using UnityEngine;

public class ClubMainClubCardItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    [SerializeField]
    Unit.StringUIs  unit_Strings;
    [SerializeField]
    ClubCardUI      clubCardUI;
    [SerializeField]
    UIButtonEx       button_Setup; 

    ClubManager     clubMgr { get { return Singleton<ClubManager>.Inst; } }
    public System.Action    onClickSetup { get; set; }
    public System.Action onMoveSearch;

    public override void Init()
    {
        base.Init();
        Unit.StringUIs.SetLabel( unit_Strings, 0, 970111 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 970112 ); 
    }

    /// <summary>
    /// Unlike Refresh, Apply also rechecks the member's authority for the setup button.
    /// </summary>
    public void Apply()
    {
        if ( !IsShow() )
        {
            SetActive(false);
         
            return;
        }

        if ( null != clubCardUI )
        {
            clubCardUI.Apply(Singleton<ClubManager>.Inst.clubBase);
            CheckAutohrity(); 
        }
    }

    public void Refresh()
    {
        if (!IsShow())
        {
            SetActive(false);
            return;
        }

        if ( null != clubCardUI )
        {
            clubCardUI.Apply(Singleton<ClubManager>.Inst.clubBase);
        }
    }

    public bool IsShow()
    {
        return true; 
    }

    /// <summary>
    /// The setup button is shown if the member's auth level allows any one of name, join condition,
    /// description or emblem changes.
    /// </summary>
    void CheckAutohrity()
    {
        bool first = Club.Utility.IsAuth(ClubAuthority.isModifyName, clubMgr.myMemberInfo.authLevel);
        bool second = Club.Utility.IsAuth(ClubAuthority.IsJoinCondition, clubMgr.myMemberInfo.authLevel); 
        bool third = Club.Utility.IsAuth(ClubAuthority.isDescription, clubMgr.myMemberInfo.authLevel);
        bool four = Club.Utility.IsAuth(ClubAuthority.isModifyEmblem, clubMgr.myMemberInfo.authLevel);  
        UIUtil.SetActive( button_Setup, (first || second || third || four) );
    }

    #region Event
    public void OnMoveSearch()
    {
        ClubInterface.OnMoveSubScene( ClubSceneState.Search ); 
    }

    /// <summary>
    /// The confirmation text includes the leave wait time from ClubDefineTBL, and quitting is
    /// requested only on Ok.
    /// </summary>
    public void OnQuit()
    {     
        MessageBoxUI.Open( MsgType.OkCancel, Manage.Utility.GetStringFormat( 970413, ClubDefineTBL.GetData( ClubDefine.LeaveWaitTime ) ), (MsgID msgID) =>
        {
            if ( msgID == MsgID.Ok )
            {
               ClubInterface.OnClubQuit();      
            }
        });
    }

    public void OnSetup()
    {
        if ( null != onClickSetup )
        {
            onClickSetup(); 
        }
    }

    /// <summary>
    /// Opens the club information box on its first tab with the current club data.
    /// </summary>
    public void OnInfo()
    {
        ClubInfomationBoxUI.SetInfo setInfo = new ClubInfomationBoxUI.SetInfo();
        setInfo.myClubBase = Singleton<ClubManager>.Inst.clubBase;
        setInfo.startTab = 0; 

        ClubInfomationBoxUI.Open(setInfo);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion
}
