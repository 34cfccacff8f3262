/*
 * Shows a countdown during the pitch-and-steal state, reading the remaining time from game info on
 * entry and on every update while visible.
 */
using UnityEngine;

public class MatchControlTimerUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private UILabel label_Timer;

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	private Match.GameInfo gameInfo
	{
		get
		{
			return this.gameMgr.gameInfo;
		}
	}

	public void SetTime(float time)
	{
		int val = Mathf.Max(0, Mathf.FloorToInt(time));
		if (this.label_Timer != null)
		{
			// The remaining time is floored, clamped at zero and shown plus one, so 2.4 seconds
			// shows 3 and any value below 1, including negatives, shows 1.
			UIUtil.SetLabel(this.label_Timer, string.Format("{0}", val + 1), null);
		}
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(state);
		if (!base.isActive)
		{
			return;
		}
		this.SetTime(this.gameInfo.pitchAndStealTime);
	}

	public void OnUpdate(Match.StateType state)
	{
		if (!base.isActive)
		{
			return;
		}
		this.SetTime(this.gameInfo.pitchAndStealTime);
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool flag = false;
		if (state == Match.StateType.PitchAndSteal)
		{
			flag = true;
		}
		base.SetActive(flag);
	}
}
