using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Draws one row of the occupy user list. An empty slot shows a register prompt, and an occupied
/// slot shows the member's card with a control menu. Apply copies the incoming user into a private
/// instance, hides every part, and then picks a branch by userKey. Button and menu events read that
/// private instance, so register clicks report its field and slot indices, and control choices pass
/// it to onControl.
/// </summary>
public class ClubOccupySituationUserListItemUI : UIBase
{
    [SerializeField] private RegistUI uiRegist = null;
    [SerializeField] private MemberInfoUI uiMemberInfo = null;
    [SerializeField] private ClubOccupyUserCotrolMenuUI uiControlMenu = null;

    public Action<int, int> onClickRegist = null;
    public Action<ClubMemberControllMenuType, Club.OccupyUser> onControl = null;

    /// <summary>
    /// Reused for every Apply, which clears it and then copies the given user into it. Events
    /// report this instance, not the caller's object.
    /// </summary>
    private Club.OccupyUser user = new Club.OccupyUser();

    [Serializable]
    public class RegistUI
    {
        [SerializeField] UILabel label_Desc = null;
        [SerializeField] UILabel label_ButtonDesc = null;
        [SerializeField] UIButton button_Regist = null;

        public void Apply(string desc, string buttonDesc)
        {
            SetDesc(desc);
            SetButton(buttonDesc);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_Desc, isActive);
            UIUtil.SetActive(button_Regist, isActive);
        }

        void SetDesc(string desc)
        {
            UIUtil.SetLabel(label_Desc, desc);
        }

        void SetButton(string desc)
        {
            UIUtil.SetLabel(label_ButtonDesc, desc);
        }
    }

    [Serializable]
    public class MemberInfoUI
    {
        [SerializeField] Unit.ClubMemberUI uiMember = null;
        [SerializeField] UISprite sprite_Change = null;
        [SerializeField] UILabel label_Join = null;
        [SerializeField] UILabel label_Point = null;
        [SerializeField] UILabel label_Rate = null;

        public void ApplyUser(Club.OccupyUser user)
        {
            // When the club's member list has an entry with this userKey, user.CopyTo is called
            // with it before the card is drawn. With no entry, the occupy data is shown as it is.
            Club.User userData = Singleton<ClubManager>.Inst.members.Find(user.userKey);

            if (null != userData)
            {
                user.CopyTo(userData);
            }

            if (null != uiMember)
            {
                uiMember.Apply(user);
            }

            // The change marker is shown only when the user is the player and also has a change
            // request.
            UIUtil.SetActive(sprite_Change, user.IsPlayer() && user.IsReqChange());
            // The join label is blue when the user has joined and red when not.
            UIUtil.SetLabel(label_Join, user.isJoin ? StringTable.ID.STR_ID970644 : StringTable.ID.STR_ID970645,
                                        user.isJoin ? ContentsColorTBL.GetUIColor(UIColor.Blue) : ContentsColorTBL.GetUIColor(UIColor.Red));

            SetOccupyInfo(user);
            // While the occupy state is Ing, points and record are shown and the join label is
            // hidden; in any other state it is the other way round. This runs after Apply's
            // SetActive(true), so it decides the final visibility.
            SetActiveRate(Club.OccupyState.Ing == Singleton<ClubManager>.Inst.occupyMgr.state);
        }

        void SetOccupyInfo(Club.OccupyUser user)
        {
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970608, Manage.Utility.GetMoneyText(user.point.point)));
            // The record is formatted as wins, draws and losses, in that order.
            UIUtil.SetLabel(label_Rate, Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970653, user.point.win, user.point.draw, user.point.lose));
        }

        public void SetActive(bool isActive)
        {
            if (null != uiMember)
            {
                uiMember.SetActive(isActive);
            }
            UIUtil.SetActive(sprite_Change, isActive);
            UIUtil.SetActive(label_Join, isActive);
            UIUtil.SetActive(label_Point, isActive);
            UIUtil.SetActive(label_Rate, isActive);
        }

        void SetActiveRate(bool isActive)
        {
            UIUtil.SetActive(label_Point, isActive);
            UIUtil.SetActive(label_Rate, isActive);
            UIUtil.SetActive(label_Join, !isActive);
        }
    }

    public void Apply(Club.OccupyUser _user)
    {
        this.user.Clear();
        this.user.Copy(_user);

        // Everything is hidden first, so switching a reused row between an empty and an occupied
        // slot leaves no stale parts visible.
        SetActiveAll(false);

        // A userKey of 0 or less marks an empty slot.
        if (user.userKey < 1)
        {
            if (null != uiRegist)
            {
                uiRegist.SetActive(true);
            }

            SetRegist();
        }
        else
        {
            if (null != uiMemberInfo)
            {
                uiMemberInfo.SetActive(true);
            }

            SetMemberInfo(user);
            SetControllMenu(user);
        }
    }

    void SetRegist()
    {
        if (null != uiRegist)
        {
            // The prompt names the slot's field, built from the user's stadium ID and field index.
            string field = Club.Utility.GetFieldName(this.user.stadiumID, this.user.fieldIdx);
            uiRegist.Apply(Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970628, field), Manage.Utility.GetString(StringTable.ID.STR_ID970629));
        }
    }

    void SetMemberInfo(Club.OccupyUser user)
    {
        if (null != uiMemberInfo)
        {
            uiMemberInfo.ApplyUser(user);
        }
    }

    void SetControllMenu(Club.OccupyUser user)
    {
        if (null != uiControlMenu)
        {
            // The same user is passed as both the base info and the target.
            uiControlMenu.Apply(user, user);

            uiControlMenu.onControl = OnControl;
        }
    }

    void SetActiveAll(bool isActive)
    {
        if (null != uiRegist)
        {
            uiRegist.SetActive(isActive);
        }

        if (null != uiMemberInfo)
        {
            uiMemberInfo.SetActive(isActive);
        }

        // The control menu stays hidden until OnClickMenuOpen, because the occupied branch never
        // shows it again and the menu's own Apply hides it too.
        UIUtil.SetActive(uiControlMenu, isActive);
    }

    //button events
    public void OnClickRegsit()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Reports the field and slot of the private copy, so the box knows which slot to register
        // into.
        if (null != onClickRegist)
        {
            onClickRegist(user.fieldIdx, user.slotIdx);
        }
    }

    public void OnClickMenuOpen()
    {
        if (null != uiControlMenu)
        {
            uiControlMenu.OnOpen();
        }
    }

    public void OnClickMenuClose()
    {
        if (null != uiControlMenu)
        {
            uiControlMenu.OnClose();
        }
    }

    /// <summary>
    /// Adapts the menu's one-argument callback to the two-argument onControl by adding this row's
    /// user.
    /// </summary>
    void OnControl(ClubMemberControllMenuType type)
    {
        if (null != onControl)
        {
            onControl(type, this.user);
        }
    }
}
