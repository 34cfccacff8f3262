/*
 * Shows the player-award result page for either pitchers or batters. It fills an award-type
 * heading, the title bar, the award ranking list, and the reward points the user team's players
 * earn for award ranks 1 to 3, plus their total. Init must run first because it writes the fixed
 * rank titles. ApplyResult then stores the pitcher flag, which every later step reads. For each
 * rank, the award manager gathers the user team's winners, each player's point is scaled by the
 * difficulty rate, and the per-rank sums feed the final total. SetDesc lets the caller replace the
 * reward notice text.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility = Manage.Utility;

public class SeasonResultPlayerAwardPageUI : UIBase
{
	#region Ispector Members

	[SerializeField] private SeasonResultTopbarInfoUI uiTopbarInfo		= null;

	// awards 스크롤뷰
	[SerializeField] private SeasonAwardRankScrollViewUI	uiRankInfo = null;

	// 보상 정보
	[SerializeField] private RewardGroupUI				uiRewardInfo		= null;

	// page type (투수 or 타자)
	[SerializeField] private UILabel					label_AwardType		= null;

	// next btn
	[SerializeField] private UIButton					button_Next			= null;
	#endregion

	#region Members

	public dgOnUIEvent onNextPage;
	/// <summary>
	/// Set at the start of ApplyResult. SetTypeTitle, SetTitlebarInfo, SetAwardRankList and
	/// SetRewardInfoByRank all branch on it, so it must be set before them.
	/// </summary>
	private bool isPitcherAward = false;
	#endregion

	#region Propertys

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	#endregion

	public override void Init()
	{
		base.Init();

		SetDefaultUI();

		// awards 스크롤뷰 setting
		uiRankInfo.Init();
		
		uiRewardInfo.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetDefaultUI()
	{
		if(button_Next!= null) UIUtil.SetButton(button_Next, true, Utility.GetString(911107));
	}

	/// <summary>
	/// 조건에 맞는 최종순위 시상정보 표시
	/// </summary>
	/// <param name="isPitcher">true : 투수, false : 타자</param>
	public void ApplyResult(bool isPitcher)
	{
		isPitcherAward = isPitcher;
		SetTypeTitle ();

		// 상단 정보
		if (uiTopbarInfo != null) SetTitlebarInfo();

		SetAwardRankList ();

		// 보상 정보
		SetRewardInfo ();
	}

	public void SetDesc(int strID)
	{
		uiRewardInfo.SetDesc(strID);
	}

	private void SetTypeTitle()
	{
		// 배터-투수 string id값
		int strID = isPitcherAward ? 910929 : 910930;
		string title = Utility.GetString (strID);
		UIUtil.SetLabel (label_AwardType, Utility.GetStringFormat (911639, title));
	}

	private void SetTitlebarInfo()
	{
		// 타이톨 텍스트 셋팅
		string title		= string.Empty;
		string seasonTitle	= string.Empty;
		string topTitle		= string.Empty;
		string typeTitle	= string.Empty;

		// The title bar uses different string ids from SetTypeTitle for the same pitcher/batter
		// choice.
		if (isPitcherAward) typeTitle = Utility.GetString(900025);
		else typeTitle = Utility.GetString(900051);
		
		title = Utility.GetStringFormat(911102, typeTitle);
		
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

	private void SetAwardRankList()
	{
		uiRankInfo.Apply (isPitcherAward);
	}

	private void SetRewardInfo()
	{
		long totalPointReward = 0;
		long pointRewardByRank = 0;
		
		// Ranks are fixed at 1 to 3, matching the three label slots at indices 0 to 2 in
		// RewardGroupUI. Both branches of SetRewardInfoByRank assign the out value, so a rank with
		// no winners adds 0 to the total.
		for (int i = 0; i < 3; i++)
		{
			SetRewardInfoByRank (i + 1, out pointRewardByRank);
			totalPointReward += pointRewardByRank;
		}

		uiRewardInfo.ApplyFinal (totalPointReward);
	}

	private void SetRewardInfoByRank(int rank, out long rewardValue)
	{
		List<Season.PlayerAwardInfo> infos = null;
		// Returns whether the user team has any winners at this rank and fills infos through the
		// out parameter; infos is read only when that is true.
		bool isExist = isPitcherAward ? seasonMgr.playerAwardMgr.GatherAwardPitchersOfTeam (seasonMgr.userTeamID, out infos, rank)
									  : seasonMgr.playerAwardMgr.GatherAwardBattersOfTeam (seasonMgr.userTeamID, out infos, rank);
		
		if (isExist)
		{
			long totalPointReward = 0;

			for (int i = 0; i < infos.Count; i++)
			{
				// Each player's point is floored separately before summing. For example, two
				// players worth 333 at rate 1.5 give 499 + 499 = 998, not 999.
				float costRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);
				totalPointReward += Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(infos[i].type, rank) * costRate);
			}

			// 정보 셋팅
			uiRewardInfo.ApplyInfo (rank, infos.Count, totalPointReward);

			rewardValue = totalPointReward;
		}
		else
		{
			// Writes 0 to both the count and point labels so values from an earlier call do not
			// stay on screen.
			uiRewardInfo.ApplyInfo (rank, 0, 0);
			rewardValue = 0;
		}
	}

	public void OnNextPage()
	{
		if (onNextPage != null)
		{
			onNextPage();
		}
	}

	#region Inner class : RewardGroupUI

	[System.Serializable]
	private class RewardGroupUI
	{
		#region Inspector Members

		// 플레이어 
		[SerializeField] private UILabel[] label_MyAwardRankTitle 		= null;
		/// <summary>
		/// These arrays are indexed by rank - 1, so each needs at least three elements.
		/// </summary>
		[SerializeField] private UILabel[] label_MyAwardRankCount 		= null;
		[SerializeField] private UILabel[] label_MyAwardRankPoint 		= null;

		// 유저 보상 정보
		[SerializeField] private UILabel label_FinalMyAwardTitle		= null;
		[SerializeField] private UILabel label_FinalMyAwardPoint		= null;

		// 보상 받기 안내 텍스트
		[SerializeField] private UILabel label_RewardDesc				= null;

		#endregion

		public void Init()
		{
			// These lines index slots 0 to 2 with no null check, so the Inspector must assign all
			// three title labels.
			UIUtil.SetLabel(label_MyAwardRankTitle[0], Utility.GetStringFormat(911104, 1));
			UIUtil.SetLabel(label_MyAwardRankTitle[1], Utility.GetStringFormat(911104, 2));
			UIUtil.SetLabel(label_MyAwardRankTitle[2], Utility.GetStringFormat(911104, 3));

			// The final title and final point labels are null-checked, unlike the per-rank arrays,
			// so a layout may leave them out.
			if (label_FinalMyAwardTitle != null) UIUtil.SetLabel(label_FinalMyAwardTitle, Utility.GetString(911105));

			SetDesc (911106);
		}

		public void ApplyInfo(int rank, int playerCount, long rewardValue)
		{
			// 인원별 보상 점수
			UIUtil.SetLabel(label_MyAwardRankCount[rank - 1], playerCount);
			// The rank must be 1 to 3; any other value falls outside the three slots.
			UIUtil.SetLabel(label_MyAwardRankPoint[rank - 1], Utility.GetMoneyText(rewardValue));
		}

		public void ApplyFinal(long rewardValue)
		{
			// 유저 보상
			if (label_FinalMyAwardPoint != null) UIUtil.SetLabel(label_FinalMyAwardPoint, Utility.GetMoneyText(rewardValue));
		}

		public void SetDesc(int strid)
		{
			UIUtil.SetLabel(label_RewardDesc, Utility.GetString(strid));
		}
	}

	#endregion
}
