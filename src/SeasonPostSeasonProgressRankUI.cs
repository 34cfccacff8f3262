/*
 * Shows the post-season rank panel: the reward items for a level, and a bracket of series labels
 * that highlights the player's current series. Awake sets the fixed captions in labels 0 to 3 and
 * prepares every reward slot with the item resource and tooltip, so the slots are ready before
 * Apply fills them. Apply fills the rewards, then picks one of three bracket layouts from the
 * Config flags. Each layout passes the post-season to tournamentUI, names the player's series, and
 * colours each bracket label Color_20 when it matches the series and Color_10 when it does not.
 */
using UnityEngine;

public class SeasonPostSeasonProgressRankUI : UIBase
{
	[SerializeField] UILabel[]		label = null;
	[SerializeField] UILabel		label_mySeries = null;

	[SerializeField] Unit.ItemUnitUX[]	uxRewardItems = null;

	[SerializeField] SeasonPostSeasonTournamentUI tournamentUI = null;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 911612, UIColor.WHITE);
		UIUtil.SetLabel(label[1], 911613, UIColor.WHITE);
		UIUtil.SetLabel(label[2], 911614, UIColor.WHITE);
		UIUtil.SetLabel(label[3], 911615, UIColor.WHITE);

		for (int i = 0; i < uxRewardItems.Length; ++i) {
			uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		}
	}

	public void Apply(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
	{
		// The rewards always come from the PostSeason_S table at the given level, whatever series
		// is passed in.
		SeasonPostSeasonRewardData rewardData = Season.Utility.GetPostSeasonRewardData(SeasonSeries.PostSeason_S, true, level);

		// With no data or zero rewards, the slots are left as they were. Otherwise every slot is
		// applied by its index.
		if (rewardData != null && 0 < rewardData.GetRewardCount()) {
			for (int i = 0; i < uxRewardItems.Length; ++i) {
				uxRewardItems[i].Apply(rewardData.GetRewardItem(i));
			}
		}

		// If none of the three Config flags is set, the tournament view and labels are left
		// untouched.
		if (Config.isMLB) {
			ApplyMLBTournamentInfo(postSeason, series, level, league);
		} else if (Config.isKBO) {
			ApplyKBOTournamentInfo(postSeason, series, level, league);
		} else if (Config.isCPBL) {
			ApplyCPBLTournamentInfo(postSeason, series, level, league);
		}
	}

	/// <summary>
	/// The MLB layout uses labels 4 to 10: C, B, A for league 1, then the same for league 2, then
	/// S. This overload takes the league as an int.
	/// </summary>
	private void ApplyMLBTournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
	{
		tournamentUI.Apply(postSeason);

		UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, league));

		// Each tier is highlighted in both league rows. For example, series PostSeason_B colours
		// labels 5 and 8 with Color_20 and all the others with Color_10.
		UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 1), series == SeasonSeries.PostSeason_C ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[5], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 1), series == SeasonSeries.PostSeason_B ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[6], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 1), series == SeasonSeries.PostSeason_A ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[7], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 2), series == SeasonSeries.PostSeason_C ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[8], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 2), series == SeasonSeries.PostSeason_B ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[9], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 2), series == SeasonSeries.PostSeason_A ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[10], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false), series == SeasonSeries.PostSeason_S ? CustomColor.Color_20 : CustomColor.Color_10);
	}

	/// <summary>
	/// The KBO layout is one row, with C, B, A and S in labels 4 to 7, and no league split.
	/// </summary>
	private void ApplyKBOTournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
	{
		tournamentUI.Apply(postSeason);

		UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, false));

		UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, false), series == SeasonSeries.PostSeason_C ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[5], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, false), series == SeasonSeries.PostSeason_B ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[6], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, false), series == SeasonSeries.PostSeason_A ? CustomColor.Color_20 : CustomColor.Color_10);
		UIUtil.SetLabel(label[7], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false), series == SeasonSeries.PostSeason_S ? CustomColor.Color_20 : CustomColor.Color_10);
	}

	/// <summary>
	/// The CPBL layout shows only the S tier, in label 4.
	/// </summary>
	private void ApplyCPBLTournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
	{
		tournamentUI.Apply(postSeason);

		UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, false));

		UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false), series == SeasonSeries.PostSeason_S ? CustomColor.Color_20 : CustomColor.Color_10);
	}
}
