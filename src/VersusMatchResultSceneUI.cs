/*
 * Holder of the match result pages, built once in Init into fixed slots indexed by UIs and hidden
 * by default. Each Active method hides everything, shows the title for its page, then fills and
 * shows that page. It returns whether the page could be shown, and the result scene uses a false
 * return to skip the page.
 */
using UnityEngine;

public class VersusMatchResultSceneUI : UIManager {
    public enum UIs
    {
		MatchTitle = 0,
		ResultView,
		RewardPick,
		RewardView,
		ResultGrow,

		Max,
    }

	public VersusMatchTitleUI		uiMatchTitle { get; private set; }
	public VersusMatchResultViewUI	uiResultView { get; private set; }
	public VersusMatchRewardPickUI	uiRewardPick { get; private set; }	
	public VersusMatchRewardViewUI	uiRewardView { get; private set; }	
	public VersusMatchResultGrowUI	uiResultGrow { get; private set; }

	public override void Init() {
		// The slot count comes from UIs.Max, so a new page needs a new enum entry placed before
		// Max.
		NewBases ( (int)UIs.Max );

		uiMatchTitle		= Active<VersusMatchTitleUI>	( (int)UIs.MatchTitle ,	new UIResc( "VersusMatchTitleUI" ) , null , true );
		uiResultView		= Active<VersusMatchResultViewUI>	( (int)UIs.ResultView ,	new UIResc( "VersusMatchResultViewUI" ) , null , true );
		uiRewardPick		= Active<VersusMatchRewardPickUI>	( (int)UIs.RewardPick ,	new UIResc( "VersusMatchRewardPickUI" ) , null , true );
		uiRewardView		= Active<VersusMatchRewardViewUI>	( (int)UIs.RewardView ,	new UIResc( "VersusMatchRewardViewUI" ) , null , true );
		uiResultGrow		= Active<VersusMatchResultGrowUI>	( (int)UIs.ResultGrow , new UIResc( "VersusMatchResultGrowUI" ) , null , true );

		// at default
		SetActiveAll ( false );
	}

	public override void Clear() {
		base.Clear();
	}

	public void ActiveMatchTitle ( VersusManager versusMgr , UIs type) {
		if ( uiMatchTitle != null ) {
			uiMatchTitle.SetActive( true );
			uiMatchTitle.Apply( versusMgr , type );
		}
	}

    public bool ActiveResultView(VersusManager versusMgr) {
		// Hiding everything first leaves only the title and one page visible; the title stays
		// shown even when the page then fails.
		SetActiveAll( false );
		ActiveMatchTitle( versusMgr , UIs.ResultView );
		if ( uiResultView != null && uiResultView.Apply ( versusMgr ) ) {
			uiResultView.SetActive( true );
			return true;		
		}
		return false;
	}

	public bool ActiveRewardPick(VersusManager versusMgr) {
		SetActiveAll( false );
		ActiveMatchTitle( versusMgr , UIs.RewardPick );

		Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
		// A null reward makes both the pick and growth pages fail, so the scene skips them.
		if (reward != null && uiRewardPick != null && uiRewardPick.Apply(reward)) {
			uiRewardPick.SetActive(true);
			return true;
		}
		return false;
	}


	public bool ActiveRewardView(VersusManager versusMgr) {
		SetActiveAll( false );
		ActiveMatchTitle( versusMgr , UIs.RewardView );

		// Unlike the other pages, the reward view ignores Apply's result and is shown whenever it
		// exists, and it is activated before it is filled.
		if ( uiRewardView != null ) {
			uiRewardView.SetActive( true );
			uiRewardView.Apply( versusMgr );
			return true;
		}
		return false;
	}


	public bool ActiveResultGrow(VersusManager versusMgr) {
		SetActiveAll( false );
		ActiveMatchTitle( versusMgr , UIs.ResultGrow );

		Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
		if (reward != null && uiResultGrow != null && uiResultGrow.Apply(reward)) {
			uiResultGrow.SetActive(true);
			return true;
		}
		return false;
	}
}
