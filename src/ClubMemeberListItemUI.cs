using System;
using UnityEngine;

/// <summary>
/// One row of a club member list. Apply fills rank, points and the date column, and remembers the
/// user key so the info button can report which member was clicked.
/// </summary>
public class ClubMemeberListItemUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;

    /// <summary>
    /// 랭킹
    /// </summary>
    [SerializeField] UILabel label_Rank;

    /// <summary>
    /// 직위
    /// </summary>
    [SerializeField] UISprite sprite_Auth;

    /// <summary>
    /// 국가
    /// </summary>
    [SerializeField] UISprite sprite_Nation;

    /// <summary>
    /// 이름
    /// </summary>
    [SerializeField] UILabel label_Name;

    /// <summary>
    /// 종합력
    /// </summary>
    [SerializeField] UILabel label_Overall;

    /// <summary>
    /// 주간 실적/누적 실적
    /// </summary>
    [SerializeField] UILabel label_Point;

    /// <summary>
    /// 가입 일자 오브젝트
    /// </summary>
    [SerializeField] GameObject goJoinDate;

    /// <summary>
    /// 가입 일자
    /// </summary>
    [SerializeField] UILabel label_JoinDate;

    /// <summary>
    /// 로그인 일자 오브젝트
    /// </summary>
    [SerializeField] GameObject goLoginDate;

    /// <summary>
    /// 경과 시간
    /// </summary>
    [SerializeField] UILabel label_LoginDate;

    /// <summary>
    /// 정보 버튼
    /// </summary>
    [SerializeField] UIButton button_Info;

    /// <summary>
    /// 후원액
    /// </summary>
    [SerializeField] UILabel label_Donate;

    [SerializeField] Unit.ClubMemberUI uiMember;

    int userKey;

    public Action<int> onClickInfo;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, UIString.ID.CLUB_MEMBER_USER_LIST);
        Unit.StringUIs.SetLabel(stringUIs, 1, UIString.ID.CLUB_MEMBER_LOGIN_TIME);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// isMyMem picks between two layouts: for members of the player's own club it shows last login
    /// and the info button, otherwise it shows the join date and hides the button. user must not be
    /// null, since userKey is read before any check.
    /// </summary>
    public void Apply(bool isMyMem, Club.User user , Action<int> onClick = null)
    {
        userKey = user.userKey;

        // Replaces any earlier handler, so a pooled row reused for another member never calls back
        // with the old one. Passing null leaves the info button doing nothing.
        onClickInfo = onClick;

        if (uiMember != null)
            uiMember.Apply(user);

        SetRank(user);
        SetPoint(user);
        SetDate(isMyMem, user);
        UIUtil.SetActive(button_Info, isMyMem);
    }

    public void SetMemberInfo(Club.User user)
    {
        if (user == null)
            return;

        if (uiMember != null)
            uiMember.Apply(user);
    }

    /// <summary>
    /// 랭크 순서를 세팅한다
    /// </summary>
    /// <param name="user"></param>
    public void SetRank(Club.User user)
    {
        if (user != null)
        {
            // A rank of zero or below is shown as "-", so an unranked member shows a dash rather
            // than "0".
            UIUtil.SetLabel(label_Rank, user.rank > 0 ? user.rank.ToString() : "-");
        }
    }
    
    public void SetRank(int rank)
    {
        UIUtil.SetLabel(label_Rank, rank > 0 ? rank.ToString() : "-");
    }

    /// <summary>
    /// 직위 세팅
    /// </summary>
    /// <param name="user"></param>
    public void SetAuth(Club.User user)
    {
        if (user != null)
        {
            Club.Utility.SetAuthImage(sprite_Auth, user.authLevel);
        }
    }

    /// <summary>
    /// 이름 세팅
    /// </summary>
    /// <param name="user"></param>
    public void SetUserName(Club.User user)
    {
        if (user != null)
        {
            UIUtil.SetLabel(label_Name, user.userName);
        }
    }

    /// <summary>
    /// 국가 정보 세팅
    /// </summary>
    /// <param name="user"></param>
    private void SetNation(Club.User user)
    {
        int nationId = 0;

        // The nation icon is only used when Config.isMLB is set; otherwise nationId stays 0 and
        // the "-" placeholder is shown.
        if (Config.isMLB)
            nationId = user.nationNO;

        if (null != sprite_Nation)
        {
            if (nationId > 0)
            {  
                Manage.Utility.SetNationIcon(sprite_Nation, nationId);
                sprite_Nation.MakePixelPerfect();
            }
            else
            {
                UIUtil.SetSprite(sprite_Nation, "-");
                // Fixing the width keeps the dash sprite from stretching to the icon's size, so
                // the row height stays the same whether or not a flag is shown.
                sprite_Nation.width = 2; // '-' 문양 출력 후 말뚝 높이를 고정시키기 위해 넓이를 2로 설정
            }
        }
    }

    /// <summary>
    /// 종합력 세팅
    /// </summary>
    /// <param name="user"></param>
    private void SetOverall(Club.User user)
    {
        UIUtil.SetLabel(label_Overall, user.overall);
    }

    /// <summary>
    /// 주간 실적/누적 실적 세팅
    /// </summary>
    /// <param name="user"></param>
    private void SetPoint(Club.User user)
    {
        UIUtil.SetLabel(label_Point, string.Format("{0}/{1}", user.weekEXP, user.accExp));
    }

    /// <summary>
    /// 가입 일정/접속 시간 세팅
    /// </summary>
    /// <param name="isMyMem"></param>
    /// <param name="user"></param>
    private void SetDate(bool isMyMem, Club.User user)
    {
        if (isMyMem)
        {
            SetActiveData(true);

            // An online member shows the "now" text, and the elapsed time is skipped.
            if (user.isLogin)
            {
                UIUtil.SetLabel(label_LoginDate, UIString.ID.CLUB_JOINROOM_NOW);
            }
            else
            {
                SetTime(user.lastExpireTime);
            }
        }
        else
        {
            SetActiveData(false);
            // The join date is written as year.month.day with no zero padding, e.g. 2024.3.5.
            UIUtil.SetLabel(label_JoinDate, string.Format("{0}.{1}.{2}", user.joinDate.Year, user.joinDate.Month, user.joinDate.Day));
        }
    }

    /// <summary>
    /// 활성화/비활성화
    /// </summary>
    /// <param name="isMyMem"></param>
    private void SetActiveData(bool isMyMem)
    {
        UIUtil.SetActive(goLoginDate, isMyMem);
        UIUtil.SetActive(goJoinDate, !isMyMem);
    }

    /// <summary>
    /// 경과 시간 세팅
    /// </summary>
    /// <param name="expireTime"></param>
    private void SetTime(ExpireTimer expireTime)
    {
        //  1시간 미만이면 분 단위로 계산해서 시간을 표시함
        if (expireTime.hours < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(UIString.ID.CLUB_MEMBER_TIME_MINUTE, expireTime.minutes));
        }
        //  24시간 미만이면 시간만 표시함
        else if (expireTime.days < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(UIString.ID.CLUB_MEMBER_TIME_HOUR, expireTime.hours));
        }
        //  24시간 이상이면 일로 표시함
        else
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(UIString.ID.CLUB_MEMBER_TIME_DAY, expireTime.days));
        }
    }

    /// <summary>
    /// 후원액을 세팅한다
    /// </summary>
    /// <param name="user"></param>
    public void SetDonate(Club.User user)
    {
        if (user != null)
        {
            UIUtil.SetLabel(label_Donate, Manage.Utility.GetMoneyText(user.donateMoney));
        }
    }

    public void OnClickInfo()
    {
        if (onClickInfo != null)
        {
            onClickInfo(userKey);
        }
    }
}
