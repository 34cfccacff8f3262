/*
 * Shows the post-season result page. It fills the title bar, a bracket of the series played, the
 * user team's post-season placing, up to three reward items, and a closing line on how the season
 * ended for the user. Init prepares the labels and item slots once. ApplyResult then fills each
 * part from the season manager singleton. The bracket view is built from a prefab on the first
 * ApplyResult and kept for later calls. Reward items come from a table looked up by a result index
 * and the season level; empty slots are hidden, and an empty-reward notice shows when no slot gets
 * an item.
 */
using UnityEngine;
using System;
using System.Text;
using Utility = Manage.Utility;

/// <summary>
/// 포스트시즌
///  - 보상
/// </summary>
public class SeasonResultPostSeasonPageUI : UIBase
{
	#region Inspector Members

	// 상단 정보
	[SerializeField] private SeasonResultTopbarInfoUI	uiTopbarInfo		= null;

	// 유저 보상 정보 
	[SerializeField] private RewardGroupUI				uiRewardInfo		= null;

	// PS 참여 신분
	[SerializeField] private GameObject goRoot_PSTournament		= null;
	/// <summary>
	/// Not serialized. It is created lazily in SetTournamentInfo, and Clear does not release it.
	/// </summary>
	private SeasonResultPostSeasonTournamentUI				uiTournamentInfo	= null;

	// 확인버튼
	[SerializeField] private UIButton					button_Next			= null;

	#endregion

	#region Member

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

		uiRewardInfo.Init();

		SetDefaultUI();
	}

	public override void Clear ()
	{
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
		// 참여한 시리즈 정보
		SetTournamentInfo ();
		// 보상 정보
		SetRewardInfo ();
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
		if (difficultData != null)
		{
			string nameString = Utility.GetString(difficultData.nameStringID);
			topTitle = Utility.GetStringFormat(911036, nameString);
			
			// 타이틀바 정보
			uiTopbarInfo.Apply(title, seasonTitle, topTitle);
		}
	}

	private void SetTournamentInfo()
	{
		// PS토너먼트 참여
		if (uiTournamentInfo == null)
		{
			uiTournamentInfo = MakeUI<SeasonResultPostSeasonTournamentUI>
			(
				goRoot_PSTournament,
				new UIResc(AppResc.prefab_PSTournament),
				rescaleByRootSize:false
			);

			// If creation fails the field stays null, so the tournament part is skipped and the
			// next ApplyResult tries again.
			if (uiTournamentInfo == null) return;
		}

		uiTournamentInfo.Apply(seasonMgr.postSeason);
	}

	private void SetRewardInfo()
	{
		uiRewardInfo.Apply (seasonMgr);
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

		// 포스트시즌 순위
		[SerializeField] private UILabel label_UserAwardRankTitle		= null;
		[SerializeField] private UILabel label_UserAwardRankDesc		= null;
		
		// 포스트시즌 보상
		[SerializeField] private UILabel label_RankRewardTitle			= null;
		[SerializeField] private Unit.ItemUnitUX[] uxRewardItems		= null;

		// 포스트시즌 최종 순위 결과 텍스트
		[SerializeField] private UILabel label_RankResultDesc			= null;

		// 보상 받기 안내 텍스트
		[SerializeField] private UILabel label_RewardDesc				= null;

		// 보상이 없을 시에 오브젝트 등장
		[SerializeField] private GameObject go_RewardEmpty				= null;
		[SerializeField] private UILabel label_RewardEmpty				= null;

		#endregion

		public void Init()
		{
			UIUtil.SetLabel(label_UserAwardRankTitle, Utility.GetString(911118));	// 포스트시즌 순위
			UIUtil.SetLabel (label_RankRewardTitle, Utility.GetString(911114));		// 포스트시즌 보상
			UIUtil.SetLabel(label_RewardDesc, Utility.GetString(911106));			// 보상 받기 안내 텍스트
			UIUtil.SetLabel(label_RewardEmpty, Utility.GetString(911163));			// 빈보상 스트링 표시
			// Hidden by default; only SetRewardItemInfo turns it on, after a successful table
			// lookup.
			UIUtil.SetActive( go_RewardEmpty, false);

			// 보상 아이템.
			for (int i = 0; i < uxRewardItems.Length; i++)
			{
				// Every slot is initialized here. SetRewardItemInfo indexes slots 0 to 2, so the
				// array needs at least three entries.
				uxRewardItems[i].Init( new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst );
			}
		}

		public void Apply(SeasonManager seasonMgr)
		{
			// The same seriesRank is passed as an int to GetPostSeasonSeriseResultName and cast to
			// SeasonSeries for the result text.
			int rankSeries = seasonMgr.seasonInfo.seriesRank;
			
			// 유저 팀의 시즌 최종 순위
			SetUserRankInfo (seasonMgr);

			// 시즌 최종 보상
			SetRewardItemInfo (seasonMgr);

			// 시즌 참가 결과
			SetRankResultDesc ((SeasonSeries)rankSeries);
		}

		private void SetUserRankInfo(SeasonManager seasonMgr)
		{
			int rankSeries = seasonMgr.seasonInfo.seriesRank;
			
			// 포스트시즌 순위
			string seasonTitle = Season.App.Utility.GetPostSeasonSeriseResultName(rankSeries, seasonMgr.userTeamLeague);
			UIUtil.SetLabel(label_UserAwardRankDesc, seasonTitle);
		}

		private void SetRewardItemInfo(SeasonManager seasonMgr)
		{
			int rewardTIbleIndex = 0;
			// When no valid table index is found the method returns before touching the slots, so
			// the empty notice stays hidden from Init.
			if (!Season.Utility.CheckPostSeasonResultTBLIndex(out rewardTIbleIndex)) return;

			SeasonPostSeasonRewardData rewardData = SeasonPostSeasonRewardTBL.GetData(rewardTIbleIndex, seasonMgr.seasonLevel);
			
			if (rewardData == null) return;

			// 보상이 하나도 없는지
			bool existReward = true;
			
			// 보상 셋팅
			ItemUnit itemUnit;
			// existReward stays true until any slot gets an item and then drives go_RewardEmpty.
			// As a result, the empty notice shows only when all three lookups fail.
			for (int i = 0; i < 3; i++)
			{
				if (rewardData.GetRewardItem (i, out itemUnit))
				{
					UIUtil.SetActive( uxRewardItems[i].goItemRoot, true );
					
					// 정보 셋팅
					uxRewardItems[i].Apply( itemUnit, true, false );

					existReward = false;
				}
				// 보상이 없으면 off
				else
				{
					UIUtil.SetActive( uxRewardItems[i].goItemRoot, false );
				}

			}
			
			// 빈보상 텍스트 출력
			UIUtil.SetActive(go_RewardEmpty, existReward);
		}
		
		private void SetRankResultDesc(SeasonSeries seriesRank)
		{
			int strid = 0;
			
			// Only SeriesResult gets the first text; every other series value gets the second.
			if (seriesRank == SeasonSeries.SeriesResult) strid = 911148;
			// 유저팀의 시즌 종료, 실제로 올라가는 연고팀은 시즌 진행중
			else strid = 911149;
			
			UIUtil.SetLabel(label_RankResultDesc, strid);
		}
	}

	#endregion
}
