/*
 * Draws the postseason bracket. Every series slot is hidden first, then each schedule is placed
 * into a SeriesItem slot whose index depends on the series type, the first team's league and
 * whether the MLB, KBO or CPBL config is active. Slots are wrapped in Item objects, created lazily
 * by Hide and cached in itemlist. The Apply overloads that take a GameObject look up that cache,
 * so a slot is drawn only if Hide has already wrapped it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonPostSeasonTournamentUI : UIBase
{
	[SerializeField]
	GameObject[] SeriesItem;

	List<Item> itemlist = new List<Item>();

	public class Item
	{
		public GameObject go;
		public GameObject[] team = new GameObject[2];
		public UISprite[] logo = new UISprite[2];
		public UILabel[] name = new UILabel[2];
		public GameObject[] line = new GameObject[2];
		public UILabel[] wincount = new UILabel[2];
		public GameObject[] lose = new GameObject[2];


		/// <summary>
		/// Expects children "Team1" and "Team2", each with "sprite_logo", "Label_name" and
		/// "wincount". The "line" and "LoseBg" children are optional and stay null when absent.
		/// </summary>
		public Item(GameObject _go)
		{
			go = _go;
			for (int i = 0; i < 2; ++i)
			{
				Transform tf = go.transform.Find("Team" + (i + 1));
				if (tf != null)
				{
					team[i] = tf.gameObject;
					logo[i] = tf.Find("sprite_logo").GetComponent<UISprite>();
					name[i] = tf.Find("Label_name").GetComponent<UILabel>();
					if (tf.Find("line") != null)
					line[i] = tf.Find("line").gameObject;
					wincount[i] = tf.Find("wincount").GetComponent<UILabel>();
					if (tf.Find("LoseBg") != null)
						lose[i] = tf.Find("LoseBg").gameObject;
				}
			}
		}
		public void Active(bool bShow)
		{
			for (int i = 0; i < 2; ++i)
			{
				if (team[i] != null)
					team[i].SetActive(bShow);
			}
		}

		public void Apply(Season.PostSeasonSchedule schedule)
		{
			Active(true);
			// Final (PostSeason_S) series put the first team on the top row. Every other series
			// type swaps the order and puts the second team there.
			if (schedule.seriesType == SeasonSeries.PostSeason_S)
			{
				Set(schedule.firstTeam, 0, schedule.winTeamID == schedule.firstTeam.teamID ? true : false, schedule.isSeriesEnding);
				Set(schedule.secondTeam, 1, schedule.winTeamID == schedule.secondTeam.teamID ? true : false, schedule.isSeriesEnding);
			}
			else
			{
				Set(schedule.secondTeam, 0, schedule.winTeamID == schedule.secondTeam.teamID ? true : false, schedule.isSeriesEnding);
				Set(schedule.firstTeam, 1, schedule.winTeamID == schedule.firstTeam.teamID ? true : false, schedule.isSeriesEnding);
			}
		}
		public void Apply(Season.PostSeasonSchedule.TEAM team, bool bWin)
		{
			Active(true);
			Set(team, 0, bWin, true);
		}
		void Set(Season.PostSeasonSchedule.TEAM teamdata, int index, bool bWin, bool bEnd)
		{
			TeamListData td = TeamListTBL.GetData(teamdata.teamID);
			TeamGroupData gd = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamdata.teamID));

			if (td == null)
			{
				team[index].SetActive(false);
				return;
			}
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(logo[index]), td.teamSymbol);
			UIUtil.SetLabel(name[index], Manage.Utility.GetString(gd.teamNameShortNo));
			UIUtil.SetLabel(wincount[index], teamdata.winCount);
			// Without a line object the method returns here, so the lose background is never
			// touched for that side.
			if (line[index] == null)
				return;

			// Once the series has ended, the winner shows its line and the loser its lose
			// background. Before that, both are hidden.
			if (bEnd)
			{
				line[index].gameObject.SetActive(bWin ? true : false);
				if (lose[index] != null)
					lose[index].gameObject.SetActive(bWin ? false : true);
			}
			else
			{
				line[index].gameObject.SetActive(false);
				if (lose[index] != null)
					lose[index].gameObject.SetActive(false);
			}
		}
	}
	public void Apply(Season.PostSeason postSeason)
	{
		for (int i = 0; i < SeriesItem.Length; ++i)
		{
			Hide(SeriesItem[i]);
		}
		// Collects both team IDs of each PostSeason_C schedule. With four entries there is room
		// for two such schedules, and unused entries stay 0.
		int[] Wildcardteam = new int[4];
		int o = 0;
		for (int i = 0; i < postSeason.schedules.Count; i++)
		{
			if( postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_C)
			{
				Wildcardteam[o++] = postSeason.schedules[i].firstTeamID;
				Wildcardteam[o++] = postSeason.schedules[i].secondTeam.teamID;
			}
		}

		int index = o;
		for (int i = 0; i < postSeason.schedules.Count; ++i)
		{
			TeamGroupData teamGD = TeamGroupTBL.GetData( Manage.Utility.GetTeamNoFromTeamID( postSeason.schedules[i].firstTeam.teamID ) );
			if (teamGD == null)
				continue;
			// League 1 places the C series in slot 0, and any other league places it in slot 4.
			if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_C)
			{
					if (teamGD.teamLeague == 1)
						index = 0;
					else
						index = 4;
			}
			else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_B)
			{
				// Under MLB, the loop looks for either team of this B series among the wildcard
				// teams and breaks on the first match. For example, with Wildcardteam {12, 18, 0,
				// 0}, teams 12 and 30, and league 2, k=0 matches and the index is 1. With no
				// match, the last pass leaves 6 or 2.
				for( int k=0 ; k < Wildcardteam.Length ; k++ )
				{
					if (Config.isMLB == true)
					{
						if (Wildcardteam[k] == postSeason.schedules[i].firstTeamID || Wildcardteam[k] == postSeason.schedules[i].secondTeam.teamID)
						{
							if (teamGD.teamLeague == 1)
								index = 5;
							else
								index = 1;
							break;
						}
						else
						{
							if (teamGD.teamLeague == 1)
								index = 6;
							else
								index = 2;
						}
					}
					else if(Config.isKBO == true)
					{
						index = 1;
					}
				}
			}
			else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_A)
			{
				if (Config.isMLB == true)
				{
					if (teamGD.teamLeague == 1)
						index = 7;
					else
						index = 3;
				}
				else if(Config.isKBO == true)
				{
					index = 2;
				}
			}
			else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_S)
			{
				// A decided final also draws the winner alone in the champion slot. The series
				// itself then goes to the slot chosen below.
				if (postSeason.schedules[i].winTeamID != 0)
				{

					if (Config.isMLB == true)
					{
						index =  9;
					}
					else if(Config.isKBO == true)
					{
						index = 4;
					}
					else if(Config.isCPBL == true)
					{
						index =  1;
					}
					Apply( SeriesItem[index], postSeason.schedules[i].winTeam, true );
				}

				if (Config.isMLB == true)
				{
					index = 8;
				}
				else if(Config.isKBO == true)
				{
					index = 3;
				}
				else if(Config.isCPBL == true)
				{
					index = 0;
				}
			}
			else
				continue;


			Apply( SeriesItem[index], postSeason.schedules[i] );
		}
	}

    /// <summary>
    /// The first call for a GameObject wraps it in a new Item and caches it. It then recurses, and
    /// the second pass finds the cached Item and deactivates it.
    /// </summary>
    void Hide(GameObject go)
    {
        for (int i = 0; i < itemlist.Count; ++i)
        {
            if (itemlist[i].go == go)
            {
                itemlist[i].Active(false);
                return;
            }
        }

        Item item = new Item(go);
        itemlist.Add(item);
        Hide(go);
    }

    void Apply(GameObject go, Season.PostSeasonSchedule schedule )
    {
        for (int i = 0; i < itemlist.Count; ++i)
        {
            if (itemlist[i].go == go)
            {
                itemlist[i].Apply(schedule);
                return;
            }
        }
    }
	void Apply(GameObject go, Season.PostSeasonSchedule.TEAM team, bool bWin)
	{
		for (int i = 0; i < itemlist.Count; ++i)
		{
			if (itemlist[i].go == go)
			{
				itemlist[i].Apply(team, bWin);
				return;
			}
		}
	}
}
