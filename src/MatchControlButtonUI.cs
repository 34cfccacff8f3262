/*
 * Holds the serialized control buttons and exposes them by index. On each state event it shows
 * itself and passes the event to every non-null button, and each button decides its own
 * visibility.
 */
using UnityEngine;

public class MatchControlButtonUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private MatchControlButtonItem[] button_Objects = null;

	public MatchControlButtonItem this[int idx]
	{
		get
		{
			// Returns null when the array is missing or idx is at or past its end, so callers can
			// probe optional slots.
			return (this.button_Objects == null || idx >= this.button_Objects.Length) ? null : this.button_Objects[idx];
		}
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(true);
		if (this.button_Objects != null)
		{
			for (int i = 0; i < this.button_Objects.Length; i++)
			{
				if (this.button_Objects[i] != null)
				{
					this.button_Objects[i].OnEnter(state);
				}
			}
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		if (this.button_Objects != null)
		{
			for (int i = 0; i < this.button_Objects.Length; i++)
			{
				if (this.button_Objects[i] != null)
				{
					this.button_Objects[i].OnUpdate(state);
				}
			}
		}
	}

	public void OnExit(Match.StateType state)
	{
		if (this.button_Objects != null)
		{
			for (int i = 0; i < this.button_Objects.Length; i++)
			{
				if (this.button_Objects[i] != null)
				{
					this.button_Objects[i].OnExit(state);
				}
			}
		}
	}
}
