/*
 * Shows a match record popup with three tabs: game situation, pitcher records and batter records.
 * Init builds each panel from its prefab under its own root. Apply fills all three panels at once
 * and wires the tab bar, and SetActiveTap then shows only the selected one. Switching tabs changes
 * only visibility, so the filled data is reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Card;
using Unit;
using Match;

public class SeasonMatchRecordBoxUI : UIBase 
{
	[SerializeField] MatchRecordTapUI uiTap;
	
	[SerializeField] GameObject goRoot_Situation;
	[SerializeField] MatchSituationRecordUI prefab_Situation;
	public MatchSituationRecordUI uiSituationRec { get; set; }
	
	[SerializeField] GameObject goRoot_PitcherRec;
	[SerializeField] MatchPlayerRecordListUI prefab_PitcherRec;
	public MatchPlayerRecordListUI uiPitcherRec { get; set; }
	
	[SerializeField] GameObject goRoot_BatterRec;
	[SerializeField] MatchPlayerRecordListUI prefab_BatterRec;
	public MatchPlayerRecordListUI uiBatterRec { get; set; }

	/// <summary>
	/// This holds the selected tab and keeps its default value until a tab is clicked.
	/// </summary>
	MatchRecordTapUI.Tap currTap;
	
	//------------------------
	// inherited by UIBase    
	//------------------------
	public override void Init()
	{
		base.Init();
		
		uiSituationRec  = MakeUI<MatchSituationRecordUI>(goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", prefab_Situation));
		uiPitcherRec	= MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", prefab_PitcherRec));
		uiBatterRec		= MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", prefab_BatterRec));
	} 
	
	public override void Clear()
	{
		base.Clear();
	}
	
	public override bool Shuts()
	{
		// Static Close plays no sound in this class, so Shuts plays the cancel sound itself;
		// OnClickClose closes silently.
		AppSound.PlayUISound(UIEffectSound.Cancel);
		
		Close();
		return true;		
	}
	
	//-------------------
	// setting ui 
	//-------------------
	public void Apply(GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam, bool isInGame)
	{
		// Tap UI
		if (null != uiTap)
		{
			// The callback is set on every Apply, so each click updates currTap and reruns
			// Refresh.
			uiTap.onClickTap = OnClickTap;
			uiTap.Apply(currTap);

			SetActiveTap(currTap);
		}

		// Situation
		if (null != uiSituationRec)
		{
			// otherRec reaches only the situation panel; the pitcher and batter lists are built
			// from teamRec alone.
			uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, isInGame);
		}

		// Pitcher Record
		if (null != uiPitcherRec)
		{
			List<PitcherRecord> lstPRecord = new List<PitcherRecord>();
			teamRec.GatherPitcherRecord(ref lstPRecord, false);

			if ( null != lstPRecord)
			{
				// Pitchers are ordered with CompareByPotision, and batters with CompareByLineupNo,
				// before display.
				lstPRecord.Sort(PitcherRecord.CompareByPotision);
				uiPitcherRec.Apply(lstPRecord);
			}
		}

		// Batter Record
		if (null != uiBatterRec)
		{
			List<BatterRecord> lstBRecord = new List<BatterRecord>();
			teamRec.GatherBatterRecord(ref lstBRecord, false);
			
			if ( null != lstBRecord)
			{
				lstBRecord.Sort(BatterRecord.CompareByLineupNo);
				uiBatterRec.Apply(lstBRecord);
			}
		}
	}

	public void Refresh()
	{
		uiTap.Apply(currTap);
		SetActiveTap(currTap);
	}

	void OnClickTap(MatchRecordTapUI.Tap tap)
	{
		currTap = tap;
		Refresh();
	}

	void SetActiveTap(MatchRecordTapUI.Tap type)
	{
		// All three panels are hidden first so only the selected tab's panel stays visible. The
		// Match tab also refreshes its text.
		uiSituationRec.SetActive(false);
		uiPitcherRec.SetActive(false);
		uiBatterRec.SetActive(false);

		switch (type)
		{
			case MatchRecordTapUI.Tap.Match:
			{
				uiSituationRec.SetActive(true);
				uiSituationRec.RefreshTextUI();

			} break;
			
			case MatchRecordTapUI.Tap.Pitcher:
			{
				uiPitcherRec.SetActive(true);

			} break;
			
			case MatchRecordTapUI.Tap.Batter:
			{
				uiBatterRec.SetActive(true);

			} break;
		}
	}
	
	//------------------
	// event
	//------------------
	public void OnClickClose()
	{
		Close();
	}
	
	//-------------------
	// static
	//-------------------
	public static SeasonMatchRecordBoxUI Open(GameSituation situation, TeamRecord records, TeamRecord otherRec, string awayTeam, string homeTeam, bool isInGame = false)
	{
		// Open and Close both use the SeasonMatchResultRecordBoxUI key, not a key named after this
		// class.
		SeasonMatchRecordBoxUI ui = MainUI.ActiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI, new UIResc("Season/SeasonMatchRecordBoxUI"));
		if (null != ui)
		{
			ui.Apply(situation, records, otherRec, awayTeam, homeTeam, isInGame);
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI);
	}

}
