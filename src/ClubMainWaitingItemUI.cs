/*
 * One row of the club join waiting list. Apply stores the applicant's userKey and fills the member
 * unit with name, nation and team symbol. SettingAuth enables the accept and refuse buttons only
 * when the viewer's level has join-confirm authority. Each button sends the stored userKey to its
 * callback.
 */
using System;
using UnityEngine;

using Unit;

public class ClubMainWaitingItemUI : UIBase
{
    [SerializeField]
    private ClubMemberUI unit_Member;
    [SerializeField]
    private UIButton button_Accept;
    [SerializeField]
    private UIButton button_Refuse;

    #region - INVOKE -
    /// <summary>
    /// 수락 요청
    /// </summary>
    public Action<int> onClickAccept;
    /// <summary>
    /// 거절 요청
    /// </summary>
    public Action<int> onClickRefuse;
    #endregion

    /// <summary>
    /// Stays 0 until an Apply succeeds, so a click before that passes 0.
    /// </summary>
    private int userKey = 0;

    /// <summary>
    /// A null user returns false and leaves the stored key and the member unit unchanged.
    /// </summary>
    public bool Apply(Club.User user)
    {
        if (user == null)
            return false;

        userKey = user.userKey;


        if (unit_Member != null)
        {
            unit_Member.SetUserName(user.userName);
            unit_Member.SetUserNation(user.nationNO, true);
            unit_Member.SetTeamSymbolFromTeamNO(user.teamNO, UnitEnum.TeamSymbol.Symbol_32, true);
        }

        return true;
    }

    public void SettingAuth(ClubMemberLevel authLevel)
    {
        // 관리자 이상만 수락/거절 가능함
        bool isAuth = Club.Utility.IsAuth(ClubAuthority.isJoinConfirm, authLevel);

        button_Accept.isEnabled = isAuth;
        button_Refuse.isEnabled = isAuth;
    }

    public void OnClickAccept()
    {
        if (onClickAccept != null)
        {
            onClickAccept(userKey);
        }
    }

    public void OnClickRefuse()
    {
        if (onClickRefuse != null)
        {
            onClickRefuse(userKey);
        }
    }
}
