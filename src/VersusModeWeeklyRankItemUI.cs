/*
 * One row of the weekly versus ranking list. Apply stores the UserRankInfo for the lineup button,
 * and when it is not null fills in the rank, team name, points, previous rank and a rank change
 * with up or down arrows. It also tints the rank background for the top three and sets the team
 * symbol and nation icon. OnClickLineupView later requests the stored user's lineup.
 */
using UnityEngine;
using Versus;

public class VersusModeWeeklyRankItemUI : UIBase
{
    // property

    // member
    [SerializeField] 
    private UILabel  label_RankNo;
    [SerializeField] 
    private UISprite sprite_RankNoBG;
    [SerializeField] 
    private UISprite sprite_TeamSymbol;
    [SerializeField] 
    private UISprite sprite_National;
    [SerializeField] 
    private UILabel  label_UserName;
    [SerializeField] 
    private UILabel  label_UserRankPoint;
    [SerializeField] 
    private UILabel  label_PrevRank;
    [SerializeField] 
    private UILabel  label_CompareRank;
    [SerializeField] 
    private GameObject goUpArrow;
    [SerializeField] 
    private GameObject goDownArrow;

    // member
    public Versus.UserRankInfo userRank;

    // constructor

    // method
    public override void Init()
    {
        base.Init();
    }

    public void Apply(Versus.UserRankInfo _userRank)
    {
        // Stored before the null check, so a null rank clears the lineup target but leaves the
        // earlier labels on screen.
        userRank = _userRank;

        if (_userRank != null)
        {
            UIUtil.SetLabel(label_RankNo, Manage.Utility.GetMoneyText(_userRank.ranking));
            UIUtil.SetLabel(label_UserName, _userRank.userTeamName);
            UIUtil.SetLabel(label_UserRankPoint, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(_userRank.rankPoint)));

            // A previous ranking of 0 or less means there is none. A fixed string replaces the
            // previous rank, and the change label and both arrows are hidden.
            if( 0 < _userRank.prevRanking )
            {
                UIUtil.SetLabel(label_PrevRank, Manage.Utility.GetStringFormat(913061, Manage.Utility.GetMoneyText(_userRank.prevRanking)));
            }
            else
            {
                UIUtil.SetLabel(label_PrevRank, 913062);
            }

            // BG
            UIUtil.SetColor(sprite_RankNoBG, GetColorByRankBG(_userRank.ranking));

            Manage.Utility.SetTeamSymbol(sprite_TeamSymbol, Manage.Utility.GetTeamIDFromTeamNO(_userRank.userTeamNo));
            this.SetUserNation(_userRank.userNational, true);

            UIUtil.SetActive(label_CompareRank, 0 < _userRank.prevRanking);
            // The change is prevRanking minus ranking. For example, previous 7 and now 4 gives 3
            // with the up arrow, and previous 4 and now 7 gives -3 with the down arrow, each
            // formatted by GetMoneyText. Equal ranks show "-".
            bool isEqual = (_userRank.prevRanking - _userRank.ranking == 0);
            UIUtil.SetLabel(label_CompareRank, (false == isEqual) ? Manage.Utility.GetMoneyText(_userRank.prevRanking - _userRank.ranking) : "-");

            UIUtil.SetActive(goUpArrow, (_userRank.ranking < _userRank.prevRanking && 0 < _userRank.prevRanking));
            UIUtil.SetActive(goDownArrow, (_userRank.ranking > _userRank.prevRanking && 0 < _userRank.prevRanking));
        }
    }

    private void SetUserNation(int nationID, bool bPixelPerfect = true)
    {
        // When Config.isMLB is false the nation is forced to 0, so the sprite shows "-" at width 2
        // instead of an icon.
        if (Config.isMLB == false)
        {
            nationID = 0;
        }

        if (sprite_National != null)
        {
            if (nationID == 0)
            {
                UIUtil.SetSprite(sprite_National, "-", true);
                sprite_National.width = 2;
            }
            else
            {
                Manage.Utility.SetNationIcon(sprite_National, nationID, true);
                if (bPixelPerfect) sprite_National.MakePixelPerfect();
            }
        }
    }

    private UIColor GetColorByRankBG(int rank)
    {
        // Ranks 1 to 3 each get their own background colour, and every other rank, including 0,
        // gets Color_08.
        if( rank == 3 )
            return new UIColor(132, 68, 53);
        else if (rank == 2)
            return CustomColor.Color_04;
        else if (rank == 1)
            return new UIColor(170, 141, 83);

        return CustomColor.Color_08;
    }

    public void OnClickLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (userRank != null)
        {
            // Sends userIndex as the user key and narrows userDevision to a byte, as the friend
            // bottom's detail buttons do with userKey.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userRank.userIndex, (byte)userRank.userDevision);
        }
    }
}
