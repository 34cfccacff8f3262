/*
 * Shows the standings in a pooled scroll list under a title. Under MLB, the title combines league
 * and division and gets a league-colored cover and emblem. Otherwise, the title is a single
 * string. Apply rebuilds every row from the ranking, names each row by rank and position, and
 * enables scrolling only when the rows outnumber five.
 */
using UnityEngine;

public class SeasonTeamRankScrollViewUI : UIBase
{
    [SerializeField]
    Unit.ScrollViewUI uiTeamRankList;

    [SerializeField]
    UITexture texture_LeagueEmblem;

    [SerializeField]
    UISprite sprite_LeagueCover;

    [SerializeField]
    UILabel label_LeagueName;

    [SerializeField]
    UILabel[] label_RankInfo;

    SeasonManager seasonMgr
    {
        get
        {
            return Singleton<SeasonManager>.Inst;
        }
    }

	// Use this for initialization
    public override void Init()
    {
        base.Init();

        uiTeamRankList.MakeGameObjectPool( 5, 5); // 5개, 5개
        SetDefaultUI();
	}

    public override void Clear()
    {
        uiTeamRankList.RemoveAll();

        base.Clear();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel( label_RankInfo[0], 900151 );
		UIUtil.SetLabel( label_RankInfo[1], 900152 );
		UIUtil.SetLabel( label_RankInfo[2], 900153 );
		UIUtil.SetLabel( label_RankInfo[3], 900154 );

		// MLB fills header labels 0–5 and leaves index 6 untouched. Other configs fill 0–6, adding
		// header 900155 before the last two, which matches the draw column shown only outside MLB.
		if( Config.isMLB )
		{
			UIUtil.SetLabel( label_RankInfo[4], 900156 );
			UIUtil.SetLabel( label_RankInfo[5], 900157 );
		}
		else
		{
			UIUtil.SetLabel( label_RankInfo[4], 900155 );
			UIUtil.SetLabel( label_RankInfo[5], 900156 );
			UIUtil.SetLabel( label_RankInfo[6], 900157 );
		}
    }

	public void Apply( Season.TeamRanking ranking )
	{
		if( null == uiTeamRankList )		return;
		SetTitleInfo();

		uiTeamRankList.RemoveAll();
		int index = 0;
		foreach( Season.TeamRankInfo team in ranking.teamRanks )
		{
            SeasonTeamRankListItem item = uiTeamRankList.AddItem<SeasonTeamRankListItem>();
            // If the pool returns no item, the method stops right away. In that case the list is
            // neither reset nor checked for scrolling.
            if( null == item )		return;

			item.Apply( team );
			// For example, a team ranked 3 at list position 2 is named "Ranking_03_2".
			item.name = string.Format("Ranking_{0}_{1}", team.ranking.ToString("00"), index);

			++index;
			uiTeamRankList.Reposition();
		}
		uiTeamRankList.ResetPosition();
		// Scrolling is enabled only with six or more rows. Five rows or fewer fit without it.
		uiTeamRankList.scrollView.enabled = uiTeamRankList.grid.transform.childCount > 5 ? true : false;
	}

	void SetTitleInfo()
	{
		string leagueName = string.Empty;
		if( Config.isMLB )
		{
			int divisionID = 0;
			// Divisions other than 1–3 leave divisionID at 0 for the string lookup.
			switch( seasonMgr.userTeam.division )
			{
			case 1:
				divisionID = 900404; // 동부 지구판
				break;
			case 2:
				divisionID = 900405; // 서부 지구판
				break;
			case 3:
				divisionID = 900406; // 중부 지구판
				break;
			}

			Color bgColor = CustomColor.ETC_White;
			// League 1 gets the Color_14 cover and the "AL" emblem, and any other league gets
			// Color_19 and "NL". Both covers are set to half alpha.
			if( seasonMgr.userTeamLeague == 1 )
			{
				leagueName = string.Format("{0} {1}", Manage.Utility.GetString( 900424 ), Manage.Utility.GetString( divisionID ) ); // AL 아메리칸 리그
				bgColor = CustomColor.Color_14; bgColor.a = 0.5f;
			}
			else
			{
				leagueName = string.Format("{0} {1}", Manage.Utility.GetString( 900425 ), Manage.Utility.GetString( divisionID ) ); // NL 내셔널 리그
				bgColor = CustomColor.Color_19; bgColor.a = 0.5f;
			}

			UIUtil.SetColor( sprite_LeagueCover, bgColor );

			SetLeagueEmblem( seasonMgr.userTeamLeague );
		}
		else
		{
			leagueName = Manage.Utility.GetString( 911122 ); // KBO 랭킹
		}

        UIUtil.SetLabel( label_LeagueName, leagueName );
	}

	void SetLeagueEmblem( int leagueType )
	{
		string spriteName = leagueType == 1 ? "AL_256x256" : "NL_256x256";

		UIUtil.SetTexture( texture_LeagueEmblem, Manage.Utility.GetTeamEmblemTexture( spriteName ) );
	}
}
