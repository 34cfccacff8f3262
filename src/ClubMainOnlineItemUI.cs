/*
 * Shows the club's online members. Apply passes control to Refresh, which draws three parts in
 * turn: the club header, a scroll list of the online users who are logged in, and a count label.
 * All data is read from the shared ClubManager singleton, so the view shows whatever that manager
 * holds at the moment Refresh runs. OnRefresh only asks ClubInterface for online member data and
 * draws nothing itself.
 */
using UnityEngine;

public class ClubMainOnlineItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    #region MemberField
    [SerializeField] private Unit.ClubBaseUI unit_ClubBase;
    [SerializeField] private Unit.ScrollViewUI unit_ScrollView;
    [SerializeField] private Unit.StringUIs unit_Strings;
    [SerializeField] private UILabel label_Count;
    #endregion
    #region Property
    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    #endregion
    #region Mono
    #endregion
    #region Virtual
    public override void Init()
    {
        base.Init();
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970115);
    }
    #endregion
    #region ClubMyInfoListUI.IMenu
    /// <summary>
    /// Because IsShow always returns true, the hide branch is never taken here, and every call ends
    /// in a full Refresh.
    /// </summary>
    public void Apply()
    {
        if (IsShow() == false)
        {
            SetActive(false);
            return;
        }
        Refresh();
    }
    #endregion
    #region CorrespondField
    private void ApplyClubBase()
    {
        if (unit_ClubBase == null)
        {
            return;
        }

        unit_ClubBase.Apply(clubMgr.clubBase);
    }
    /// <summary>
    /// Rebuilds the list from scratch on each call. RemoveAll runs first so that items from an
    /// earlier Refresh are not kept. Wrap contents are sized to the full online list, but only
    /// entries that are non-null and have isLogin set get an item. For example, 5 online entries
    /// with 2 logged out gives 3 items.
    /// </summary>
    private void ApplyScrollView()
    {
        if (unit_ScrollView == null)
        {
            return;
        }

        unit_ScrollView.RemoveAll();
        unit_ScrollView.SetWrapContents(clubMgr.online.length);

        for (int i = 0; i < clubMgr.online.length; ++i)
        {
            Club.User user = clubMgr.online[i];
            if (user == null)
            {
                continue;
            }

            if (user.isLogin == false)
            {
                continue;
            }

            var itemui = unit_ScrollView.AddItem<ClubSmallMemberItemUI>();
            if (itemui != null)
            {
                itemui.Apply(user);
            }
        }
        // Reposition lays out the items that were just added, and ResetPosition then scrolls back
        // to the start, so the layout is settled before the scroll position is reset.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }
    /// <summary>
    /// The label shows the length of the online list as it stands, not the number of items added to
    /// the scroll view.
    /// </summary>
    private void ApplyCountLabel()
    {
        if (clubMgr.online == null)
        {
            return;
        }

        if (label_Count != null)
        {
            UIUtil.SetLabel(label_Count, clubMgr.online.length.ToString());
        }
    }
    /// <summary>
    /// Takes the wrap-content callback shape (object, wrapIndex, realIndex): realIndex selects the
    /// user in the online list, and wrapIndex selects which existing item to redraw. Indices at or
    /// past the list length, and logged-out users, leave the item untouched.
    /// </summary>
    private void UpdateWrapContents(GameObject go, int wrapIndex, int realIndex)
    {
        if (clubMgr.online == null)
        {
            return;
        }

        if (clubMgr.online.length < 0)
        {
            return;
        }

        if (realIndex < clubMgr.online.length)
        {
            Club.User user = clubMgr.online[realIndex];
            if (user.isLogin == false)
            {
                return;
            }

            var itemui = unit_ScrollView.FindItem<ClubSmallMemberItemUI>(wrapIndex);
            if (itemui != null)
            {
                itemui.Apply(user);
            }
        }
    }
    /// <summary>
    /// Keeps a user only when it is non-null and isLogin is true, the same test ApplyScrollView
    /// applies inline.
    /// </summary>
    private bool Filtering(Club.User user)
    {
        if (user == null)
        {
            return false;
        }

        if (user.isLogin == false)
        {
            return false;
        }

        return true;
    }
    #endregion
    #region CorrespondProcess
    #endregion
    #region CorrespondPacket
    /// <summary>
    /// The header is drawn first, then the list, then the count; the three steps read the manager
    /// independently of one another.
    /// </summary>
    public void Refresh()
    {
        ApplyClubBase();
        ApplyScrollView();
        ApplyCountLabel();
    }

    public bool IsShow()
    {
        return true;
    }

    public void OnRefresh()
    {
        ClubInterface.OnClubOnlineMember();
    }
    #endregion
    #region SystemMessage
    #endregion
    #region CommonMessage
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion
}
