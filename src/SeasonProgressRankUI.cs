/*
 * Switches between the pennant-race and post-season rank views under one root, based on
 * isPennantRace. Each prefab is created on its first use and reused after that. One view is
 * activated, the other is hidden, and the current SeasonManager state is passed to the active one.
 */
using UnityEngine;

public class SeasonProgressRankUI : UIBase
{
	[SerializeField] GameObject goRoot_ProgressRankList = null;

	SeasonPostSeasonProgressRankUI 	ProgressPostRankUI = null;
	SeasonPennantRaceProgressRankUI	ProgressRankUI = null;

	public void Apply()
	{
		if (Singleton<SeasonManager>.Inst.isPennantRace) {
			if (ProgressRankUI == null) {
				ProgressRankUI = MakeUI<SeasonPennantRaceProgressRankUI>(goRoot_ProgressRankList, new UIResc(AppResc.prefab_PennantRaceRank), true);
			}
			UIUtil.SetActive(ProgressRankUI, true);

			UIUtil.SetActive(ProgressPostRankUI, false);

			ProgressRankUI.Apply();
		} else {
			if (ProgressPostRankUI == null) {
				ProgressPostRankUI = MakeUI<SeasonPostSeasonProgressRankUI>(goRoot_ProgressRankList, new UIResc(AppResc.prefab_PostSeasonRank), true);
			}
			UIUtil.SetActive(ProgressRankUI, false);

			UIUtil.SetActive(ProgressPostRankUI, true);

			// The post-season view gets the series, level and league of the player's team straight
			// from SeasonManager.
			ProgressPostRankUI.Apply(Singleton<SeasonManager>.Inst.postSeason, Singleton<SeasonManager>.Inst.seriesType, Singleton<SeasonManager>.Inst.seasonLevel, Singleton<SeasonManager>.Inst.userTeam.league);
		}
	}
}
