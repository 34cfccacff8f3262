/*
 * Fills one row of the other-games list from a Result. For each side it sets the pitcher, team
 * symbol, score and a win or loss background colour, and then sets the league label. Each side
 * shows the winning pitcher if it won and the losing pitcher otherwise.
 */
using UnityEngine;
using Manage;
using Card;
using Unit;
using Match;

public class SeasonMatchOtherRecordListItemUI : UIBase
{
	//-------------
	// attribute
	//-------------
	[SerializeField] private UILabel			label_YearAway;
	[SerializeField] private UILabel			label_NameAway;
	[SerializeField] private UILabel			label_ScoreAway;
	[SerializeField] private UISprite			sprite_YearAway;
	[SerializeField] private UISprite			sprite_TeamSymbolAway;		//	원정팀  심볼 이미지
	[SerializeField] private UISprite			sprite_BgAway;
	
	[SerializeField] private UILabel			label_YearHome;
	[SerializeField] private UILabel			label_NameHome;
	[SerializeField] private UILabel			label_ScoreHome;
	[SerializeField] private UISprite			sprite_YearHome;
	[SerializeField] private UISprite			sprite_TeamSymbolHome;		//	홈팀 심볼 이미지
	[SerializeField] private UISprite			sprite_BgHome;
	
	[SerializeField] private UILabel			label_League;

	
	
	//------------------------
	// setting ui 
	//------------------------
	public void Apply(SeasonMatchOtherRecordBoxUI.Result result)
	{
		SetAwayTeam(result);
		SetHomeTeam(result);

		UIUtil.SetLabel(label_League, result.leagueName);
	}

	private void SetAwayTeam(SeasonMatchOtherRecordBoxUI.Result result)
	{
		// On a tie both sides show the losing pitcher, because neither isWin flag is true.
		PlayerData pData = result.isWinAway ? PlayerTBL.GetData(result.winPitcherID) : PlayerTBL.GetData(result.losePitcherID);
		SetPlayerInfo(pData, label_NameAway, label_YearAway, sprite_YearAway);
		SetTeamSymbolByNo(sprite_TeamSymbolAway, result.awayTeamNo);
		UIUtil.SetLabel(label_ScoreAway, result.awayScore.ToString());		
		UIUtil.SetColor(sprite_BgAway, result.isWinAwaySpriteColor);
	}


	private void SetHomeTeam(SeasonMatchOtherRecordBoxUI.Result result)
	{
		PlayerData pData = result.isWinHome ? PlayerTBL.GetData(result.winPitcherID) : PlayerTBL.GetData(result.losePitcherID);
		SetPlayerInfo(pData, label_NameHome, label_YearHome, sprite_YearHome);
		SetTeamSymbolByNo(sprite_TeamSymbolHome, result.homeTeamNo);
		UIUtil.SetLabel(label_ScoreHome, result.homeScore.ToString());
		UIUtil.SetColor(sprite_BgHome, result.isWinHomeSpriteColor);
	}

	private void SetPlayerInfo(PlayerData pData, UILabel name, UILabel year, UISprite yearBg)
	{
		// A missing player row leaves that side's name and year untouched.
		if (null != pData)
		{
			SetYear(pData, year, yearBg);
			UIUtil.SetLabel(name, pData.name);
		}
	}

	private void SetYear(PlayerData pData, UILabel year, UISprite yearBg)
	{
		UIUtil.SetLabel(year,		Card.Utility.GetYearText(pData));
		Card.Utility.SetCardIcon(	yearBg,		Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large), true);
	}
	
	private void SetTeamSymbolByNo(UISprite ui, int teamNo)
	{
		// A null sprite skips the symbol entirely.
		if(ui != null)
		{
			string teamSymbol = null;
			
			TeamListData tListData = TeamListTBL.GetDataFromTeamNO(teamNo);
			if(tListData != null)
			{
				teamSymbol = tListData.teamSymbol;
			}
			// 테이블 매칭 안되면..
			else
			{
				// A team number missing from the table uses "-" as the sprite name.
				teamSymbol = "-";
			}
			
			if(!string.IsNullOrEmpty(teamSymbol))
			{
				// The team-symbol atlas is assigned only when the sprite has no atlas or its atlas
				// has no texture; otherwise the existing atlas is kept.
				if (null == ui.atlas || null == ui.atlas.texture)
				{
					ui.atlas		= Manage.Utility.GetTeamSymbolAtlas();
					ui.spriteName	= teamSymbol;
					ui.MarkAsChanged();
				}
			}
			// The name is set on every call, whichever branch ran above.
			ui.spriteName = teamSymbol;
		}
	}
}
