/*
 * Shows one club member with a level-change menu and a deny button, and reports choices through
 * callbacks keyed by the member's userKey. Apply must run first: it stores the key, fills the
 * member display and builds one menu entry per ClubAuthorityTBL row. SettingAuth then enables the
 * controls based on the given authority level.
 */
using System;
using Unit;
using UnityEngine;

public class ClubMainMemberItemUI : UIBase
{
    [SerializeField]
    private ClubMemberUI unit_Member;
    [SerializeField]
    private MenuListUI unit_MenuList;
    [SerializeField]
    private UILabel label_State;
    [SerializeField]
    private UIButton button_Deny;

    public Action<int> onClickDeny;
    public Action<int, ClubMemberLevel> onClickLVChange;

    private int userKey;

    /// <summary>
    /// For a null member, returns false without touching any widget, so the previous userKey stays.
    /// </summary>
    public bool Apply(Club.User member)
    {
        if (member == null)
        {
            return false;
        }

        userKey = member.userKey;

        if (unit_Member != null)
        {
            unit_Member.Apply(member);
        }

        if (label_State)
        {
            UIUtil.SetLabel(label_State, 970066);
        }

        //리스트 추가
        if (unit_MenuList != null)
        {
            // Menu size follows the authority table length, and entry i shows the level stored
            // under table key i.
            unit_MenuList.count = Singleton<ClubAuthorityTBL>.Inst.length;
            unit_MenuList.Init();

            for (int i = 0; i < unit_MenuList.count; i++)
            {
                ClubMainMemberLevelItemUI item = null;

                item = unit_MenuList.Get<ClubMainMemberLevelItemUI>(i);

                if (item != null)
                {
                    item.Apply((ClubMemberLevel)ClubAuthorityTBL.GetKey(i));
                    item.onAction = OnClickChangeLevel;
                }
            }
        }

        return true;
    }
    public void SettingAuth(ClubMemberLevel authLevel)
    {
        // The whole menu is enabled only with modify authority. The first three entries are then
        // gated by enum comparisons with Sub_Master and Member_95, so the menu must already hold
        // at least three entries.
        bool bIsAuth = Club.Utility.IsAuth(ClubAuthority.isModifyAuth, authLevel);

        unit_MenuList.SetEnable(bIsAuth);

        if (bIsAuth)
        {
            unit_MenuList.Get<ClubMainMemberLevelItemUI>(0).SetEnable(authLevel <= ClubMemberLevel.Sub_Master);
            unit_MenuList.Get<ClubMainMemberLevelItemUI>(1).SetEnable(authLevel <= ClubMemberLevel.Sub_Master);
            unit_MenuList.Get<ClubMainMemberLevelItemUI>(2).SetEnable(authLevel <= ClubMemberLevel.Member_95);
        }

        bool bWithdraw = Club.Utility.IsAuth(ClubAuthority.isWithdraw, authLevel);
        button_Deny.isEnabled = bWithdraw;
    }

    public void OnClickDeny()
    {
        if (onClickDeny != null)
        {
            onClickDeny(userKey);
        }
    }

    /// <summary>
    /// The menu closes before the change is passed on with the stored userKey.
    /// </summary>
    public void OnClickChangeLevel(ClubMemberLevel level)
    {
        unit_MenuList.OnCloseMenu();

        if (onClickLVChange != null)
        {
            onClickLVChange(userKey, level);
        }
    }
}
