/*
 * Coordinates the record history tab, which holds a tab strip and three panels for team history,
 * batter records and pitcher records. Init sets up the assigned children and routes the strip's
 * tab changes back into OnChangeRecordTab. Apply fills all three panels from the same versus info
 * and then returns to the History tab.
 */
using UnityEngine;
using Versus;


public class HistoryRecordTabUI : UIBase
{
	public dgOnIndexEvent onChangeRecordTab;
	[SerializeField] private VersusHistoryRecordTabUI		uiHistoryRecordTab;
	[SerializeField] private VersusHistoryRecordTeamInfoUI	uiHistoryTeamInfo;
	[SerializeField] private VersusHistoryRecordBatterInfoUI	uiHistoryRecordBatterInfo;
	[SerializeField] private VersusHistoryRecordPitcherInfoUI	uiHistoryRecordPitcherInfo;
	
	public override void Init()
	{
		base.Init();
		if(null != uiHistoryRecordTab)
		{
			uiHistoryRecordTab.Init();
			uiHistoryRecordTab.onChangeRecordTab = OnChangeRecordTab;
		}

		if(null != uiHistoryTeamInfo)
			uiHistoryTeamInfo.Init();

		if(null != uiHistoryRecordBatterInfo)
			uiHistoryRecordBatterInfo.Init();

		if(null != uiHistoryRecordPitcherInfo)
			uiHistoryRecordPitcherInfo.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(VersusInfo vsInfo)
	{
		uiHistoryRecordTab.Apply(VersusHistoryRecordTabUI.eTabType.History);
		uiHistoryTeamInfo.Apply(vsInfo);
		uiHistoryRecordBatterInfo.Apply(vsInfo.userRecords);
		uiHistoryRecordPitcherInfo.Apply(vsInfo.userRecords);
		// Each Apply starts on History, whatever tab was open before.
		OnChangeRecordTab((int)VersusHistoryRecordTabUI.eTabType.History);
	}

	private void OnChangeRecordTab(int curTab)
	{
		uiHistoryRecordTab.Apply((VersusHistoryRecordTabUI.eTabType)curTab);

		// Each known tab shows exactly one of the three panels; an unknown value only updates the
		// strip and leaves visibility as it was.
		switch((VersusHistoryRecordTabUI.eTabType)curTab)
		{
		case VersusHistoryRecordTabUI.eTabType.History:
			UIUtil.SetActive(uiHistoryTeamInfo, true);
			UIUtil.SetActive(uiHistoryRecordBatterInfo, false);
			UIUtil.SetActive(uiHistoryRecordPitcherInfo, false);
			break;
		case VersusHistoryRecordTabUI.eTabType.Batter:
			UIUtil.SetActive(uiHistoryTeamInfo, false);
			UIUtil.SetActive(uiHistoryRecordBatterInfo, true);
			UIUtil.SetActive(uiHistoryRecordPitcherInfo, false);
			break;
		case VersusHistoryRecordTabUI.eTabType.Pitcher:
			UIUtil.SetActive(uiHistoryTeamInfo, false);
			UIUtil.SetActive(uiHistoryRecordBatterInfo, false);
			UIUtil.SetActive(uiHistoryRecordPitcherInfo, true);
			break;
		default:
			break;
		}
	}
}
