/*
 * One cell of the schedule grid for a single round, showing the round name, a result colour, the
 * score and the opponent's logo. Apply sorts the match into a Type using the flags and scores,
 * seen from the player's side. A switch then sets the background and labels for that Type. Hide
 * shows the empty state instead. OnClick passes the stored round number to whatever onclick
 * handler the owner has assigned.
 */
using UnityEngine;
using System;

public class SeasonScheduleItemUI :UIDragScrollView 
{
	/// <summary>
	/// The display states a cell can take. The order is used only within this class.
	/// </summary>
	public enum Type
	{
		win,
		lose,
		draw,
		play,
		wait,
		breaktime,
	}
	[SerializeField] UILabel label_count = null;
	[SerializeField] UILabel label_score = null;
	[SerializeField] UISprite sprite_Bg = null;
	[SerializeField] UISprite sprite_logo = null;
	[SerializeField] UILabel label_away = null;
	[SerializeField] UILabel label_empty = null;
	[SerializeField] GameObject playGroup = null;

	public Action<int>	onclick;
	private int roundNumber;

	public void Hide()
	{
		playGroup.SetActive(false);
		label_empty.gameObject.SetActive(true);
		sprite_Bg.color = CustomColor.Color_05;
		// A hidden cell reports round 0 when clicked.
		roundNumber = 0;
	}

	public void Apply(Season.MatchInfo matchinfo, int userteamID, bool bPlay, bool bBreak = false)
	{
		roundNumber = matchinfo.roundNumber;

		label_empty.gameObject.SetActive(false);
		playGroup.SetActive(true);

		// Starts as play for the current round and wait otherwise. A break round or a finished
		// match overrides this.
		Type rtype = bPlay ? Type.play : Type.wait;
		// Break rounds hide the logo and the away marker. Neither the result nor the opponent is
		// worked out for them.
		if (bBreak) {
			rtype = Type.breaktime;
			UIUtil.SetActive(sprite_logo, false);
			UIUtil.SetActive(label_away.gameObject, false);
		}
		else
		{
			UIUtil.SetActive(sprite_logo, true);
			// The result is seen from the player's side. For example, if the player is away and
			// the score is home 3, away 5, it is a win. Equal scores are a draw.
			if (matchinfo.isMatchEnd)
			{
				if (userteamID == matchinfo.homeTeamID)
				{
					if (matchinfo.homeTeamScore > matchinfo.awayTeamScore)
						rtype = Type.win;
					else if (matchinfo.homeTeamScore < matchinfo.awayTeamScore)
						rtype = Type.lose;
					else 
						rtype = Type.draw;
				}
				else
				{
					if (matchinfo.homeTeamScore < matchinfo.awayTeamScore)
						rtype = Type.win;
					else if (matchinfo.homeTeamScore > matchinfo.awayTeamScore)
						rtype = Type.lose;
					else 
						rtype = Type.draw;
				}
			}

			// The logo always shows the opponent. label_away is shown only when the player is the
			// visiting team.
			if (userteamID == matchinfo.homeTeamID)
			{
				TeamListData awayData = TeamListTBL.GetData(matchinfo.awayTeamID);
				UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_logo), awayData.teamSymbol, false);
				UIUtil.SetActive(label_away,false);
			}
			else 
			{
				TeamListData homeData = TeamListTBL.GetData(matchinfo.homeTeamID);
				UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_logo), homeData.teamSymbol, false);
				UIUtil.SetActive(label_away,true);
			}
		}


		switch (rtype)
		{
		case Type.win:
			// Byte channel values are divided by 255 because Unity Color takes components from 0
			// to 1.
			sprite_Bg.color = new Color(0x50/(float)255,0x8C/(float)255, 0xB3/(float)255 );
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_06);
			// The score always reads away : home, whichever side the player is on.
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_06);
			break;
		case Type.lose:
			sprite_Bg.color = new Color(0xD6/(float)255, 0x54/(float)255, 0x54/(float)255 );
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_06);
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_06);
			break;
		case Type.draw:
			sprite_Bg.color = CustomColor.Color_03;
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_08);
			break;
		case Type.play:
			sprite_Bg.color = CustomColor.Color_07;
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			// A playable round shows a localized string in place of a score.
			UIUtil.SetLabel(label_score, 911620, CustomColor.Color_08);
			break;
		case Type.wait:
			sprite_Bg.color = CustomColor.Color_05;
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, "-" , CustomColor.Color_08);
			break;
		case Type.breaktime:
			// A break round uses the same background as a playable or a waiting round, depending
			// on whether it is the current one.
			sprite_Bg.color = bPlay ? CustomColor.Color_07 : CustomColor.Color_05;
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, 911064, CustomColor.Color_08);
			break;
		}
	}
	public void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onclick != null)
			onclick(roundNumber);
	}
}
