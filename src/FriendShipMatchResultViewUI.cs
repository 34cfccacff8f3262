/*
 * Shows the result boards of a friendly match and relays its three buttons to callbacks set by the
 * result scene.
 */
using UnityEngine;
using Versus;
using Match;

public class FriendShipMatchResultViewUI : MatchResultGroupUI 
{
	public System.Action onClickSomething		{ get; set; }
	public System.Action onClickGameRecord		{ get; set; }
	public System.Action onClickNext			{ get; set; }
	
	[SerializeField] private Unit.StringUIs stringUIs;

	public override void Init()
	{
		base.Init();
		Unit.StringUIs.SetLabel(stringUIs, 0,	0);					// 경기장이름
		Unit.StringUIs.SetLabel(stringUIs, 1,	910902);			// 경기결과 더보기
		Unit.StringUIs.SetLabel(stringUIs, 2,	900081);			// 다음
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	public void Apply(VersusManager versusMgr)
	{		
		Match.TeamInfo awayTeam		= versusMgr.matchDataMgr.teamMgr.awayTeam;
		Match.TeamInfo homeTeam		= versusMgr.matchDataMgr.teamMgr.homeTeam;
		Match.GameResult gameResult = versusMgr.matchDataMgr.gameResult;

		// Each board is filled only if its group is valid, so missing groups are skipped silently.
		if (groupResultBoard.isValid)		groupResultBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
		if (groupScoreBoard.isValid)		groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
		if (groupPitcherRec.isValid)		groupPitcherRec.uiObject.Apply(gameResult, homeTeam.isUserTeam);
		if (groupMyTeamRec.isValid)
		{
			// Chooses the home record when the home team is the user's and the away record
			// otherwise, passed with string ID 913024.
			groupMyTeamRec.uiObject.Apply(913024, !homeTeam.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord);
		}
	}

	public void OnClickSomething()
	{
		// Each click handler does nothing when no callback is set.
		if(onClickSomething != null)	onClickSomething();
	}
	
	public void OnClickGameRecord()
	{
		if(onClickGameRecord != null)	onClickGameRecord();
	}

	public void OnClickNext()
	{
		if(onClickNext != null)	onClickNext();
	}
}
