/*
 * Sets the header of the match screen from a VersusInfo: a colored title, then either a group with
 * the mode and season, or, in friendly mode, both team names and flags. Initalize fills
 * everything, and SetTitle later replaces only the title text.
 */
using System;
using UnityEngine;

public class VersusMatchTop : UIBase
{
	[SerializeField] private UILabel StartTitle;
	[SerializeField] private UISprite ModeColor;
	[SerializeField] private GameObject NormalGroup;
	[SerializeField] private UILabel ModeTitle;
	[SerializeField] private UILabel DateTitle;
	[SerializeField] private GameObject FriendGroup;
	[SerializeField] private UILabel[] TeamName;
	[SerializeField] private UISprite[] Flag;

	public void Initalize(VersusInfo vsInfo, bool isNowPoint = true)
	{
		if (vsInfo == null )
		{
			Debug.LogError("[ERROR] VersusMatchTop Initalize  vsInfo NULL");
			return ;
		}

		if (vsInfo.modeType != Versus.eModeType.Friendly)
		{
			NormalGroup.SetActive(true);
			FriendGroup.SetActive(false);

			// GetBalance is called with the same flag for each check. Challenger and Demotion each
			// get their own color and title, and any other balance falls to the last branch.
			if (vsInfo.GetBalance(isNowPoint) == Versus.eBalanceType.Challenger)
			{
				UIUtil.SetColor(ModeColor, CustomColor.Color_17);
				UIUtil.SetLabel(StartTitle, 912033);
			}
			else if (vsInfo.GetBalance(isNowPoint) == Versus.eBalanceType.Demotion)
			{
				UIUtil.SetColor(ModeColor, Color.red);
				UIUtil.SetLabel(StartTitle, 912034);
			}
			else
			{
				UIUtil.SetColor(ModeColor, CustomColor.Color_20);
				UIUtil.SetLabel(StartTitle, 912035);
			}

			// Only Action and Simulation set a mode title, so other modes leave ModeTitle
			// unchanged.
			if (vsInfo.modeType == Versus.eModeType.Action)
			{
				UIUtil.SetLabel(ModeTitle, 912013);
			}
			else if (vsInfo.modeType == Versus.eModeType.Simulation)
			{
				UIUtil.SetLabel(ModeTitle, 912012);
			}

			// The date line combines the device's local current year with the season number from
			// the manager's vsDescInfo.
			System.DateTime NowTime = System.DateTime.Now;

			 UIUtil.SetLabel(DateTitle, string.Format(Manage.Utility.GetString(912002), NowTime.Year, Singleton<VersusManager>.Inst.vsDescInfo.seasonNo));
		}
		else
		{
			UIUtil.SetLabel(StartTitle, 912200);
			UIUtil.SetColor(ModeColor, CustomColor.Color_08);
			NormalGroup.SetActive(false);
			FriendGroup.SetActive(true);
			
			
			// Index 1 holds the away team and index 0 the home team, for names and flags alike.
			UIUtil.SetLabel(TeamName[1], vsInfo.vsMatchInfo.awayTeam.teamName);
			UIUtil.SetLabel(TeamName[0], vsInfo.vsMatchInfo.homeTeam.teamName);

			// Flags come from each team's nation only when Config.isMLB is set; otherwise both
			// flag objects are hidden.
			if (Config.isMLB)
			{
				Manage.Utility.SetNationIcon(Flag[1], vsInfo.vsMatchInfo.awayTeam.nation);
				Manage.Utility.SetNationIcon(Flag[0], vsInfo.vsMatchInfo.homeTeam.nation);
			}
			else
			{
				Flag[1].gameObject.SetActive(false);
				Flag[0].gameObject.SetActive(false);
			}
		}
	}

	public void SetTitle(string st)
	{
		UIUtil.SetLabel(StartTitle, st);
	}
}
