/*
 * Sets the series titles over a post-season bracket and hands the post-season data to an inner
 * bracket view. Titles are chosen by Config.project, and each project type writes its own label
 * set: 7 for MLB, 4 for KBO, 1 for CPBL and none for NPB. A project value outside these four
 * writes none. Titles are written before the null checks, so they appear even when no post-season
 * data or bracket view is present.
 */
using UnityEngine;

/// <summary>
/// 참여한 포스트시즌 시리즈 표시 UI
/// </summary>
public class SeasonResultPostSeasonTournamentUI : UIBase
{
	/// <summary>
	/// Must hold at least as many labels as the active project's title method indexes: 7 for MLB, 4
	/// for KBO, 1 for CPBL.
	/// </summary>
	[SerializeField] private UILabel[] label;
	[SerializeField] private SeasonPostSeasonTournamentUI uiTournamentInfo = null;

	#region Propertys

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	#endregion

	public void Apply(Season.PostSeason postSeason)
	{
		// 포스트시즌 시리즈 타이틀 셋팅
		SetSeriesTitle ();

		if (postSeason == null) return;

		// 포스트시즌 시리즈 정보 셋팅
		if (uiTournamentInfo == null) return;
		
		uiTournamentInfo.Apply(postSeason);
	}

	private void SetSeriesTitle()
	{
		switch (Config.project)
		{
		case Config.ProjectType.MLB:
			SetMLBSeriesTitle ();
			break;

		case Config.ProjectType.KBO:
			SetKBOSeriesTitle ();
			break;

		case Config.ProjectType.NPB:
			SetNPBSeriesTitle ();
			break;

		case Config.ProjectType.CPBL:
			SetCPBLSeriesTitle ();
			break;
		}
	}

	private void SetMLBSeriesTitle()
	{
		// Labels 0 to 2 and 3 to 5 repeat series C, B and A, first with second argument 1 and then
		// with 2. Label 6 takes series S.
		UIUtil.SetLabel(label[0], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 1));
		UIUtil.SetLabel(label[1], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 1));
		UIUtil.SetLabel(label[2], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 1));
		UIUtil.SetLabel(label[3], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 2));
		UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 2));
		UIUtil.SetLabel(label[5], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 2));
		UIUtil.SetLabel(label[6], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false));
	}

	private void SetKBOSeriesTitle()
	{
		UIUtil.SetLabel(label[0], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, false));
		UIUtil.SetLabel(label[1], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, false));
		UIUtil.SetLabel(label[2], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, false));
		UIUtil.SetLabel(label[3], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false));
	}

	private void SetNPBSeriesTitle()
	{
	}

	private void SetCPBLSeriesTitle()
	{
		UIUtil.SetLabel(label[0], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false));
	}
}
