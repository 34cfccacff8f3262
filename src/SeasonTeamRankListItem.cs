/*
 * Fills one row of the team standings: logo, rank color, record, win rate and games behind. The
 * background is highlighted when the row is the player's own team.
 */
using UnityEngine;

public class SeasonTeamRankListItem : UIDragScrollView
{
	[SerializeField]
	UILabel label_rank;
	[SerializeField]
	UILabel label_win;
	[SerializeField]
	UILabel label_lose;
	[SerializeField]
	UILabel label_draw;
	[SerializeField]
	UILabel label_winrate;
	[SerializeField]
	UILabel label_gameback;
	[SerializeField]
	UISprite sprite_teamlogo;
	[SerializeField]
	UISprite sprite_rank;

	[SerializeField]
	UISprite sprite_bgColor;

	public void Apply( Season.TeamRankInfo team )
	{
		TeamListData teamLD = TeamListTBL.GetData( team.teamID );
		UIUtil.SetSprite( Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo), teamLD.teamSymbol );

		if( team.teamID == Singleton<UserBase>.Inst.TeamID )
		{
			UIUtil.SetColor( sprite_bgColor, CustomColor.Color_20 );
		}
		else
		{
			UIUtil.SetColor( sprite_bgColor, CustomColor.Color_09 );
		}

		sprite_rank.color = Manage.Utility.GetColorByRankBG( team.ranking );

		// The win rate is shown with three decimals, so 0.5 displays as "0.500". Games behind uses
		// one decimal, so 2 displays as "2.0".
		UIUtil.SetLabel( label_winrate, team.winRate.ToString( "0.000" ) );
		UIUtil.SetLabel( label_win, team.winCount.ToString() );
		UIUtil.SetLabel( label_lose, team.loseCount.ToString() );
		UIUtil.SetLabel( label_gameback, team.gameBehind.ToString( "0.0" ) );
		UIUtil.SetLabel( label_rank, team.ranking.ToString() );
		// The draw column is written only outside MLB. Under MLB, that label keeps whatever text
		// it already had.
		if( !Config.isMLB )
			UIUtil.SetLabel( label_draw, team.drawCount.ToString() );
	}
}
