/*
 * Result page of a versus match built on MatchResultGroupUI groups. Apply clears the stored friend
 * name and fills each valid group from the match data. It then picks the point-grade or
 * efficiency-grade panel by the match balance type and stores the opponent's team name. Each
 * button handler plays a sound and forwards to a delegate set by the result scene; the friend
 * button passes the stored name.
 */
using System;
using UnityEngine;

public class VersusMatchResultViewUI : MatchResultGroupUI {
	public Action<string>	onClickFriend	{ get; set; }
	public dgOnUIEvent	onClickGameRecord { get; set; }

	public dgOnUIEvent	onClickNext		{ get; set; }

	public override void Init() {
		base.Init ();

		StaticUIs();
	}

	public override void Clear() 
	{
		base.Clear();
	}

	[SerializeField] Unit.StringUIs	stringUIs	= null;

	void StaticUIs()
	{
		Unit.StringUIs.SetLabel( stringUIs	,  0 , 912057 );
		Unit.StringUIs.SetLabel( stringUIs	,  1 , 910902 );
		Unit.StringUIs.SetLabel( stringUIs	,  2 , 910901 );
	}

	string friendName = string.Empty;

	public bool Apply( VersusManager versusMgr ) 
	{
		Reset();

		Match.TeamInfo awayTeam	= versusMgr.matchDataMgr.teamMgr.awayTeam;
		Match.TeamInfo homeTeam	= versusMgr.matchDataMgr.teamMgr.homeTeam;
		Match.GameResult result	= versusMgr.matchDataMgr.gameResult;
		VersusInfo vsInfo		= versusMgr.vsCurrent;

		// Each group is filled only when it reports itself valid, so a missing group is skipped
		// without error.
		if ( this.groupResultBoard.isValid ) {
			groupResultBoard.uiObject.Apply( awayTeam , homeTeam , result.gameScore );
		}

		if ( this.groupScoreBoard.isValid ) {
			groupScoreBoard.uiObject.Apply( awayTeam , homeTeam , result.gameScore );
		}

		if ( this.groupPitcherRec.isValid ) {
			groupPitcherRec.uiObject.Apply( result , homeTeam.isUserTeam );
		}

		// The plain versus grade group is hidden; one of the two grade panels below is shown in
		// its place.
		if ( this.groupVersusGrade.isValid ) {
			UIUtil.SetActive( this.groupVersusGrade.uiObject , false );
		}

		// Rank balance shows the point-grade panel; any other balance shows the efficiency panel,
		// which is given whether the user won.
		if( vsInfo.GetBalance( false ) == Versus.eBalanceType.Rank ){
			SetActiveGradeUI( true );
			if ( this.groupVersusPointGrade.isVaild ) {
				groupVersusPointGrade.uiObject.Apply( vsInfo );
			}
		}else{
			SetActiveGradeUI( false );
			if ( this.groupVersusEffGrade.isVaild ) {
				groupVersusEffGrade.uiObject.Apply ( vsInfo , GetResult( result.awayScore, result.homeScore, homeTeam.isUserTeam ) );
			}
		}


		// The opponent is the away team when the user is home and the home team otherwise; this
		// name is what OnClickFriend sends.
		SetFriend (homeTeam.isUserTeam ? awayTeam.teamName : homeTeam.teamName);
		return true;
	}

	public void Reset() 
	{
		friendName = string.Empty;
	}

	/// <summary>
	/// Returns whether the user's side scored strictly more, so a tie gives false. Example: away 3,
	/// home 5 and isHome true gives true.
	/// </summary>
	bool GetResult( int awayScore , int homeScore , bool isHome ) 
	{
		bool result = false;
		if( isHome ) {
			if( awayScore < homeScore ) {
				result = true;
			} else {
				result = false;
			}
		}
		else
		{
			if( homeScore < awayScore ) {
				result = true;
			} else {
				result = false;
			}
		}
		
		return result;
	}

	void SetFriend( string name ) 
	{
		friendName = name;		
	}

	/// <summary>
	/// Exactly one of the two grade panels is visible after this call.
	/// </summary>
	void SetActiveGradeUI( bool isPointGrade ) {
		UIUtil.SetActive ( this.groupVersusPointGrade.uiObject , isPointGrade);
		UIUtil.SetActive ( this.groupVersusEffGrade.uiObject , !isPointGrade);
	}

	public void OnClickFriend()
	{
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );

        if (onClickFriend != null)
            onClickFriend(friendName);
	}

	public void OnClickGameRecord() {
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );

        if (onClickGameRecord != null)
            onClickGameRecord();
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );
		EffectVersusGrade.Close();

        if (onClickNext != null)
            onClickNext();
	}
}
