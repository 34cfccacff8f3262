/*
 * Renders one party member row in a match list. Apply copies the given user into the row's own
 * OccupyUser, then sets the team symbol, the login and player markers, the reward point and an
 * unchecked toggle. Clicking the row passes that stored instance through onClickUser.
 */
using UnityEngine;

public class ClubOccupyFieldMatchUserItemUI : UIBase
{
    [SerializeField]
    private UISprite sprite_Bg;
    [SerializeField]
    private UISprite sprite_Team;
    [SerializeField]
    private UISprite sprite_Login;
    [SerializeField]
    private UISprite sprite_Player;
    [SerializeField]
    private UISprite sprite_Arrow;
    [SerializeField]
    private UILabel label_Point;
    [SerializeField]
    private UIToggle toggle;

    public System.Action<Club.OccupyUser> onClickUser;

    /// <summary>
    /// Cleared and refilled on every Apply; this instance, not the caller's argument, is what a
    /// click reports.
    /// </summary>
    private Club.OccupyUser user = new Club.OccupyUser();
    
    ////////////////////////////////////////////////////////////////
    // base

    public void Apply(Club.OccupyUser _user)
    {
        // A null user leaves the row showing whatever was last applied.
        if(null == _user)
        {
            return;
        }

        user.Clear();
        user.Copy(_user);

        SetTeam();
        SetCurrUserInfo();
        SetPoint();
        SetToggle();
    }

    ////////////////////////////////////////////////////////////////
    // set

    private void SetTeam()
    {
        int teamID = Manage.Utility.GetTeamIDFromTeamNO(user.teamNO);
        TeamListData teamListData = Manage.Utility.GetTeamListData(teamID);
        if(null != teamListData)
        {
            UIUtil.SetSprite(sprite_Team, teamListData.teamSymbol);
        }
        else
        {
            // A team number with no team list entry hides the team sprite.
            UIUtil.SetActive(sprite_Team, false);
        }
    }

    private void SetCurrUserInfo()
    {
        // The login marker starts visible and is hidden again below for users that are not mine.
        UIUtil.SetActive(sprite_Login, true);

        if(user.isMyUser)
        {
            // Logged-in users get table colour 18, others the fixed RGB 54,54,54; the player
            // sprite follows IsPlayer.
            UIUtil.SetColor(sprite_Login, user.isLogin ? ContentsColorTBL.GetUIColor(18) : new UIColor(54,54,54));
            UIUtil.SetActive(sprite_Player, user.IsPlayer());
        }
        else
        {
            UIUtil.SetActive(sprite_Login, false);
            UIUtil.SetActive(sprite_Player, false);
        }
    }

    private void SetPoint()
    {
        UIUtil.SetActive(label_Point, true);

        // The point label appears only for other users, as a plus sign and the win reward, so a
        // win reward of 30 shows "+30".
        if(user.isMyUser)
        {
            UIUtil.SetActive(label_Point, false);
        }
        else
        {
            UIUtil.SetLabel(label_Point, string.Format("+{0}", user.rewardPoint.win));
        }
    }

    private void SetToggle()
    {
        if(null != toggle)
        {
            // Every applied row starts unchecked.
            toggle.Set(false);
        }
    }

    ////////////////////////////////////////////////////////////////
    // click

    public void OnClickUser()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        
        if(null != onClickUser)
        {
            onClickUser.Invoke(user);
        }
    }
}
