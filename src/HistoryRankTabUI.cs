/*
 * Coordinates the rank history tab, which holds a page tab strip, the user's rank info, the
 * ranking list and the reward list. Init wires the tab strip and lineup callbacks so they relay
 * through onChangeRankTab and onLineupView. The Apply overloads push the rank kind and versus info
 * to the children. They also hook the list's reward toggle so that one list is refreshed while the
 * other is hidden.
 */
using UnityEngine;
using Versus;

public class HistoryRankTabUI : UIBase 
{
	public delegate void dgOnUserLineupView(int nUserKey, byte btUserDevision);
	public dgOnIndexEvent		onChangeRankTab;
	public dgOnUserLineupView	onLineupView;

	[SerializeField] private VersusHistoryRankTabUI		uiHistoryRankTab;
	[SerializeField] private VersusHistoryRankInfoUI	uiHistoryRankInfo;
	[SerializeField] private VersusHistoryRankListUI	uiHistoryRankList;
	[SerializeField] private VersusHistoryRewardListUI	uiHistoryRewardList;
	
	public int  pageNumber { get; private set;	}
	/// <summary>
	/// Resolved from the singleton on each access.
	/// </summary>
	private VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	public override void Init()
	{
		base.Init();
		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private bool Initialize()
	{
			// Each child is initialized only if it is assigned in the inspector.
			if (uiHistoryRankTab != null)
			{				
				uiHistoryRankTab.Init();
				uiHistoryRankTab.onChangeRankTab = OnClickChangePage;
			}
			
			if (uiHistoryRankInfo != null)
			{				
				uiHistoryRankInfo.Init();
			}
	
			if (uiHistoryRankList != null)
			{				
				uiHistoryRankList.Init();
				uiHistoryRankList.onLineupView = OnClickLineupView;
			}
			
			if (uiHistoryRewardList != null)
			{
				uiHistoryRewardList.Init();
			}
		return true;
	}

	public void Apply(Versus.eRankKind eKind, UserRankList vsUserRankList)
	{
		// The rank kind comes from the caller here; the second overload derives it from the list's
		// rank type instead.
		VersusInfo versusInfo = versusMgr.GetVersusInfo(vsUserRankList.modeType);
		uiHistoryRankTab.Apply(eKind);
		uiHistoryRankInfo.Apply(eKind, versusInfo);
		uiHistoryRankList.Apply(eKind, versusInfo, vsUserRankList);
		// The handler is assigned, not added, so repeated Apply calls keep a single handler.
		uiHistoryRankList.onChangeReward = OnClickListTap;
		uiHistoryRewardList.Apply(eKind, versusInfo, vsUserRankList);
	}

	public void Apply(VersusHistoryBoxUI.eTabType eTab, VersusManager vsMgr, UserRankList vsUserRankList)
	{
		// Stores the list's page number so callers can read it back.
		pageNumber	= vsUserRankList.pageNumber;
		uiHistoryRankTab.Apply(Utility.ConvertToRankPage(vsUserRankList.rankType));
		uiHistoryRankInfo.Apply(Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType));
		uiHistoryRankList.Apply(Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType), vsUserRankList);
		uiHistoryRankList.onChangeReward = OnClickListTap;
		uiHistoryRewardList.Apply(Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType), vsUserRankList);
	}

	public void Apply(VersusInfo vsInfo, TeamRankList vsTeamRankList, int myTeamID)
	{
		pageNumber = 0;
		// Resets the page number to 0 and selects the user-rank tab.
		uiHistoryRankTab.Apply(eRankKind.UserRank);
	}

	private void OnClickListTap(bool isReward)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// true refreshes the reward list and hides the ranking list; false does the reverse.
		if(isReward)
		{
			uiHistoryRewardList.Refresh();
			UIUtil.SetActive(uiHistoryRankList, false);
		}
		else
		{
			uiHistoryRankList.Refresh();
			UIUtil.SetActive(uiHistoryRewardList, false);
		}
	}

	public void OnClickChangePage(int currPage)
	{
		if (null != onChangeRankTab)
			onChangeRankTab(currPage);
	}
	
	private void OnClickLineupView(int nUserKey, byte btUserDevision)
	{
		if (null != onLineupView)
			onLineupView(nUserKey, btUserDevision);
	}
}
