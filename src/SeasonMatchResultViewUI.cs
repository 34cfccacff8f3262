/*
 * Fills the first result page from the user's match in SeasonManager: both score boards, the
 * pitcher record and the user team's record. It also remembers the MVP when the MVP record belongs
 * to the user's team. Next opens an MVP box when such a player was found and forwards onClickNext
 * only from that box's OK. Otherwise Next forwards at once. The scene assigns the three callbacks
 * and Clear drops them.
 */
using UnityEngine;

public class SeasonMatchResultViewUI : MatchResultGroupUI
{
	// Static Member
	[SerializeField] private Unit.StringUIs stringUIs;

	public dgOnUIEvent onClickOtherMatchRecord	{ get; set; }
	public dgOnUIEvent onClickGameRecord		{ get; set; }
	public dgOnUIEvent onClickNext				{ get; set; }

	private PlayerBase	mvp			= null;
	/// <summary>
	/// True only when the last Apply found an MVP player on the user's team.
	/// </summary>
	private bool		isMVPUser	{ get { return (null != mvp); } }

	private int			roundNo;

	private bool		isAllStar;

	public override void Init()
	{
		base.Init();

		Unit.StringUIs.SetLabel(stringUIs, 0, 910903);
		Unit.StringUIs.SetLabel(stringUIs, 1, 912058);
		Unit.StringUIs.SetLabel(stringUIs, 2, 900081);
	}

	public override void Clear()
	{
		onClickOtherMatchRecord	= null;
		onClickGameRecord		= null;
		onClickNext				= null;

		base.Clear();
	}

	public bool Apply(SeasonManager seasonMgr)
	{
		Season.MatchPlay match = seasonMgr.GetUserMatchPlay();
		// Missing data logs an error and calls Debug.Break; returning false lets the scene skip
		// this page.
		if (null == match || null == match.matchResult)
		{
			Debug.LogError("!!!--ERROR--!!! [SEASON] match(a) result view.");
			Debug.Break();
			return false;
		}

		Match.TeamInfo awayTeam = match.awayTeam;
		Match.TeamInfo homeTeam = match.homeTeam;
		if (null == awayTeam || null == homeTeam)
		{
			Debug.LogError("!!!--ERROR--!!! [SEASON] match(b) result view.");
			Debug.Break();
			return false;
		}

		Match.GameResult result = match.matchResult;

		if (groupResultBoard.isValid)
		{
			groupResultBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore);
		}
		if (groupScoreBoard.isValid)
		{
			groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore);
		}
		if (groupPitcherRec.isValid)
		{
			groupPitcherRec.uiObject.Apply(match.matchResult, homeTeam.isUserTeam);
		}
		// The user's record is chosen the same way as in the scene: home when home is the user
		// team, otherwise away.
		if (groupMyTeamRec.isValid)
		{
			groupMyTeamRec.uiObject.Apply(911315, 
				(false == homeTeam.isUserTeam) ? result.awayTeamRecord : result.homeTeamRecord);
		}

		Season.MatchPlaying playing = seasonMgr.GetMatchPlaying();
		// MVP state is reset on every Apply so a previous match's MVP is not carried over.
		mvp			= null;
		roundNo		= 0;

		isAllStar	= match.isAllStar;

		if (null != playing && null != playing.mvpRecord)
		{
			// Both sides are checked in turn, so if both were user teams the home lookup, done
			// last, would win; a null FindPlayer result leaves Next without an MVP box.
			if (match.awayTeam != null && match.awayTeam.isUserTeam)
			{
				mvp = match.awayTeam.FindPlayer(playing.mvpRecord.subID);
				roundNo = playing.roundNumber;
			}
			if (match.homeTeam != null && match.homeTeam.isUserTeam)
			{
				mvp = match.homeTeam.FindPlayer(playing.mvpRecord.subID);
				roundNo = playing.roundNumber;
			}
		}

		var btnOtherRecord = GameObjectUtil.FindChildByName(gameObject, "Button_Action_1");
		// The other-match record button is hidden for all-star games.
		UIUtil.SetActive(btnOtherRecord, (!match.isAllStar));

		return true;
	}

	public void OnClickOtherMatchRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickOtherMatchRecord)
		{
			onClickOtherMatchRecord();
		}
	}

	public void OnClickGameRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickGameRecord)
		{
			onClickGameRecord();
		}
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (isMVPUser)
		{
			OpenBoxMVP();
		}
		else
		{
			if (null != onClickNext)
			{
				onClickNext();
			}
		}
	}

	private void OpenBoxMVP()
	{
		if (null != mvp)
		{
			SeasonMatchResultMVPBoxUI.Open(mvp, roundNo, isAllStar, OnClickMVPOk);
		}
		else
		{
			OnClickMVPOk();
		}
	}

	private void OnClickMVPOk()
	{
		if (null != onClickNext)
		{
			onClickNext();
		}
	}
}
