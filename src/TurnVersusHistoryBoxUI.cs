/*
 * A popup that shows a match on four pages: match info, the situation record, pitcher records and
 * batter records. Open activates the box through MainUI and calls Apply. Init builds the three
 * record sub-UIs from prefabs under their root objects. Apply restores the last selected page and
 * fills each view, and the toggle handlers switch pages through Set, which hides all four views
 * and then shows one. Closing by the back action or OnClose only deactivates the box.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class TurnVersusHistoryBoxUI : UIBase
{
	/// <summary>
	/// Order matters for the default: currPage starts at info, the first value.
	/// </summary>
	private enum Page
	{
		info,
		record,
		pitcherrecord,
		batterrecord,
	}

	[SerializeField] private UILabel[] label;
	[SerializeField] private UIToggle[] toggle;
	[SerializeField] private TurnVersusMatchInfoUI uiMatchinfo;

	[SerializeField] private GameObject goRoot_Situation;
	[SerializeField] private MatchSituationRecordUI prefab_Situation;
	[SerializeField] private GameObject goRoot_PitcherRec;
	[SerializeField] private MatchPlayerRecordListUI prefab_PitcherRec;
	[SerializeField] private GameObject goRoot_BatterRec;
	[SerializeField] private MatchPlayerRecordListUI prefab_BatterRec;

	private Page currPage;

	/// <summary>
	/// Returns null when activation fails, and in that case Apply is skipped.
	/// </summary>
	public static TurnVersusHistoryBoxUI Open(TeamRecord records, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)		// 서버에서 받아온것을 호출해야함.
	{
		TurnVersusHistoryBoxUI ui = MainUI.ActiveUI<TurnVersusHistoryBoxUI>(UI.TurnVersusHistoryBoxUI, new UIResc("TurnVersus/TurnVersusHistoryBoxUI"), true, false);
		if (ui != null)
			ui.Apply(records, otherRec, gameResult, AwayteamInfo, HometeamInfo ,IsGameEnd);

		return ui;
	}
	public MatchSituationRecordUI uiSituationRec { get; set; }
	public MatchPlayerRecordListUI uiPitcherRec { get; set; }
	public MatchPlayerRecordListUI uiBatterRec { get; set; }
	
	//텍스트 처리.
	public void Start()
	{
		UIUtil.SetLabel(label[0], 915038);		// 닫기
		UIUtil.SetLabel(label[1], 911300);		// 경기정보
		UIUtil.SetLabel(label[2], 911301);		// 경기기록
		UIUtil.SetLabel(label[3], 911302);
	}

	public override void Init()
	{
		base.Init();

		uiSituationRec = UIBase.MakeUI<MatchSituationRecordUI>( goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", prefab_Situation) );
		uiPitcherRec = UIBase.MakeUI<MatchPlayerRecordListUI>( goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", prefab_PitcherRec) );
		uiBatterRec = UIBase.MakeUI<MatchPlayerRecordListUI>( goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", prefab_BatterRec) );
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// Plays the cancel sound and hides the box, then returns true to report that the back action
	/// was handled.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	public void Apply(TeamRecord teamRec, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
	{
		// Reopening keeps the page last chosen, because currPage keeps its value between Apply
		// calls.
		Set(currPage);
		
		if(null != uiMatchinfo)
		{
			uiMatchinfo.Apply(gameResult, AwayteamInfo, HometeamInfo, IsGameEnd);
		}
		if (null != uiSituationRec)
		{
			uiSituationRec.Apply(gameResult.gameSituation, teamRec, otherRec, AwayteamInfo.teamName, HometeamInfo.teamName);
		}
		
		// 투수, 타자 기록 할당.
		if (null != uiPitcherRec)
		{
			List<PitcherRecord> records = new List<PitcherRecord>();
			
			// The pitcher and batter lists come only from teamRec; otherRec is passed only to the
			// situation view.
			teamRec.GatherPitcherRecord(ref records, false);
			if (records != null)
			{
				// Pitchers are sorted by position and batters by lineup number, and each list UI
				// is initialised again before every Apply.
				records.Sort(PitcherRecord.CompareByPotision);
			
				uiPitcherRec.Init();
				uiPitcherRec.Apply(records);
			}
		}
		
		if (null != uiBatterRec)
		{
			List<BatterRecord> records = new List<BatterRecord>();
			teamRec.GatherBatterRecord(ref records, false);
			if (records != null)
			{
				records.Sort(BatterRecord.CompareByLineupNo);
				
				uiBatterRec.Init();
				uiBatterRec.Apply(records);
			}
		}
	}
	
	public void OnClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// Hiding all four views first leaves exactly one visible after the switch.
	/// </summary>
	void Set( Page page )
	{
		currPage = page;
		
		uiSituationRec.SetActive(false);
		uiPitcherRec.SetActive(false);
		uiBatterRec.SetActive(false);

		uiMatchinfo.gameObject.SetActive(false);

		switch( page )
		{
		case Page.info:
			uiMatchinfo.gameObject.SetActive(true);
			break;
			
		case Page.record:
			uiSituationRec.SetActive(true);
			// The situation page also refreshes its text each time it is shown.
			uiSituationRec.RefreshTextUI();
			break;
			
		case Page.pitcherrecord:
			uiPitcherRec.SetActive(true);
			break;
			
		case Page.batterrecord:
			uiBatterRec.SetActive(true);
			break;
		}
	}

	
	/// <summary>
	/// Each toggle handler plays the OK sound and then switches the page.
	/// </summary>
	public void OnToggle_MatchInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Set( Page.info );
	}

	public void OnToggle_MatchRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Set( Page.record );
	}

	public void OnToggle_PitcherRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Set( Page.pitcherrecord );
	}

	public void OnToggle_BatterRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Set( Page.batterrecord );
	}
}
