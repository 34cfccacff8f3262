/*
 * Renders one ranking row. Apply stores the user rank entry and then sets the background colour
 * from the rank, the rank number, the team icon and name, a player card view built from the player
 * ID and enchant level, and the record value with group separators.
 */
using UnityEngine;

public class HomerunRankListItem : UIBase
{
    [SerializeField] UISprite               sprite_RankBG;
    [SerializeField] UILabel                label_Rank;
    [SerializeField] UILabel                label_Value;
    [SerializeField] UISprite               sprite_TeamIcon;
    [SerializeField] UILabel                label_TeamName;
    [SerializeField] Unit.PlayerBaseUI      uiPlayerBase;

    /// <summary>
    /// Set by Apply; all the private setters read from it, so Apply stores it before calling them.
    /// </summary>
    private Homerun.UserRankInfo            rankInfo;

    //-------------------------------------------------------
    //- Public Methods
    //-------------------------------------------------------
    public void Apply( Homerun.UserRankInfo info, int index )
    {
        this.rankInfo = info;

        this.SetBackground();
        this.SetRank();

        // 팀 정보 갱신..
        this.SetTeamInfo();
        
        // 선수 정보 갱신..
        this.SetPlayerInfo();

        // 값 정보 갱신
        this.SetScore();
    }

    private void SetBackground()
    {
        UIUtil.SetColor( this.sprite_RankBG, Manage.Utility.GetColorByRankBG(this.rankInfo.recordInfo.rank) );
    }

    private void SetRank()
    {
        UIUtil.SetLabel(this.label_Rank, this.rankInfo.recordInfo.rank, null);
    }

    //----------------------------------------------
    /// 팀 정보 갱신..
    private void SetTeamInfo()
    {
        // The stored team number is converted to a team ID before the logo is looked up.
        this.SetTeamSymbol( this.sprite_TeamIcon, Manage.Utility.GetTeamIDFromTeamNO(this.rankInfo.teamUID));
        UIUtil.SetLabel(this.label_TeamName, this.rankInfo.teamName, null);
    }

    private UISprite SetTeamSymbol( UISprite ui, int teamID )
    {
        if(ui != null)
        {
            // When no team data is found, "-" is used as the sprite name.
            string path = null;
            
            TeamListData data = Manage.Utility.GetTeamListData( teamID );
            if(data != null)
            {
                path = data.teamLogo_Temp01;

            }
            else
            {
                path = "-";
            }
            // ----------------------------
            if( false == string.IsNullOrEmpty(path) )
            {
                // The GetTeamSymbolAtlas_64 atlas is assigned only when the sprite has no atlas or
                // its atlas has no texture, so an atlas already set is kept.
                if( null == ui.atlas || null == ui.atlas.texture )
                {
                    ui.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
                    ui.spriteName = path;
                    ui.MarkAsChanged();
                }
            }

            // The sprite name is set whenever ui exists, including the "-" fallback.
            ui.spriteName = path;
        }

        return ui;
    }

    //----------------------------------------------
    /// 선수 정보 갱신..
    private void SetPlayerInfo()
    {
        // If the card cannot be built, the player view keeps whatever it showed before.
        PlayerBase player = PlayerFactory.BuildNewCard(this.rankInfo.playerID, this.rankInfo.playerEnchant, 0);
        if(player == null)
        {
            return;
        }

        this.uiPlayerBase.Apply(player);
    }

    private void SetScore()
    {
        // The n0 format adds group separators and no decimals; for example, 12345 shows as 12,345
        // under a culture that uses commas.
        UIUtil.SetLabel(this.label_Value, string.Format("{0:n0}", this.rankInfo.recordInfo.value), null);
    }


}
