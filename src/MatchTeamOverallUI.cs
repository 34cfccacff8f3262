/*
 * Compares the two line-ups, index 0 away and 1 home. Each side shows its team name in Color_12
 * for the user's team and Color_11 otherwise, its pitching, batting and whole-team overall totals,
 * and a nation icon.
 */
using UnityEngine;

using Unit;
using Manage;

public class MatchTeamOverallUI : MonoBehaviour
{
	/*** Field ***/
	[SerializeField] UILabel[] label;
	[SerializeField] UILabel[] label_PlayerName;
	[SerializeField] UILabel[] label_PitcherOverall;
	[SerializeField] UILabel[] label_BatterOverall;
	[SerializeField] UILabel[] label_TeamOverall;
	
	[SerializeField] UISprite[] sprite_Nation;

	/*** Message ***/
	public void Awake()
	{
		// The label array needs at least four entries; every other array is read at indexes 0 and
		// 1.
		UIUtil.SetLabel(label[0], 912037);
		UIUtil.SetLabel(label[1], 915026);
		UIUtil.SetLabel(label[2], 915027);
		UIUtil.SetLabel(label[3], 915028);
	}

	/*** Event ***/
	public void Apply(Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo)
	{
		Apply(0, AwayteamInfo);
		Apply(1, HometeamInfo);
	}

	private void Apply(int index, Match.TeamInfo teamInfo)
	{
		UIUtil.SetLabel(label_PlayerName[index], teamInfo.teamName, teamInfo.isUserTeam? CustomColor.Color_12: CustomColor.Color_11);
		UIUtil.SetLabel(label_PitcherOverall[index], teamInfo.GetLineupTotalOverall(true).ToString());
		UIUtil.SetLabel(label_BatterOverall[index], teamInfo.GetLineupTotalOverall(false).ToString());
		UIUtil.SetLabel(label_TeamOverall[index], teamInfo.GetLineupTotalOverall().ToString());

		// The nation icon is set only when Config.isMLB is true; otherwise its sprite object is
		// hidden.
		if(Config.isMLB)
		{
			Manage.Utility.SetNationIcon(sprite_Nation[index], teamInfo.countryCode);
		}
		else
		{
			sprite_Nation[index].gameObject.SetActive(false);
		}
	}
}
