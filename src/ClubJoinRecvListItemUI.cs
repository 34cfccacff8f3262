/*
 * One row of the join request list. Apply binds a user and the row's expanded state. Each button
 * click passes the row's user, or its user key, to the delegate the owning box assigned, and does
 * nothing when no delegate is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubJoinRecvListItemUI : UIBase
{
    [SerializeField]
    Unit.StringUIs  unit_Strings;
    [SerializeField]
    Unit.ClubMemberUI   unit_ClubMember;
    [SerializeField]
    GameObject      group_Buttons;

    public Club.User memberInfo { get; private set; }
    /// <summary>
    /// Gives 0 when no user has been bound yet.
    /// </summary>
    int             userKey { get { return null == memberInfo ? 0 : memberInfo.userKey; } }
    public System.Action<int> onConfirm { get; set; }
    public System.Action<List<int>> onReject { get; set; }
    public System.Action<Club.User> onIntroduce { get; set; }
    public System.Action<Club.User> onLineup { get; set; }
    public System.Action<int, ClubJoinRecvListItemUI> onMenu { get; set; } 

    /// <summary>
    /// For a null user it returns false without touching the row, so the caller can discard it.
    /// Otherwise it stores the user, fills the labels and the member card, and sets the button
    /// group's visibility.
    /// </summary>
    public bool Apply( Club.User user, bool bOpen )
    {
        if ( null == user )
        {
            return false;
        }

        this.memberInfo = user; 
        ApplyStrings();
        ApplyMemberInfo();
        ActiveButtonGroup( bOpen ); 
        return true;
    }

    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel( unit_Strings, 0, 970140 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 970141 );
        Unit.StringUIs.SetLabel( unit_Strings, 2, 970138 );
        Unit.StringUIs.SetLabel( unit_Strings, 3, 970139 );
        Unit.StringUIs.SetLabel( unit_Strings, 4, 970054 );
        Unit.StringUIs.SetLabel( unit_Strings, 5, 970138 );
        Unit.StringUIs.SetLabel( unit_Strings, 6, 970139 );
    }

    void ApplyMemberInfo()
    {
        if ( null == unit_ClubMember )
        {
            return;
        }

        unit_ClubMember.Apply( memberInfo ); 
    }

    /// <summary>
    /// The owning box also calls this from its menu toggle to open or close this row's buttons.
    /// </summary>
    public void ActiveButtonGroup( bool bOpen )
    {
        if ( null != group_Buttons )
        {
            UIUtil.SetActive( group_Buttons, bOpen ); 
        }
    }

    public void OnClickConfirm()
    {
        if ( null != onConfirm )
        {
            onConfirm( userKey ); 
        }
    }

    /// <summary>
    /// Wraps the single key in a list so the row uses the same reject path as the whole-page
    /// reject.
    /// </summary>
    public void OnClickReject()
    {
        if ( null != onReject )
        {
            List<int> userKeys = new List<int>();
            userKeys.Add( userKey ); 
            onReject( userKeys); 
        }
    }

    public void OnClickIntroduce()
    {
        if ( null != onIntroduce )
        {
            onIntroduce(memberInfo ); 
        }
    }

    public void OnClickLineup()
    {
        if ( null != onLineup )
        {
            onLineup(memberInfo ); 
        }
    }

    /// <summary>
    /// Passes itself along so the box can toggle this row's button group.
    /// </summary>
    public void OnClickMenu()
    {
        if ( null != onMenu )
        {
            onMenu( userKey, this ); 
        }
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok); 
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
