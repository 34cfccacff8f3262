/*
 * One row of the stat-training screen. It shows a stat's name, its added and total values and the
 * point cost, and reports each up or down click to its owner as (row index, +1) or (row index,
 * -1).
 */
using UnityEngine;
using System;
using Manage;

public class PlayerAbilityItem : MonoBehaviour
{
	public enum ButtonType
	{
		Up,
		Down,
		Max,
	}

	public UILabel					label_title;
	public UILabel					label_value;
	public UILabel					label_addstat;
	public UILabel					label_point;
	public UIButton[]				button;

	public Action<int, int>			ClickAction;

	int								index;

	public void Apply(int _index, TrainingPoint point)
	{
		// Both buttons start disabled; the owner enables them afterwards through UpdateBtnState,
		// indexed by ButtonType.
		for (int i = 0; i < button.Length; ++i)
			button[i].isEnabled = false;

		index = _index;

		UIUtil.SetLabel(label_title, Utility.GetAddStatName(point.type));

		Refresh(point);
	}

	public void Refresh(TrainingPoint point)
	{
		UIUtil.SetLabel(label_point, point.needPoint.ToString());
		UIUtil.SetLabel(label_addstat, point.stat.statAddValue);
		UIUtil.SetLabel(label_value, point.stat.statTotalValue);
	}

	public void OnUp()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, 1);
	}

	public void OnDown()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, -1);
	}

	public void UpdateBtnState( ButtonType type, bool bEnable ) {
		button[(int)type].isEnabled = bEnable;
	}
}
