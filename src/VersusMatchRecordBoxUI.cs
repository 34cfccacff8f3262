/*
 * Popup that shows a finished match's records in three tabbed panels: match situation, pitchers
 * and batters. Open activates the popup through MainUI and calls Apply. Apply wires the tab
 * callback, fills every panel from the team records, then shows only the panel for the current
 * tab. A tab click stores the tab and calls Refresh, which redraws the tab bar and swaps the
 * panels. Close is static and deactivates the popup by its UI id, so Shuts and OnClickClose both
 * go through it.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusMatchRecordBoxUI : UIBase {
	#region Extern Variables

	public MatchSituationRecordUI	uiSituationRec	{ get; set; } // 경기기록 
	public MatchPlayerRecordListUI	uiPitcherRec	{ get; set; } // 투수기록
	public MatchPlayerRecordListUI	uiBatterRec		{ get; set; } // 타자기록

	#endregion Extern Variables

	#region Inspector Variables

	[SerializeField] MatchRecordTapUI uiTap = null;

	[SerializeField] GameObject						goRoot_Situation		= null;
	[SerializeField] MatchSituationRecordUI			prefab_Situation		= null;

	[SerializeField] GameObject						goRoot_PitcherRec		= null;
	[SerializeField] MatchPlayerRecordListUI		prefab_PitcherRec		= null;

	[SerializeField] GameObject						goRoot_BatterRec		= null;
	[SerializeField] MatchPlayerRecordListUI		prefab_BatterRec		= null;

	#endregion Inspector Variables

	#region Variables(Private)

	MatchRecordTapUI.Tap			currTap;

	#endregion Variables(Private)

	#region Interface

	public override void Init()
	{
		base.Init ();	
	
		// Init must run before Apply or Refresh, because SetActiveTap uses all three panels
		// without null checks.
		uiSituationRec	= MakeUI<MatchSituationRecordUI>
			( goRoot_Situation	, 
			new UIResc( "Match/MatchSituationRecordUI" , prefab_Situation )	,
			true , false ); 
		
		uiPitcherRec	= MakeUI<MatchPlayerRecordListUI>	
			( goRoot_PitcherRec	, 
			new UIResc( "Match/MatchPitcherRecordUI" , prefab_PitcherRec ) 	,
			true , false ); 

		uiBatterRec		= MakeUI<MatchPlayerRecordListUI>	
			( goRoot_BatterRec	, 
			new UIResc( "Match/MatchBatterRecordUI" ,	prefab_BatterRec )	,
			true , false ); 
	}

	public override void Clear() {
		base.Clear();		
    }

	public override bool Shuts() {
		Close();
		return true;
    }

	public void Apply( Match.GameSituation situation , TeamRecord teamRec , TeamRecord otherRec , string awayTeam , string homeTeam ) 
	{
		if ( null != uiTap ) 
		{
			// This is an assignment, not a subscription, so calling Apply again rebinds the
			// handler rather than stacking it.
			uiTap.onClickTap = this.OnClickTap;
			uiTap.Apply( currTap );
			
			SetActiveTap( currTap );
		}

		if ( null != uiSituationRec ) 
		{
            uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, false);
		}

		if ( null != uiPitcherRec ) 
		{
			// Only the user's team record feeds the pitcher and batter lists; otherRec reaches
			// just the situation panel.
			List<PitcherRecord> pLst = new List<PitcherRecord>();
            teamRec.GatherPitcherRecord(ref pLst, false);
			if ( null != pLst )
			{
                // Both lists are sorted with the record types' comparers before they are handed to
                // their panels.
                pLst.Sort(PitcherRecord.CompareByPotision);
                uiPitcherRec.Apply(pLst);
			}
		}
		
		if ( null != uiBatterRec ) 
		{
			List<BatterRecord> bLst = new List<BatterRecord>();
            teamRec.GatherBatterRecord(ref bLst, false);
			if ( null != bLst )
			{
                bLst.Sort(BatterRecord.CompareByLineupNo);
                uiBatterRec.Apply(bLst);			
			}
		}
	}

	/// <summary>
	/// currTap keeps the enum's default value until a tab is clicked, so the first display uses
	/// that tab.
	/// </summary>
	public void Refresh() {
		uiTap.Apply ( currTap );
		SetActiveTap ( currTap );
	}

	#endregion Interface

	#region Event Handler

	void OnClickTap( MatchRecordTapUI.Tap tap )
	{
		currTap = tap;
		Refresh ();
	}

	void SetActiveTap( MatchRecordTapUI.Tap type )
	{
        // Every panel is hidden first, so exactly one is visible afterwards; a tab value outside
        // the three cases leaves all of them hidden.
        uiSituationRec.SetActive(false);
        uiPitcherRec.SetActive(false);
        uiBatterRec.SetActive(false);
		switch ( type )
		{
		case MatchRecordTapUI.Tap.Match:  
			uiSituationRec.SetActive ( true );
			uiSituationRec.RefreshTextUI ();
			break;

		case MatchRecordTapUI.Tap.Pitcher: 
			uiPitcherRec.SetActive ( true ); 
			break;

		case MatchRecordTapUI.Tap.Batter:  
			uiBatterRec.SetActive ( true ); 
			break;
		}
	}

	public void OnClickClose() {
		Close ();	
	}

	#endregion Event Handler

	#region static Function

    /// <summary>
    /// ui is null when MainUI does not activate the popup; Apply is then skipped and null is
    /// returned.
    /// </summary>
    public static VersusMatchRecordBoxUI Open(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam) {
		VersusMatchRecordBoxUI ui = MainUI.ActiveUI<VersusMatchRecordBoxUI>(
			UI.VersusMatchResultRecordBoxUI , new UIResc( "Versus/VersusMatchRecordBoxUI" ) , true , false );
        if (ui != null) {
            ui.Apply(situation, teamRec, otherRec, awayTeam, homeTeam);
        }

        return ui;
	}

	public static void Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0.0f, 0.0f);
        MainUI.InactiveUI<VersusMatchRecordBoxUI>(UI.VersusMatchResultRecordBoxUI);
	}

	#endregion
}
