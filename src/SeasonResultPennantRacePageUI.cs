/*
 * Shows the pennant-race result page: a title bar, the standings for the user team's league and
 * division, and the user team's final rank with its reward points. Init builds the rank scroll
 * view from a prefab the first time, sets the fixed reward labels and sets the next-button text.
 * ApplyResult then reads the season manager singleton and looks up one ranking, which it passes to
 * both the list and the reward group. Clear releases the scroll view, so a later Init builds it
 * again. OnNextPage only forwards to the onNextPage delegate.
 */
using UnityEngine;
using Utility = Manage.Utility;

/// <summary>
/// 페넌트레이스
///  - 팀 랭킹
///  - 보상
/// </summary>
public class SeasonResultPennantRacePageUI : UIBase
{
	#region Inspector Members

	// 상단 정보
	[SerializeField] private SeasonResultTopbarInfoUI	uiTopbarInfo		= null;

	// 유저 보상 정보 
	[SerializeField] private RewardGroupUI				uiRewardInfo		= null;

	// 스크롤뷰 부모 객체.
	[SerializeField] private GameObject goRoot_TeamRankList = null;

	// 랭킹 리스트 스크롤 뷰
	private SeasonTeamRankScrollViewUI 					uiTeamRankList		= null;

	[SerializeField] private UIButton					button_Next			= null;

	#endregion
	#region Members

	/// <summary>
	/// Invoked only from OnNextPage; when it is null the call does nothing.
	/// </summary>
	public dgOnUIEvent onNextPage;

	#endregion
	#region Propertys

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	#endregion
	#region Methods

	public override void Init ()
	{
		base.Init();

		// 팀 랭킹
		if (uiTeamRankList == null)
		{
			// Built only while the field is null, so repeated Init calls reuse one list. Clear
			// sets it back to null, so the next Init creates a fresh one.
			uiTeamRankList = MakeUI<SeasonTeamRankScrollViewUI>
			(
				goRoot_TeamRankList,
				new UIResc(AppResc.prefab_TeamRank),
				rescaleByRootSize:false
			);
		}
		
		// 보상
		if (uiRewardInfo != null) uiRewardInfo.Init();

		SetDefaultUI();
	}

	public override void Clear ()
	{
		if (uiTeamRankList != null) 
		{
			// Nulling after Clear is what lets Init rebuild the list; a cleared but non-null
			// instance would otherwise be reused.
			uiTeamRankList.Clear (); uiTeamRankList = null;
		}
		base.Clear ();
	}

	private void SetDefaultUI()
	{
		UIUtil.SetButton(button_Next, true, Utility.GetString(911107));
	}

	public void ApplyResult()
	{
		// 상단 정보
		SetTitlebarInfo();

		// Stays null when the manager has no user team. SetRankingInfo still hands the null to the
		// list, while SetRewardInfo returns early and leaves the reward labels unchanged.
		Season.TeamRanking userTeamRanking = null;

		Season.Team userTeamInfo = seasonMgr.userTeam;
		if (userTeamInfo != null)
		{
			userTeamRanking = seasonMgr.teamRanking.GetRanking (
				userTeamInfo.league,
				userTeamInfo.division
			);
		}

		// 팀 순위
		SetRankingInfo (userTeamRanking);
		// 보상 정보
		SetRewardInfo (userTeamRanking);
	}

	private void SetTitlebarInfo()
	{
		// 타이톨 텍스트 셋팅
		string title		= Utility.GetString(911117);
		string seasonTitle	= string.Empty;
		string topTitle		= string.Empty;

		// 시즌 타이틀
		seasonTitle = Season.App.Utility.GetSeasonResultTitle (seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);

		// 탑 타이틀
		SeasonSettingDifficult difficultData = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
		// With no difficulty data the title bar is not applied at all, so even the plain title and
		// season title are not shown.
		if (difficultData != null)
		{
			string nameString = Utility.GetString(difficultData.nameStringID);
			topTitle = Utility.GetStringFormat(911036, nameString);
			
			// 타이틀바 정보
			uiTopbarInfo.Apply(title, seasonTitle, topTitle);
		}
	}

	private void SetRankingInfo(Season.TeamRanking ranking)
	{
		uiTeamRankList.Apply(ranking);
	}

	private void SetRewardInfo(Season.TeamRanking ranking)
	{
		// A missing ranking leaves the reward labels as Init set them.
		if( ranking == null ) return;

		// 난이도별 보상 배율
		float costRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);

		// Stops at the first entry whose team id matches the user team. If none matches, ApplyInfo
		// is never called.
		foreach (Season.TeamRankInfo info in ranking.teamRanks)
		{
			if (seasonMgr.userTeamID == info.teamID)
			{
				// The base point is scaled by the difficulty rate and floored, e.g. 333 at rate
				// 1.5 gives 499.5, shown as 499. FloorToInt returns an int, which is then widened
				// to long.
				long rewardPoint = Mathf.FloorToInt(Season.Utility.GetTeamRankRewardPoint(info.ranking) * costRate);

				// 정보 셋팅
				uiRewardInfo.ApplyInfo(info.ranking, rewardPoint, seasonMgr.seasonInfo);

				break;
			}
		}
	}

	public void OnNextPage()
	{
		if (onNextPage != null) onNextPage();
	}

	#endregion


	#region Inner class : RewardGroupUI

	[System.Serializable]
	private class RewardGroupUI
	{
		#region Inspector Members

		// 최종 순위
		[SerializeField] private UILabel label_UserRankTitle		= null;
		[SerializeField] private UILabel label_UserRank				= null;
		// 유저 보상 정보
		[SerializeField] private UILabel label_FinalUserAwardTitle	= null;
		[SerializeField] private UILabel label_FinalUserAwardPoint	= null;
		[SerializeField] private UILabel label_PostSeasonDesc		= null;
		// 보상 받기 안내 텍스트
		[SerializeField] private UILabel label_RewardDesc			= null;

		#endregion

		public void Init()
		{
			// 상단 텍스트 셋팅.
			UIUtil.SetLabel(label_UserRankTitle, Utility.GetString(911118));

			UIUtil.SetLabel(label_FinalUserAwardTitle, Utility.GetString(911119));

			UIUtil.SetLabel(label_RewardDesc, Utility.GetString(911106));
		}

		public void ApplyInfo(int rank, long rewardPoint, SeasonInfo info)
		{
			// 페넌트레이스 순위
			UIUtil.SetLabel(label_UserRank, rank);

			// 유저 보상
			UIUtil.SetLabel(label_FinalUserAwardPoint, Utility.GetMoneyText(rewardPoint));

			// 정규시즌 1등 확정 보상 텍스트
			int descStrID = 0;
			// Season level 1 always takes the first text, whatever isHasPostSeason holds. Other
			// levels choose by whether a post-season exists. This reads seasonLevel from the
			// SeasonInfo argument, not from seasonSetInfo.
			if (info.seasonLevel == 1)
			{
				descStrID = 911135;
			}
			else
			{
				// 포스트시즌 존재
				if (info.isHasPostSeason)
				{
					descStrID = 911120;
				}
				// 정규시즌이 최종
				else
				{
					descStrID = 911121;
				}
			}

			UIUtil.SetLabel(label_PostSeasonDesc, descStrID);
		}
	}

	#endregion
}
