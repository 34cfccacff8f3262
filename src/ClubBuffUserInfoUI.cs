/*
 * Shows the club's buff slots together with the club level and club points. Apply fills the slot
 * icons from the Buffs list and the two labels from the ClubUnit's clubBase. Each filled slot UI
 * reports expiry and clicks back to this class. These are forwarded to the public onExpire and
 * onClickSlot callbacks when they are set.
 */
using System;
using UnityEngine;

public class ClubBuffUserInfoUI : UIBase
{
	//++
	//================================================================================
	//  Inspector
	//================================================================================

	[SerializeField]
	private ClubBuffItemUI[]	uiBuffSlot	= null;

	[SerializeField]
	private UILabel				label_Level	= null;

	[SerializeField]
	private UILabel				label_CP	= null;

	[SerializeField]
	private UIGrid				grid		= null;

	//--
	//================================================================================
	//  Custom Members
	//================================================================================

	public Action						onExpire	= null;

	/// <summary>
	/// Receives the BuffSlot of whichever filled slot UI was clicked.
	/// </summary>
	public Action<Club.BuffSlot>		onClickSlot	= null;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}


	public void Apply(Club.Buffs buffs, Club.ClubUnit unit)
	{
		SetBuffIcon(buffs);
		SetLevel(unit.clubBase.level);
		SetCP(unit.clubBase.clubPoint);
	}

	
	private void SetLevel(int level)
	{
		UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(970092, level), null);
	}

	private void SetCP(long point)
	{
		// The point value is shown as money text, not as a plain number.
		UIUtil.SetLabel(label_CP, Manage.Utility.GetMoneyText(point), null);
	}

	void SetBuffIcon(Club.Buffs buffs)
	{
		// Slot UIs past the end of buffSlot are hidden, while a null entry is skipped and leaves
		// its slot UI unchanged. Each applied slot gets a one-based number. For example, with
		// three slot UIs and two buffs, UIs 0 and 1 show numbers 1 and 2 and UI 2 is hidden.
		for (int i = 0; i < uiBuffSlot.Length; ++i) {
			if (buffs.buffSlot.Count <= i) {
				uiBuffSlot[i].SetActive(false);
				continue;
			}
			Club.BuffSlot data = buffs.buffSlot[i];
			if (null == data) {
				continue;
			}

			uiBuffSlot[i].Apply(data, i + 1);
			uiBuffSlot[i].onExpire = OnExpire;
			uiBuffSlot[i].onAction = OnClickSlot;
			if (null != grid) {
				grid.Reposition();
			}
		}

	}

	/// <summary>
	/// Forwards expiry from any slot UI; does nothing when no listener is set.
	/// </summary>
	void OnExpire()
	{
		if(null != onExpire) {
			onExpire();
		}
	}

	void OnClickSlot(Club.BuffSlot slot)
	{
		if(null != onClickSlot) {
			onClickSlot(slot);
		}
	}
}
