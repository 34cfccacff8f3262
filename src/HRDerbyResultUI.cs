/*
 * Shown only on GameEnd, this result screen switches between the round's match result and the
 * tournament schedule, and its click handler decides what follows. A loss or the last round ends
 * on the result view. Otherwise the first click opens the schedule, and a second click hides the
 * panel and moves the game to the Wait state for the next round.
 */
using UnityEngine;
using Unit;
using Match;

public class HRDerbyResultUI : UIBase, IGameStateUI
{
	enum UIState
	{
		MatchResult,
		Schedule,

	}

	UIState state { get; set; }

	#region ResultItem
	[SerializeField]
	HRDerbyMatchResultUI	uiHRDerbyMatchResult;

	[SerializeField]
	HRDerbyScheduleUI		uiHRDerbySchedule;
	#endregion

	#region UI
	public override void Init()
	{
		base.Init();

		// UI 초기화
		if(null != uiHRDerbyMatchResult)
		{
			uiHRDerbyMatchResult.Init();
		}
		if(null != uiHRDerbySchedule)
		{
			uiHRDerbySchedule.Init();
		}

		ChangeState(UIState.MatchResult);
	}

	public void Apply()
	{
		if (null != uiHRDerbyMatchResult)
		{
			uiHRDerbyMatchResult.Apply();
		}
	}

	void ChangeState(UIState _state)
	{
		// Exactly one sub-view is active after each change, and the newly shown one is refilled
		// immediately.
		state = _state;

		UIUtil.SetActive(uiHRDerbyMatchResult,	(_state == UIState.MatchResult) );
		UIUtil.SetActive(uiHRDerbySchedule,		(_state == UIState.Schedule) );

		switch(_state)
		{
		case UIState.MatchResult:
			uiHRDerbyMatchResult.Apply();
			break;
		case UIState.Schedule:
			uiHRDerbySchedule.Apply(true);
			break;
		}
	}
	#endregion

	#region Event
	public void	OnClickEvent()
	{
	HRDerbyRound	roundInfo	= hrDerby.GetPlayerRound(roundNumber);
	HRDerbyPlayerEx	player		= null;

		if (null != roundInfo)
		{
			player = roundInfo.GetUserPlayer();
		}

		// A user result of zero or below ends the derby at once; otherwise, with noMaxRound 3 for
		// example, round 2 opens the schedule and round 3 ends it.
		if(state == UIState.MatchResult)
		{
			// 최종 라운드까지 완료했으면 종료
			if (player != null && player.result <= 0)		// 패배했으면
			{
				gameMgr.SetGameState(StateType.Wait);
			}
			else if( roundNumber >= hrDerby.noMaxRound )
			{
				gameMgr.SetGameState(StateType.Wait);
			}
			else
			{
				ChangeState(UIState.Schedule);
			}
		}
		else if(state == UIState.Schedule)
		{
			// The panel is hidden and reset to the result view before the state change, so it next
			// opens on the match result.
			SetActive(false);
			ChangeState(UIState.MatchResult);
			
			// 다음 라운드로 진행
			gameMgr.SetGameState(StateType.Wait);
		}
	}
	#endregion

	#region IState
	public void OnEnter(StateType state)
	{
		SetActive(state);
		if(isActive == false)
			return;
		ChangeState(UIState.MatchResult);
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}

	public void SetActive(StateType state)
	{
		bool	active = false;
		switch(state)
		{
		case StateType.GameEnd:
			active = true;
			break;
		}
		this.SetActive(active);
	}
	#endregion

	#region Property
	public GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	public HRDerby		hrDerby		{ get { return dataMgr.hrDerby; } }
	public int			roundNumber	{ get { return hrDerby.GetRoundNumber(); } }
	#endregion
}
